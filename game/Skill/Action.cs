/*
 * Plain integer records for one skill condition and one skill effect.
 */
using UnityEngine;

namespace Skill
{
	public class CondiData
	{
		public int invokeType;
		public int opType;
		public int value;
	}

	public class ActData
	{
		public int target;
		public int applyType;
		public int value;
		public int extraValue;
	}
}
