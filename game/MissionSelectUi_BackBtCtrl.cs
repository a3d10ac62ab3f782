/*
 * Forwards a click on this button to the mission select back handling.
 */
using UnityEngine;

public class MissionSelectUi_BackBtCtrl : UiCtrl
{
	// Inspector.
	public MissionSelectUiCtrl _missionSelectUiCtrl;


	// Unity.
	private void OnClick()
	{
		this._missionSelectUiCtrl.HandleClickBackBtEvent();
	}
}
