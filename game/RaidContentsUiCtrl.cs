/*
 * Shows one raid room as a list entry: the enemy's name, card thumbnail and level, its remaining
 * guts as a percentage and slider, the finder and find time, a status caption, a countdown, and
 * enter, reward and log buttons. Init caches the child controllers and the owning UI passed in
 * RaidContentUiInitData. UpdateUi stores the room data that the click handlers later send with
 * their requests. Which buttons appear, and where entering leads, depend on the room's state and
 * on whether the owner is RaidSceneUi. Entering goes through a deck-cost check, then an enter-room
 * request, then a response handler that either moves to the battle UI or shows a popup.
 */
using UnityEngine;
using System;

using Osc = ClientLogicConst;
using Cl = ClCvCommonInterface;
using Cwl = GameWebLauncher;

using Ent = Entity;

public class RaidContentsUiCtrl : UiCtrl
{
	public PrefabSlot	_KaizinCardThumbUiPs;
	KaizinCardThumbUiCtrl	_kaizinCardThumbUiCtrl;
	public PrefabSlot	_LvUiPs;
	LvUiCtrl	_lvUiCtrl;

	public UILabel		_heroNameTx;
	public UILabel		_heroGutsLb;
	public UISlider 	_heroGutsSl;
	public UILabel		_finderNameLb;
	public UILabel		_findTimeLb;
	public UILabel		_StatusLb;
	public Color		_JoiningStatusColor;
	public GameObject	_remainingTimeUi;
	public RemainingTimeUiCtrl	_remainingTimeUiCtrl;

	public UILabel		_requiredEnergyLb;

	public GameObject	_EnterRaidBt;
	public GameObject	_GetRewardBt;
	public GameObject	_RaidLogBt;

	protected RaidRoomSimpleCvData	_raidRoomSimpleCvData;
	/// <summary>
	/// Gives the owning UI controller, whose UI id every handler below checks; it is set only by
	/// Init.
	/// </summary>
	RaidContentUiInitData _raidContentUiInitData;

	public RaidContentsUiCtrl() : base()
	{}

	/// <summary>
	/// The null checks let Init run more than once without fetching the child components again,
	/// while the init data is replaced on every call.
	/// </summary>
	public override void Init(IUiInitData initData = null)
	{
		base.Init(initData);

	    _raidContentUiInitData = initData as RaidContentUiInitData;
		if(null == _kaizinCardThumbUiCtrl){
			_kaizinCardThumbUiCtrl = _KaizinCardThumbUiPs._go.GetComponent<KaizinCardThumbUiCtrl>();
		}
		if(null == _lvUiCtrl){
			_lvUiCtrl = _LvUiPs._go.GetComponent<LvUiCtrl>();
		}
	}

	public void ActivateAndUpdateUi(RaidRoomSimpleCvData raidRoomSimpleCvData)
	{
		Activate ();
		UpdateUi(raidRoomSimpleCvData);
	}

	public override void Activate()
	{
		base.Activate();
		_remainingTimeUiCtrl.Activate();
	}

	public override void Deactivate()
	{
		_remainingTimeUiCtrl.Deactivate();
		base.Deactivate();
	}

	/// <summary>
	/// Must follow Init, since it uses the cached thumbnail and level controllers and the owner's
	/// UI id. It may be called again on the same entry, so each widget is set on every call.
	/// </summary>
	public void UpdateUi(RaidRoomSimpleCvData raidRoomSimpleCvData)
	{
		_raidRoomSimpleCvData = raidRoomSimpleCvData;

		EnemyDbData enemyDbData = EnemyDbMgr.Instance.GetEnemyDbData (raidRoomSimpleCvData._raidRoomBrief.enemyId); 

		_heroNameTx.text = CapDbMgr.GetCap (enemyDbData.nameCapId);
		_kaizinCardThumbUiCtrl.UpdateUi(enemyDbData.kaizinCardDbId);
		_lvUiCtrl.UpdateUi(raidRoomSimpleCvData._raidRoomBrief.lv);

		int curGuts = 0;
		int maxGuts = 0;
		float gutsRatio = 0.0f;

		// Only an opened room reports live guts. A closed room shows the enemy's full guts from
		// the database with an empty bar, and a room in NoneState keeps all three values at 0.
		if(raidRoomSimpleCvData._raidState == RaidState.OpenedState){
			curGuts = raidRoomSimpleCvData._curGuts;
			maxGuts = raidRoomSimpleCvData._maxGuts;
			// The slider takes a 0–1 ratio, e.g. 250 of 1000 guts gives 0.25.
			gutsRatio = (float)raidRoomSimpleCvData._curGuts / (float)raidRoomSimpleCvData._maxGuts;
		}
		else if(raidRoomSimpleCvData._raidState == RaidState.ClosedState){
			curGuts = 0;
			maxGuts = enemyDbData.guts;
			gutsRatio = 0.0f;
		}
		else{
		}

		// Floors the percentage, e.g. 333 of 1000 guts gives 33.3, shown as 33. In the NoneState
		// branch both values stay 0, so the percentage is shown as 0.
		int curGutsPer = (maxGuts != 0) ? (int)Math.Floor(((float)curGuts / (float)maxGuts) * 100.0f) : 0;
		_heroGutsLb.text = CapDbMgr.GetCap ("percent", curGutsPer);
		_heroGutsSl.sliderValue = gutsRatio;

		_finderNameLb.text = raidRoomSimpleCvData._finderName;

		// Opened rooms show joining, in the joining colour, or in battle. Closed rooms show win or
		// lose from the brief's close reason. Any other case passes a null caption id and white.
		string statusCapId = null;
		Color statusColor = Color.white;
		if(raidRoomSimpleCvData._raidState == RaidState.OpenedState){
			if(raidRoomSimpleCvData._joined){
				statusCapId = "raid_joining";
				statusColor = _JoiningStatusColor;
			}
			else{
				statusCapId = "in_battle";
			}
		}
		else if(raidRoomSimpleCvData._raidState == RaidState.ClosedState){
			if(raidRoomSimpleCvData._raidRoomBrief.closeReason == (int)RaiderRankType.Win){
				statusCapId = "message_win";
			}
			else if(raidRoomSimpleCvData._raidRoomBrief.closeReason == (int)RaiderRankType.Lose){
				statusCapId = "message_lose";
			}
			else{
			}
		}
		else{
		}

		_StatusLb.text = CapDbMgr.GetCap (statusCapId);
		_StatusLb.color = statusColor;

		// The server timestamp is converted to local time and printed with the default DateTime
		// format.
		DateTime finderTime = CommonFunc.ConvertServerTimeStampToDateTime(raidRoomSimpleCvData._raidRoomBrief.ctime);
		finderTime = finderTime.ToLocalTime();
		_findTimeLb.text = finderTime.ToString();

		// The countdown runs for rooms that are not closed and is hidden for closed ones.
		if(raidRoomSimpleCvData._raidState == RaidState.NoneState || raidRoomSimpleCvData._raidState == RaidState.OpenedState){
			NGUITools.SetActive(_remainingTimeUi, true);
			_remainingTimeUiCtrl.UpdateUi(raidRoomSimpleCvData._startDateTime, raidRoomSimpleCvData._durationTimeSpan);
		}
		else if(raidRoomSimpleCvData._raidState == RaidState.ClosedState){
			NGUITools.SetActive(_remainingTimeUi, false);
		}
		else{
		}

		_requiredEnergyLb.text = "0";

		// Both buttons are hidden first so a reused entry keeps no button from an earlier update;
		// the checks below turn on at most one.
		NGUITools.SetActive(_EnterRaidBt, false);
		NGUITools.SetActive(_GetRewardBt, false);

		// The reward button needs a closed room ended by the boss's death, a player who joined,
		// rewards to claim, and the raid scene as the owner.
		if(raidRoomSimpleCvData._raidState == RaidState.NoneState || raidRoomSimpleCvData._raidState == RaidState.OpenedState){
			NGUITools.SetActive(_EnterRaidBt, true);
		}
		else if(raidRoomSimpleCvData._raidState == RaidState.ClosedState 
		        && raidRoomSimpleCvData._closeReason == RaidCloseReason.BossDead 
		        && raidRoomSimpleCvData._joined
		        && (_raidContentUiInitData._uiCtrl.GetUiId() == UiId.RaidSceneUi )
		        && raidRoomSimpleCvData._hasRewards
		        ){
			NGUITools.SetActive(_GetRewardBt, true);
		}

		// The log button is only hidden here and never re-shown, so it stays visible only under
		// RaidSceneUi.
		if((_raidContentUiInitData._uiCtrl.GetUiId() != UiId.RaidSceneUi )){
			NGUITools.SetActive(_RaidLogBt, false);
		}
	}
			
	/// <summary>
	/// In the raid scene a battle-mode popup is opened with EnterRaidBattle as its callback. From
	/// any other owner the request is sent at once.
	/// </summary>
	public void HandleClickEnterRaidBt()
	{
		if((_raidContentUiInitData._uiCtrl.GetUiId() == UiId.RaidSceneUi )){

			string capId = CapDbMgr.GetCap("title_raid");
			BattleModeSelectPopUpUiData battleModeSelectPopUpUiData = new BattleModeSelectPopUpUiData(capId, EnterRaidBattle);
			CvEventMgr.SendActivatePopUpEvent(new CvEventMgr.ActivatePopUpEventArgs(battleModeSelectPopUpUiData));
		}
		else{
			EnterRaidBattle();
		}
	}

	void EnterRaidBattle()
	{
		// If the deck is over its cost limit, a queued message popup is shown and no request is
		// sent.
		if(Cl.Instance._clCtrl.IsExceededDeckCost()){
			ClientViewFunc.ActivateQueuedMsgPopUpUiByExceedDeckCost();

			return;
		}

		SceneId sceneId = SceneId.InvalidId;
		MissionRaidEnterType enterType = MissionRaidEnterType.InvalidType;
		bool isBack = false;

		// The raid scene joins and stays in RaidScene. The mission raid list popup joins with
		// MissionScene and isBack set. Other owners keep the invalid scene and type.
		if((_raidContentUiInitData._uiCtrl.GetUiId() == UiId.RaidSceneUi )){
			sceneId = SceneId.RaidScene;
			enterType = MissionRaidEnterType.Join;
		}
		else if((_raidContentUiInitData._uiCtrl.GetUiId() == UiId.PopUpUi_MissionRaidListPopUpUi)){
			sceneId = SceneId.MissionScene;
			enterType = MissionRaidEnterType.Join;
			isBack = true;
		}
		else{
		}
			
		ClCvEventMgr.SendReqEnterRaidRoomEvent(new ClCvEventMgr.ReqEnterRaidRoomEventArgs(_raidRoomSimpleCvData, sceneId, enterType, isBack), HandleResEnterRaidRoomEvent);			
	}

	/// <summary>
	/// Handles two error layers: a client error code stops at once, and on success a room-level
	/// result either moves to BattleSceneUi with the returned battle data or shows a caption popup.
	/// </summary>
	void HandleResEnterRaidRoomEvent(System.EventArgs eventArgs)
	{
		// CheckIsRaidScene is true when the owner is not RaidSceneUi, so the energy popup's move
		// flag is set only outside the raid scene.
		bool isOpenRaiderLog = CheckIsRaidScene();
		bool isMoveRaiderUi = false;
		if(isOpenRaiderLog) {
			isMoveRaiderUi = true;
		} else {
			isMoveRaiderUi = false;
		}

	    ClCvEventMgr.ResEnterRaidRoomEventArgs args = eventArgs as ClCvEventMgr.ResEnterRaidRoomEventArgs;

		if(args._errorCode != ClientErrorCode.Success){
			if(args._errorCode == ClientErrorCode.NotEnoughBattleEnergy){
				// All popups, including a battle-mode popup, are closed before the
				// not-enough-energy popup opens.
				CvEventMgr.DeactiveAllPopUpUiEvent(null);

				ClientViewFunc.ActivateNotEnoughBePopUpUi(Ent.ContentType.Raid, null, isMoveRaiderUi);
			}
			else{
				ClientViewFunc.ActivateErrorPopUpUi(args._errorCode);
			}

			return;
		}

		if(args._error == EnterRaidRoomResultErrorType.None){
			CvEventMgr.SendMoveUiEvent(this, new CvEventMgr.MoveUiEventArgs(UiId.BattleSceneUi, args._raidBattleUiData));
		}
		else{
			// Unlisted result types fall back to the generic "error" caption.
			string capId = string.Empty;
			switch(args._error){
			case EnterRaidRoomResultErrorType.AlreadyClosed:
				capId = "already_closed_raid";
				break;
			case EnterRaidRoomResultErrorType.Full:
				capId = "raid_room_is_full";
				break;
				
			default:
				capId = "error";
				break;
			}
				
			string capText = CapDbMgr.GetCap(capId);
			ClientViewFunc.ActivateMsgPopUpUi(capText, MsgPopUpUiType.CloseByTouch);
		}
	}

	/// <summary>
	/// The request is sent only from the raid scene, the same owner under which the reward button
	/// can appear.
	/// </summary>
	public void HandleClickGetRewardBt()
	{
		if((_raidContentUiInitData._uiCtrl.GetUiId() == UiId.RaidSceneUi )){
			ClCvEventMgr.SendReqGetRaidRewardEvent(new ClCvEventMgr.ReqGetRaidRewardEventArgs(_raidRoomSimpleCvData));
		}
	}

	/// <summary>
	/// Asks the server for the room's log, then moves to RaiderSceneUi, building its data from the
	/// returned player records and the room's max guts.
	/// </summary>
	public void HandleClickRaidEnemyThumbUi()
	{
		if((_raidContentUiInitData._uiCtrl.GetUiId() != UiId.RaidSceneUi )){
			return;
		}	

		ClCvEventMgr.SendReqRaidLogEvent(new ClCvEventMgr.ReqRaidLogEventArgs(_raidRoomSimpleCvData._raidRoomId), 
			(eventArgs)=>{
				ClCvEventMgr.ResRaidLogEventArgs args = eventArgs as ClCvEventMgr.ResRaidLogEventArgs;
				RaiderSceneUiData raiderSceneUiData = new RaiderSceneUiData(args._raidRoomStatus.playerRecords, args._raidRoomStatus.maxGuts);
				
				CvEventMgr.SendMoveUiEvent(this, new CvEventMgr.MoveUiEventArgs(UiId.RaiderSceneUi, raiderSceneUiData));
			});
	}

	/// <summary>
	/// Returns true when the owning UI is anything other than RaidSceneUi.
	/// </summary>
	bool CheckIsRaidScene()
	{
		bool ret = false;
		if((_raidContentUiInitData._uiCtrl.GetUiId() != UiId.RaidSceneUi )){
			ret = true;
		}
		else {
			ret = false;
		}

		return ret;
	}

}

/// <summary>
/// Passed to RaidContentsUiCtrl.Init to name the UI controller that owns the entry.
/// </summary>
public class RaidContentUiInitData : IUiInitData
{
	public RaidContentUiInitData(UiCtrl uiCtrl)
	{
		_uiCtrl = uiCtrl;
	}

	public UiCtrl _uiCtrl { get; private set; }
}
