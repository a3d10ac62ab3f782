/*
 * Extends the shared friend row for search results. After the base drawing it shows the greeting
 * text and hides the comment and friend-request buttons on the player's own entry. The
 * friend-request and comment handlers and the row tap all read _friendCvData from the base class.
 */
using UnityEngine;
using System;

public class FindFriendContentsUiCtrl : FriendContentsUiCtrl {
	
	public UILabel		_RankLb;
	
	public GameObject	_commentBt;
	public GameObject	_reqFriendBt;
	
	public override void UpdateUi(FriendCvData friendCvData) {
		base.UpdateUi(friendCvData);
		
		_RankLb.text = friendCvData._greetingMsg;
		
		// The local player id comes from the client controller; a match means this result is the
		// player's own entry.
		long	playerId = ClCvCommonInterface.Instance._clCtrl.GetPlayerId();
		if (playerId == friendCvData._playerId) {
			NGUITools.SetActive(_commentBt, false);
			NGUITools.SetActive(_reqFriendBt, false);
		}
		else {
			NGUITools.SetActive(_commentBt, true);
			NGUITools.SetActive(_reqFriendBt, true);
		}
	}
	
	public void HandleClickReqFriendBt() {
		
		ClCvEventMgr.SendReqRequestFriendEvent(
			new ClCvEventMgr.ReqRequireFriendEventArgs(_friendCvData._playerId), 
			delegate(System.EventArgs eventArgs) {
				ClCvEventMgr.ResRequestFriendEventArgs	resRequestFriendEventArgs = eventArgs as ClCvEventMgr.ResRequestFriendEventArgs;
				// Error 0 is success: the entry is dropped from the search results and a
				// touch-to-close notice shows. Any other code goes to the friend-request error
				// popup.
				if (resRequestFriendEventArgs._error == 0) {
					CvEventMgr.SendDeleteFoundFriendFromUiEvent(new CvEventMgr.DeleteFoundFriendFromUiEventArgs(_friendCvData._playerId));
					ClientViewFunc.ActivateMsgPopUpUi(CapDbMgr.GetCap("request_friend"), MsgPopUpUiType.CloseByTouch);
				}
				else {
					ClientViewFunc.ActivateRequestFriendErrorPopUp(resRequestFriendEventArgs._error);
				}
			}
		);
	}
	
	public void HandleClickCommentBt() {
		ClCvEventMgr.SendReqCommentDataEvent(null, 
			delegate(System.EventArgs eventArgs) {
				ClCvEventMgr.ResCommentDataEventArgs		resCommentDataEventArgs = eventArgs as ClCvEventMgr.ResCommentDataEventArgs;
				
				// The popup gets the target's id and leader name, plus today's conspiracy points
				// and reset time from the response, without a message id.
				CommentInputUiData	commentInputUiData = new CommentInputUiData(_friendCvData._playerId, _friendCvData._leaderName, 
					resCommentDataEventArgs._getConspiracyPointToday, resCommentDataEventArgs._conspiracyPointResetDateTime);
				CvEventMgr.ActivatePopUpEventArgs	activatePopUpEventArgs = new CvEventMgr.ActivatePopUpEventArgs(commentInputUiData);
				CvEventMgr.SendActivatePopUpEvent(activatePopUpEventArgs);
			}
		);
	}
	
	void OnClick() {
		if (IsActive() == false)
			return;
		
		ClientViewFunc.ActivateFriendInfoPopUpUiByMsg(_friendCvData._playerId, _friendCvData._msgId, _friendCvData._msgType);
	}
}
