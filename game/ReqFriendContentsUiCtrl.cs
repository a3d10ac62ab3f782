/*
 * Draws one incoming friend-request message and handles accepting or refusing it. It overrides
 * ActivateAndUpdateUi to keep the message in _reqFriendCvData, which the accept, refuse and tap
 * handlers read.
 */
using System;

using UnityEngine;

public class ReqFriendContentsUiCtrl : FriendContentsUiCtrl {
	
	public UILabel	_greetingMsgLb;
	
	public GameObject	_newIcon;
	public UILabel	_sentDateTimeLb;
	
	FriendCvData	_reqFriendCvData;
	
	public override void ActivateAndUpdateUi(MsgCvData msgCvData) {
		Activate();
		
		_reqFriendCvData = msgCvData as FriendCvData;
		
		UpdateUi(_reqFriendCvData);
	}
	
	public override void Activate() {
		base.Activate();
	}
	
	public override void UpdateUi(FriendCvData friendCvData) {
		base.UpdateUi(friendCvData);
		
		_greetingMsgLb.text = friendCvData._greetingMsg;
		
		long	sentDateTimeStamp = CommonFunc.ConvertDateTimeToServerTimeStamp(friendCvData._sentDateTime);
		// The new marker shows only for requests sent after the saved last-seen send time.
		bool	activateNewIcon = (sentDateTimeStamp > SaveMgr.LoadLastSeenMsgSentTime());
		NGUITools.SetActive(_newIcon, activateNewIcon);
		
		System.DateTime	sentDateTime = friendCvData._sentDateTime.ToLocalTime();
		_sentDateTimeLb.text = CapDbMgr.GetCap("date_time", 
			sentDateTime.Year, sentDateTime.Month, sentDateTime.Day, 
			sentDateTime.Hour, sentDateTime.Minute, sentDateTime.Second);
	}
	
	public void HandleClickAcceptBtEvent() {
		ClCvEventMgr.SendReqAcceptReqFriendEvent(
			new ClCvEventMgr.ReqAcceptReqFriendEventArgs(_reqFriendCvData._msgId), 
			delegate(System.EventArgs eventArgs) {
				ClCvEventMgr.ResAcceptReqFriendEventArgs	resAcceptReqFriendEventArgs = eventArgs as ClCvEventMgr.ResAcceptReqFriendEventArgs;
				// The server's error code is mapped to a client error code. On success the
				// friend-list notice is switched on and a timed message names the new friend;
				// otherwise an error popup shows.
				ClientErrorCode								clientErrorCode = ClientViewFunc.GetErrorCodeByAcceptBefriend(resAcceptReqFriendEventArgs._errorCode);
				if (clientErrorCode == ClientErrorCode.Success) {
					CvEventMgr.SendSetActiveMyFriendNoticeEvent(new CvEventMgr.SetActiveMyFriendNoticeEventArgs(true));
					
					string	becomeFriendMsg = CapDbMgr.GetCap("become_friend", _reqFriendCvData._leaderName);
					ClientViewFunc.ActivateMsgPopUpUi(becomeFriendMsg, MsgPopUpUiType.CloseByTime);
				}
				else {
					ClientViewFunc.ActivateErrorPopUpUi(clientErrorCode);
				}
				
				// The request message is deleted locally whatever the outcome.
				CvEventMgr.SendDeleteMsgEvent(new CvEventMgr.DeleteMsgEventArgs(_reqFriendCvData._msgId));
			}
		);
	}
	
	public void HandleClickRefuseBtEvent() {
		ClCvEventMgr.SendReqDeleteMsgEvent(
			new ClCvEventMgr.ReqDeleteMsgEventArgs(_reqFriendCvData._msgId), 
			delegate(System.EventArgs eventArgs) {
				// Refusing only deletes the message: a server delete request, then the local
				// delete event once it answers.
				CvEventMgr.SendDeleteMsgEvent(new CvEventMgr.DeleteMsgEventArgs(_reqFriendCvData._msgId));
			}
		);
	}
	
	void OnClick() {
		if (IsActive() == false)
			return;
		
		ClientViewFunc.ActivateFriendInfoPopUpUiByMsg(_reqFriendCvData._playerId, _reqFriendCvData._msgId, _reqFriendCvData._msgType);
	}
}
