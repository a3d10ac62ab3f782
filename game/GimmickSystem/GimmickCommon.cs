/*
 * Serializable data shared by the gimmick code: a back and fore colour pair for one lamp action,
 * and the effect containers used for one effect set.
 */
using UnityEngine;

namespace GimmickSystem
{
	[System.Serializable]
	public class LampColorDef
	{
		public UnityEngine.Color backColor;
		public UnityEngine.Color foreColor;

		public LampColorDef()
		{
		}

		public LampColorDef(UnityEngine.Color back, UnityEngine.Color fore)
		{
			backColor = back;
			foreColor = fore;
		}
	};

    [System.Serializable]
    public class GimmickSfxSet
    {
        public SfxContainer eyeSfx;
        public SfxContainer bumperRearSfx;
        public SfxContainer bumperFrontSfx;
        public SfxContainer reelSideSfx;
        public GameObject reelSideUV;
    }

	public class GimmickCommon
	{
	}
}
