/*
 * Scene controller that hosts the mission select child UIs. A move into the scene can name a
 * target: the mission list, the stage list or area select. The first two are sent as child move
 * events, which come back through HandleMoveMissionSelectChildUiEvent into MoveUi, while area
 * select is moved to directly. Children such as stage tiles send the same events to switch pages
 * within the scene.
 */
using UnityEngine;
using System;

public class MissionSelectSceneUiCtrl : SceneUiCtrl
{
	//========================
	//       INITIALIZE      =
	//========================
	
	// Use this for initialization
	private void Awake ()
	{
		this.AwakeUi(UiId.MissionSelectSceneUi);
	}

	
	public override void Init(IUiInitData initData = null)
	{		
		base.Init(initData);
	}

	
	protected override void InitEventHandler()
	{
		base.InitEventHandler();
		// Plain assignment, so this handler replaces any earlier one instead of being added
		// alongside it.
		CvEventMgr.HandleMoveMissionSelectChildUiEvent = this.HandleMoveMissionSelectChildUiEvent;

	}
	
	
	public override void Uninit()
	{
		// 子UIのUninit
		foreach (UiCtrl uiCtrl in _uiCtrlDic.Values) {
			uiCtrl.Uninit();
		}
		
		base.Uninit();
	}
	
	
	public override void ActivateAndUpdateAfterMove(IUiData uiData)
	{
		base.ActivateAndUpdateAfterMove(uiData);
		
		// With null data the scene only activates, and no child page is chosen.
		if (uiData != null) {
			MissionSelectSceneUiData missionSelectSceneUiData = uiData as MissionSelectSceneUiData;
			switch (missionSelectSceneUiData._targetUi) {
			case UiId.MissionSelectUi:
				MissionSelectUiData prevUiData = new MissionSelectUiData(missionSelectSceneUiData._stageDbId);
				CvEventMgr.SendMoveMissionSelectChildUiEvent(new CvEventMgr.MoveMissionSelectChildUiEventArgs(UiId.MissionSelectUi, prevUiData));
				break;
			case UiId.StageSelectUi:
				// The stage list page needs the id of the area the stage belongs to.
				int areaDbId = MissionDbMgr.GetAreaDbId(missionSelectSceneUiData._stageDbId);
				StageSelectUiData stageSelectUiData = new StageSelectUiData(areaDbId);
				CvEventMgr.SendMoveMissionSelectChildUiEvent(new CvEventMgr.MoveMissionSelectChildUiEventArgs(UiId.StageSelectUi, stageSelectUiData));
				break;
			case UiId.AreaSelectUi:
				// Area select opens on the normal area page.
				AreaSelectUiData areaSelectUiData = new AreaSelectUiData(UiId.NormalAreaSelectPageUi);
				this.MoveUi(UiId.AreaSelectUi, areaSelectUiData);
				break;
			}
		}
	}
	
	
	
	public override void Activate()
	{
		base.Activate();
	}
	
	
	public override void Deactivate()
	{
		base.Deactivate();	
	}
		
	
	/// <summary>
	/// Left empty, so the base class reset does not run for this scene.
	/// </summary>
	public override void Reset()
	{
		
	}
	
	private void HandleResEnterMissionEvent(EventArgs eventArgs)
	{
		ClCvEventMgr.ResEnterMissionEventArgs resEnterMissionEventArgs = eventArgs as ClCvEventMgr.ResEnterMissionEventArgs;
			
		// On success, moves to the mission UI with data that names this scene as the place to
		// return to; failures go to the shared failure handler.
		if (resEnterMissionEventArgs._enterMissionType == EnterMissionResultType.Success) {
			CvEventMgr.MoveUiEventArgs moveUiEventArgs = new CvEventMgr.MoveUiEventArgs(
				UiId.MissionUi,
				new MissionUiData(
						resEnterMissionEventArgs._missionId,
						UiId.MissionSelectSceneUi,
						BattleResultType.InvalidResultType,
						0,
						false, 
						false,
						0
					),
				null);
			CvEventMgr.SendMoveUiEvent(this, moveUiEventArgs);
		} else {
			CommonMethod.HandleEnterMissionFailed(resEnterMissionEventArgs);
		}		
	}

	private void HandleMoveMissionSelectChildUiEvent(EventArgs eventArgs) {
		CvEventMgr.MoveMissionSelectChildUiEventArgs args = eventArgs as CvEventMgr.MoveMissionSelectChildUiEventArgs;
		this.MoveUi (args._uiId, args._uiData);
	}

	//========================
	//         ON TEST       =
	//========================	
	protected override void InitForTest()
	{
		base.InitForTest();
		
		this.Init();
		this.Activate();
	}
}
