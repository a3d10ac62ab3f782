/*
 * One stage tile on the event stage page. It shows the stage's name, description and icon, and
 * marks the tile when that stage's mission type is open. On click it asks the mission select scene
 * to open the mission list for the stage.
 */
using UnityEngine;

public class EventStageInfoUiCtrl : UiCtrl
{
	public UILabel _areaNameLb;
	public UILabel _areaDescLb;
	public UITexture _areaIconTx;
	public GameObject _eventSp;
	
	
	private StageDbData _stageDbData;
	
	
	public override void Init(IUiInitData initData = null)
	{
		base.Init(initData);	
	}
	
	
	
	public override void Reset()
	{
		base.Reset();	
	}
	
	
	
	public void ActivateAndUpdateUi(StageDbData stageDbData)
	{
		this.Activate();
		_stageDbData = stageDbData;
		this.UpdateUi(_stageDbData);		
	}
	
	
	public void UpdateUi(StageDbData stageDbData)
	{
		_areaNameLb.text = CapDbMgr.GetCap(stageDbData.nameCapId);
		_areaDescLb.text = CapDbMgr.GetCap(stageDbData.descCapId);
		SpriteLoader.LoadSprite(_areaIconTx, stageDbData.iconPath, null);
		
		bool isMissionEvent = false;
		// Stage value 2 follows the daily mission state and value 4 the event battle mission
		// state; any other stage hides the marker.
		if (stageDbData.stage == 2) {
			isMissionEvent = ClCvCommonInterface.Instance._clCtrl.IsOpenDailyMission();
			_eventSp.SetActive(isMissionEvent);
		} else if (stageDbData.stage == 4) {
			isMissionEvent = ClCvCommonInterface.Instance._clCtrl.IsOpenEventBattleMission();
			_eventSp.SetActive(isMissionEvent);
		} else {
			_eventSp.SetActive(false);
		}
	}
	
	
	
	private void OnClick() 
	{
		// Uses the stage data stored by ActivateAndUpdateUi; calling UpdateUi alone does not set
		// it.
		MissionSelectUiData uiData = new MissionSelectUiData(_stageDbData.id);
		CvEventMgr.SendMoveMissionSelectChildUiEvent(new CvEventMgr.MoveMissionSelectChildUiEventArgs(UiId.MissionSelectUi, uiData));
	}
}
