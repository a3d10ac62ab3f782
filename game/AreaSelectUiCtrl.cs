/*
 * Scene-level controller for area select that switches child pages by menu index, shows an event
 * marker when a mission event is open, and returns to home on escape. A move into this UI checks
 * the menu tab that matches the requested child page. Tab 0 moves straight to the normal area page
 * for world 1. Tab 1 first requests an area data update for the first area of world 9, and moves
 * to the event stage page only when that reply arrives.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class AreaSelectUiCtrl : SceneUiCtrl
{
	public AreaSelectMenuUiCtrl _areaSelectMenuUiCtrl;
	public GameObject _eventSp;
	
	
	
	/// <summary>
	/// Holds -1 until a move maps a child page to a tab.
	/// </summary>
	private int _currentMenuIndex = -1;
	

	
	public void Awake()
	{
		this.AwakeUi(UiId.AreaSelectUi);	
	}
	
	
	
	public override void Init(IUiInitData initData = null)
	{
		base.Init(initData);	
	}
	
	
	
	protected override void InitEventHandler()
	{
		base.InitEventHandler();
	}
	
	
	
	public override void Uninit()
	{
		base.Uninit();	
	}
	
	
	
	protected override void UninitEventHandler()
	{
		base.UninitEventHandler();
	}
	
	
	
	public override void ActivateAndUpdateAfterMove(IUiData uiData)
	{
		base.ActivateAndUpdateAfterMove(uiData);
		
		AreaSelectUiData areaSelectUiData = uiData as AreaSelectUiData;
		// Child page ids other than these two leave the previous tab index in place.
		switch (areaSelectUiData._initChildUiId) {
		case UiId.NormalAreaSelectPageUi:
			_currentMenuIndex = 0;
			break;
		case UiId.EventStageSelectPageUi:
			_currentMenuIndex = 1;
			break;
		}
		_areaSelectMenuUiCtrl.SetChecked(_currentMenuIndex);
		
		ActivateAndUpdateUi();
	}
	
	
	
	public void ActivateAndUpdateUi()
	{
		UpdateUi();
	}
	
	
	
	public override void Activate()
	{
		base.Activate();
	}
	
	
	
	public override void Deactivate()
	{
		base.Deactivate();
	}
	
	
	public void UpdateUi()
	{		
		bool isOpenEventBattle = ClientCommonFunc.IsMissionEvent();

		_eventSp.SetActive(isOpenEventBattle);
	}
	
	
	protected override void HandleEscapeKeyEvent()
	{		
		base.HandleEscapeKeyEvent();
		// The base handler runs first, and the move to home happens only if the root UI allows
		// escape-key moves.
		if (this.GetRootUiCtrl().CanMoveUiByEscapeKey()) {
			CvEventMgr.SendMoveUiEvent(this, new CvEventMgr.MoveUiEventArgs(UiId.HomeUi, null, null));	
		}
	}
	
	
	
	private void HandleResAreaDataCvEvent(object eventSender, EventArgs eventArgs)
	{
		this.UpdateUi();
	}	
	
	
	
	public void HandleClickMenuBtEvent(int menuIndex)
	{
		UiId uiId = UiId.InvalidId;
		AreaSelectChildUiData subUiData = null;
		switch (menuIndex) {
		case 0:
			uiId = UiId.NormalAreaSelectPageUi;
			subUiData = new AreaSelectChildUiData(1);
			this.MoveUi(uiId, subUiData);
			break;
		case 1:
			List<AreaDbData> areaDbDataList = null;
			AreaDbMgr.Instance.GetAreaDbDataList(9, ref areaDbDataList);
			// Requires world 9 to have at least one area in the database.
			AreaDbData areaDbData = areaDbDataList[0];
			
			// The page move is deferred into the reply callback so the event page opens with
			// updated area data.
			ClCvEventMgr.SendReqUpdateAreaDataEvent(new ClCvEventMgr.ReqUpdateAreaDataEventArgs(areaDbData.id), delegate(EventArgs eventArgs) {
				
				uiId = UiId.EventStageSelectPageUi;
				subUiData = new AreaSelectChildUiData(9);
				this.MoveUi(uiId, subUiData);
			});
			break;
		}
	}
	
	
	protected override void InitForTest()
	{
		base.InitForTest();
		
		this.Init();
		// Opens with the normal area page tab selected.
		this.ActivateAndUpdateAfterMove(new AreaSelectUiData(UiId.NormalAreaSelectPageUi));
	}
	
	
	protected override void UpdateUiPerTickForTest()
	{		
		if (Input.GetKeyUp("space")) {
			Debug.Log("space");
			this.UpdateUi();
		}
	}
}
