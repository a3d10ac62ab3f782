/*
 * Shows one mission list entry: its name, reward card, repeat progress, recommended deck rank and,
 * for event Assault missions, a per-second countdown. ActivateAndUpdateUi fills the labels through
 * UpdateUi, then sets the info button, the countdown, the event sprite and the background colours;
 * Deactivate stops the countdown. Entering a mission goes through a battle mode popup, then deck
 * cost and card count checks, then an enter request. The reply either moves to the battle scene or
 * shows an error popup. The parent MissionSelectUiCtrl, reached through the init data, supplies
 * the popup title and refreshes the list when the event period ends.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class BattleMissionContentsUiCtrl : UiCtrl
{
	// lable
	public UILabel _MissionNameLb;
	public UILabel _ClearRewardLb;
	public UILabel _ReqRepeatCountLb;

	public MissionListCardThumbUiCtrl _KaizinCardThumbUiCtrl;
	
	public UILabel _RecommendDeckRankLb;

	/// <summary>
	/// _BgSp, _BgColor and _BgEventColor are indexed in parallel, so both colour lists need at
	/// least as many entries as there are sprites.
	/// </summary>
	public List<UISprite> _BgSp;
	public List<Color> _BgColor;
	public List<Color> _BgEventColor;
	public GameObject _InfoMissionBt;
	public UILabel _RemainingTime;

	public UISprite _EventSp;
	
	
	private MissionListItemUiData _missionListItemUiData;
	private BattleMissionContentsUiInitData _battleMissionContentsUiInitData;

	public BattleMissionContentsUiCtrl ()
	{
	}
	
	private void Awake()
	{
	}
	
	protected override void StartUi()
	{
		base.StartUi();
	}
	
	public override void Init (IUiInitData initData = null)
	{		
		base.Init(initData);
		
		// Null when the init data is of another type; HandleClickEnterMissionBt and
		// HandleTimeInterval both read the parent through this field.
		_battleMissionContentsUiInitData = initData as BattleMissionContentsUiInitData;

		_KaizinCardThumbUiCtrl.Init();
	}
	
	protected override void InitEventHandler()
	{
		base.InitEventHandler();
	}
	
	protected override void UninitEventHandler()
	{
		base.UninitEventHandler();
	}
		
	public void ActivateAndUpdateUi(MissionListItemUiData missionListItemUiData, bool eventBattle = false)
	{
		this.Activate();
		
		this.UpdateUi(missionListItemUiData);

		MissionDbData missionDbData = MissionDbMgr.Instance.GetMissionDbData(missionListItemUiData._missionDbId);

		this.SetInfoMissionBt(missionDbData.missionType);

		// The countdown runs only for Assault missions shown as event battles; it fires at once
		// and then every second until cancelled.
		if (missionDbData.missionType == MissionType.Assault && eventBattle) {
			NGUITools.SetActive (_RemainingTime.gameObject, true);
			this.InvokeRepeating ("HandleTimeInterval", 0f, 1f);
		} else {
			NGUITools.SetActive (_RemainingTime.gameObject, false);
		}
		NGUITools.SetActive (_EventSp.gameObject, eventBattle);
		this.SetBgEventColor(eventBattle);
	}

	public void UpdateUi(MissionListItemUiData missionListItemUiData)
	{	
		_missionListItemUiData = missionListItemUiData;		
		
		MissionDbData missionDbData = MissionDbMgr.Instance.GetMissionDbData(missionListItemUiData._missionDbId);
		
        // mission name
        _MissionNameLb.text = CapDbMgr.GetCap(missionDbData.nameCapId);

        // clear reward and repeat count
		int cardDbId = missionDbData.cards[0];
		// The reward shown is the first card in the mission's card list, so that list must not be
		// empty.
		KaizinCardDbData kaizinCardDbData = KaizinCardDbMgr.Instance.GetKaizinCardDbData(cardDbId);
		string kaizinCardName = CapDbMgr.GetCap(kaizinCardDbData.nameCapId);
        _ClearRewardLb.text = CapDbMgr.GetCap("repeat_clear_reward", kaizinCardName);

		MissionData missionData = ClCvCommonInterface.Instance._clCtrl.GetMissionData(missionListItemUiData._missionDbId);
		int repeat = 0;
		if(missionData != null) {
			// Shows progress within the current repeat cycle; for example, 7 total clears with a
			// repeatCount of 3 gives 1 of 3, and with no mission data the count is 0.
			repeat = missionData._svData.repeat % missionDbData.repeatCount;
		}
        _ReqRepeatCountLb.text = CapDbMgr.GetCap("req_repeat_clear_count", repeat, missionDbData.repeatCount);
        
        _KaizinCardThumbUiCtrl.UpdateUi(cardDbId, false);

		// recommend deck rank text
		
		string deckRank = CapDbMgr.GetCap(missionDbData.deckRankCapDbId);
        _RecommendDeckRankLb.text = CapDbMgr.GetCap("recommend_deck_rank", deckRank);
	}

	public override void Deactivate()
	{
		base.Deactivate();

		// Stops the countdown so it does not keep running while this UI is hidden.
		this.CancelInvoke ("HandleTimeInterval");
	}

	private void SetBgEventColor(bool isEvent)
	{
		if (isEvent) {
			for (int i = 0; i < _BgSp.Count; i++) {
				_BgSp [i].color = _BgEventColor [i];
			}
		} else {
			for (int i = 0; i < _BgSp.Count; i++) {
				_BgSp [i].color = _BgColor [i];
			}
		}
	}

	private void SetInfoMissionBt(MissionType type)
	{
		if (type == MissionType.Assault) {
			_InfoMissionBt.SetActive (true);
		} else {
			_InfoMissionBt.SetActive (false);
		}
	}
	
	private bool UpdateLockUi(int unlockLevel, int reqTickets)
	{		
		return false;
	}
	
	public void HandleClickEnterMissionBt()
	{
		string missionName = _battleMissionContentsUiInitData._missionSelectUiCtrl._titleName;
		// On success the popup calls BattleModeSelectSuccessCb, which enters the mission with
		// level 0.
		BattleModeSelectPopUpUiData uiData = new BattleModeSelectPopUpUiData(missionName, BattleModeSelectSuccessCb);
		CvEventMgr.SendActivatePopUpEvent(new CvEventMgr.ActivatePopUpEventArgs(uiData));
	}
	
	private void BattleModeSelectSuccessCb()
	{
		EnterMission(0);		
	}
	
	public void HandleClickInfoMissionBt()
	{
		PopUpUiData popUpUiData = new BattleMissionInfoPopUpUiData(_missionListItemUiData);
		CvEventMgr.SendActivateQueuedPopUpUiEvent(new CvEventMgr.ActivateQueuedPopUpUiEventArgs(popUpUiData));
	}
	
	/// <summary>
	/// Each failed limit check shows its own queued popup and returns before any request is sent.
	/// Only Battle and Assault missions send an enter request, but the top menu update is sent
	/// whenever both checks pass.
	/// </summary>
	public void EnterMission(int selectedMissionLv)
	{
		// 編成コスト制限
		if (ClCvCommonInterface.Instance._clCtrl.IsExceededDeckCost()) {
			ClientViewFunc.ActivateQueuedMsgPopUpUiByExceedDeckCost();
			return;
		}
		if (ClCvCommonInterface.Instance._clCtrl.IsExceededKaizinCardCount()) {
			ClientViewFunc.ActivateQueuedMsgPopUpUiByExceedKaizinCardCount();
			return;
		}
		
		MissionDbData missiondata = MissionDbMgr.Instance.GetMissionDbData(_missionListItemUiData._missionDbId);
		switch (missiondata.missionType) {
		case MissionType.Battle:
		case MissionType.Assault:
			ClCvEventMgr.SendReqEnterBattleMissionEvent(new ClCvEventMgr.ReqEnterBattleMissionEventArgs(_missionListItemUiData._missionDbId), this.HandleResEnterBattleMissionEvent);
			break;
		default :
			break;
		}
		CvEventMgr.SendUpdateTopMenuUiEvent(null);
	}

	private void HandleResEnterBattleMissionEvent(EventArgs eventArgs)
	{
		ClCvEventMgr.ResEnterBattleMissionEventArgs resEnterBattleMissionEventArgs = eventArgs as ClCvEventMgr.ResEnterBattleMissionEventArgs;
		
		// On success, moves to the battle mission scene with the UI data from the reply; any other
		// result shows a close-by-touch popup, with a specific caption only for OverMaxEnterCount.
		if (resEnterBattleMissionEventArgs._enterMissionType == EnterMissionResultType.Success) {
			CvEventMgr.SendMoveUiEvent(this, new CvEventMgr.MoveUiEventArgs(UiId.BattleMissionSceneUi, resEnterBattleMissionEventArgs._battleMissionBattleUiData, null));
		
		} else {
			string errorCapId = null;
			if (resEnterBattleMissionEventArgs._enterMissionType == EnterMissionResultType.OverMaxEnterCount) {
				errorCapId = "over_enter_count";
			} else {
				errorCapId = "error";
			}
			string msg = CapDbMgr.GetCap(errorCapId);
		
			MsgPopUpUiData uiData = new MsgPopUpUiData(UiId.PopUpUi_Msg, msg, null, MsgPopUpUiType.CloseByTouch);
			CvEventMgr.SendActivatePopUpEvent(new CvEventMgr.ActivatePopUpEventArgs(uiData));
		}
	}
	
	private void HandleTimeInterval()
	{
		Entity.MissionTimeRange timeRange;

		// A null range means no event battle is active, so the countdown stops and the parent
		// rebuilds its mission list.
		timeRange = ClCvCommonInterface.Instance._clCtrl.GetEventBattleMissionActiveInfo ();
		if (timeRange == null) {
			this.CancelInvoke("HandleTimeInterval");
			_battleMissionContentsUiInitData._missionSelectUiCtrl.UpdateMissionSelectList();
			return;
		}

		DateTime serverSQCurServerDateTime = TimeMgr.GetCurServerDateTime();		
		DateTime jpServerDateTime = TimeMgr.GetNationDateTime (serverSQCurServerDateTime);
		// Keeps only hour, minute and second, so the current time is compared as a time of day.
		TimeSpan jpTime = new TimeSpan (jpServerDateTime.Hour, jpServerDateTime.Minute, jpServerDateTime.Second);

		TimeSpan remainingTime;
		// end is read as milliseconds; for example, 64,800,000 ms is 18:00:00, so at 15:30:10 the
		// label gets 2, 29 and 50.
		TimeSpan endTime = new TimeSpan (timeRange.end * TimeSpan.TicksPerMillisecond);

		remainingTime = endTime - jpTime;

		string val  = CapDbMgr.GetCap ("time", remainingTime.Hours, remainingTime.Minutes, remainingTime.Seconds);
		string cont = CapDbMgr.GetCap ("assault_mission_event_remaining_time",val);
		_RemainingTime.text = cont.ToString();
	}
}
