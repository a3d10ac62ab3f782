/*
 * Carries the mission select screen to the help button's Init.
 */
using UnityEngine;

public class MissionSelectUiHelpWebPageBtInitData : IUiInitData
{
	public MissionSelectUiCtrl _missionSelectUiCtrl;
	public MissionSelectUiHelpWebPageBtInitData(MissionSelectUiCtrl missionSelectUiCtrl)
	{
		_missionSelectUiCtrl = missionSelectUiCtrl;
	}
}
