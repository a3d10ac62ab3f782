/*
 * Passes the parent MissionSelectUiCtrl to BattleMissionContentsUiCtrl, which uses it for the
 * popup title and for refreshing the mission list.
 */
using UnityEngine;

public class BattleMissionContentsUiInitData : IUiInitData
{
	public MissionSelectUiCtrl _missionSelectUiCtrl;
	
	public BattleMissionContentsUiInitData(MissionSelectUiCtrl missionSelectUiCtrl)
	{
		_missionSelectUiCtrl = missionSelectUiCtrl;
	}
}
