/*
 * Plain holder for a mission id, a stage id and three conquest values.
 */
using UnityEngine;

public class MissionInitData
{
	public long _id;
	public long _stageId;
	public int _normalConquestValue;
	public int _feverConquestValue;
	public int _finalConquestValue;
}
