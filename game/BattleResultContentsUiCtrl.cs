/*
 * Draws one battle-result message row and turns taps into server requests. Init must run first to
 * bind the leader thumbnail. ActivateAndUpdateUi keeps the message as BattleResultCvData, and the
 * strike and delete handlers read it later, so it must run before them. Tapping the row or the
 * strike button asks for the target's details, then queues a confirmation popup whose confirm
 * starts a PvP battle.
 */
using System;

public class BattleResultContentsUiCtrl : UiCtrl {
	
	public PrefabSlot	_LeaderThumbUiPs;
	private LeaderThumbUiCtrl	_leaderThumbUiCtrl;
	
	public UILabel	_lvLb;
	public UILabel	_leaderNameLb;
	public UILabel	_battleresultLb;
	public UILabel	_sentDateTimeLb;
	public UnityEngine.GameObject	_newIcon;
	public UITexture	_DnaCodeIconTx;
	public UnityEngine.GameObject	_WinResultUi;
	public UILabel	_WinMsgLb;
	public UISlicedSprite _commentBackgroundSp;
	public UnityEngine.Color _winCommentBackGroundColor;
	public UnityEngine.Color _loseCommentBackGroundColor;
	
	BattleResultCvData	_battleResultCvData;
	
	public override void Init(IUiInitData initData = null) {
		base.Init(initData);
		
		// The thumbnail controller is looked up once and kept, so repeated Init calls reuse it.
		if (_leaderThumbUiCtrl == null) {
			_leaderThumbUiCtrl = _LeaderThumbUiPs._go.GetComponent<LeaderThumbUiCtrl>();
		}
	}
	
	public void ActivateAndUpdateUi(MsgCvData msgCvData) {
		Activate();
		
		_battleResultCvData = msgCvData as BattleResultCvData;
		
		UpdateUi(_battleResultCvData);
	}
	
	public override void Activate() {
		base.Activate();
	}
	
	public void UpdateUi(BattleResultCvData battleResultCvData) {
		
		LeaderDbData	leaderDbData = LeaderDbMgr.Instance.GetLeaderDbData(battleResultCvData._kaizinType);
		_leaderThumbUiCtrl.UpdateUi(leaderDbData.id, battleResultCvData._leaderCostumeDbId, battleResultCvData._agitId, battleResultCvData._countryCode);
		
		_lvLb.text = CapDbMgr.GetCap("lv", battleResultCvData._lv);
		
		_leaderNameLb.text = battleResultCvData._leaderName;
		
		bool	isWin = battleResultCvData.IsWin();
		if (isWin == true) {
			_battleresultLb.text = "Win";
			_commentBackgroundSp.color = _winCommentBackGroundColor;
		}
		else {
			_battleresultLb.text = "Lose";
			_commentBackgroundSp.color = _loseCommentBackGroundColor;
		}
		
		long	sentDateTimeStamp = CommonFunc.ConvertDateTimeToServerTimeStamp(battleResultCvData._sentDateTime);
		// The new icon shows only when the message was sent after the saved last-seen send time,
		// compared as server timestamps.
		bool	activateNewIcon = (sentDateTimeStamp > SaveMgr.LoadLastSeenMsgSentTime());
		NGUITools.SetActive(_newIcon, activateNewIcon);
		
		DnaCodeDbData	dnaCodeDbData = DnaCodeDbMgr.Instance.GetDnaCodeDbData(battleResultCvData._dnaCodeDbId);
		SpriteLoader.LoadSprite(_DnaCodeIconTx, dnaCodeDbData.iconPath, null);
		
		
		string	strikeMsgCapId = string.Empty;
		// Log types 0 to 3 select the attack win, attack lose, defence win and defence lose
		// captions.
		switch (battleResultCvData._strikeLogType) {
			case 0:
				strikeMsgCapId = "community_attack_win";
				break;
			case 1:
				strikeMsgCapId = "community_attack_lose";
				break;
			case 2:
				strikeMsgCapId = "community_defence_win";
				break;
			case 3:
				strikeMsgCapId = "community_defence_lose";
				break;
		}
		
		_WinMsgLb.text = CapDbMgr.GetCap(strikeMsgCapId);
		
		// The send time is shown in local time, broken into year through second for the date_time
		// caption.
		System.DateTime	sentDateTime = battleResultCvData._sentDateTime.ToLocalTime();
		_sentDateTimeLb.text = CapDbMgr.GetCap("date_time", 
			sentDateTime.Year, sentDateTime.Month, sentDateTime.Day, 
			sentDateTime.Hour, sentDateTime.Minute, sentDateTime.Second);
	}
	
	/// <summary>
	/// Confirm callback of the strike popup; it only forwards both data objects in an
	/// enter-PvP-battle event.
	/// </summary>
	void StrikeConfirmPopUpUi_ConfirmCb(PvpTargetDetailData pvpTargetDetailData, PvpBattleUiData pvpBattleUiData) {
		CvEventMgr.SendEnterPvpBattleEventArgs(new CvEventMgr.EnterPvpBattleEventArgs(pvpTargetDetailData, pvpBattleUiData));
	}
	
	/// <summary>
	/// The request carries the sender's DNA set id, DNA code id and player id. The response's
	/// target details go into the popup together with the same two DNA ids.
	/// </summary>
	public void HandleClickStrikeBtEvent() {
		ClCvEventMgr.SendReqStrikeTargetDetailDataEvent(
			new ClCvEventMgr.ReqStrikeTargetDetailDataEventArgs(_battleResultCvData._dnaSetDbId, _battleResultCvData._dnaCodeDbId, _battleResultCvData._playerId), 
			delegate(System.EventArgs eventArgs) {
				ClCvEventMgr.ResStrikeTargetDetailDataEventArgs	resStrikeTargetDetailDataEventArgs = eventArgs as ClCvEventMgr.ResStrikeTargetDetailDataEventArgs;
				
				StrikeConfirmPopUpUiData	strikeConfirmPopUpUiData = new StrikeConfirmPopUpUiData(
					_battleResultCvData._dnaSetDbId, 
					_battleResultCvData._dnaCodeDbId, 
					resStrikeTargetDetailDataEventArgs._pvpTargetDetailData, 
					StrikeConfirmPopUpUi_ConfirmCb
				);
				CvEventMgr.SendActivateQueuedPopUpUiEvent(new CvEventMgr.ActivateQueuedPopUpUiEventArgs(strikeConfirmPopUpUiData));
			}
		);
	}
	
	public void HandleClickDeleteBtEvent() {
		ClCvEventMgr.SendReqDeleteMsgEvent(
			new ClCvEventMgr.ReqDeleteMsgEventArgs(_battleResultCvData._msgId), 
			delegate(System.EventArgs eventArgs) {
				// The local delete event is sent only once the server response arrives, with the
				// same message id.
				CvEventMgr.SendDeleteMsgEvent(new CvEventMgr.DeleteMsgEventArgs(_battleResultCvData._msgId));
			}
		);
	}
	
	void OnClick() {
		// An inactive row ignores taps.
		if (IsActive() == false)
			return;
		
		HandleClickStrikeBtEvent();
	}
}
