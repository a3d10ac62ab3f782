/*
 * Help button on the mission select screen. On click it opens a web page chosen from the stage
 * that screen currently reports.
 */
using UnityEngine;

public class MissionSelectUiHelpWebPageBtCtrl : WebPageBtCtrl 
{
	private MissionSelectUiCtrl _missionSelectUiCtrl;

	public int _helpWebPageIdForBattleMission = CommonDefine.INVALID_ID;

	#region Cook Hook
	public override void Init(IUiInitData initData = null)
	{
		base.Init (initData);

		// Init data must be a MissionSelectUiHelpWebPageBtInitData; otherwise the cast gives null
		// and reading its field throws.
		MissionSelectUiHelpWebPageBtInitData pageBtInitData = initData as MissionSelectUiHelpWebPageBtInitData;
		_missionSelectUiCtrl = pageBtInitData._missionSelectUiCtrl;
	}

	#endregion
	#region Unity Standard Event
	void OnClick()
	{
		int stageId = _missionSelectUiCtrl.GetStageId();
		// Only this stage id opens the battle-mission page; every other stage opens the default
		// help page.
		if (stageId == 9103000) 
		{
			OpenWebPage (_helpWebPageIdForBattleMission);
		} 
		else 
		{
			OpenWebPage (_helpWebPageId);
		}
	}

	#endregion
}
