/*
 * Extends the shared friend row for the friend list, adding a new marker, greeting text and a
 * rough time since the friend last played. The greeting and delete handlers read _friendCvData
 * from the base class. Deleting first asks for confirmation in a queued popup, and only its
 * confirm button sends the server request.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class MyFriendContentsUiCtrl : FriendContentsUiCtrl {
	
	public GameObject	_newIcon;
	
	public UILabel	_rankLb;
	
	public UILabel	_RecentPlayTimeLb;
	
	public override void UpdateUi(FriendCvData friendCvData) {
		base.UpdateUi(friendCvData);
		
		// An id not yet saved counts as new and is saved here, so the marker appears when a friend
		// is first drawn.
		bool	isNew = (SaveMgr.IsSavedId(SaveIdType.Friend, friendCvData._playerId) == false);
		if (isNew == true) {
			SaveMgr.SaveId(SaveIdType.Friend, friendCvData._playerId);
		}
		
		NGUITools.SetActive(_newIcon, isNew);
		
		_rankLb.text = friendCvData._greetingMsg;
		
		System.DateTime	curServerDateTime = TimeMgr.GetCurServerDateTime();
		
		TimeSpan		timeSpan = curServerDateTime - friendCvData._recentPlayTime;
		
		string			returnStr = null;
		
		// Time since last play uses server time. Under 1 day reads as today and under 2 as
		// yesterday. Under 7 gives whole days, under 365 gives whole weeks (20 days gives 2) and
		// anything else gives whole years (800 days gives 2). A future time also reads as today.
		if (timeSpan.TotalDays < 1) {
			returnStr = CapDbMgr.GetCap("today");
		}
		else if ((timeSpan.TotalDays >= 1) && (timeSpan.TotalDays < 2) ) {
			returnStr = CapDbMgr.GetCap("yesterday");
		}
		else if ((timeSpan.TotalDays >= 2) && (timeSpan.TotalDays < 7) ) {
			int day = Mathf.FloorToInt((float)timeSpan.TotalDays);
			returnStr = CapDbMgr.GetCap("day_before", day);
		}
		else if ((timeSpan.TotalDays >= 7) && (timeSpan.TotalDays < 365) ) {
			int day = Mathf.FloorToInt((float)(timeSpan.TotalDays / 7));
			returnStr = CapDbMgr.GetCap("week_before", day);
		}
		else {
			int day = Mathf.FloorToInt((float)(timeSpan.TotalDays / 365));
			returnStr = CapDbMgr.GetCap("year_before", day);
		}
		
		_RecentPlayTimeLb.text = returnStr;
	}
	
	
	public void HandleClickGreetingBt() {
		
		ClCvEventMgr.SendReqCommentDataEvent(null, 
			delegate(System.EventArgs eventArgs) {
				ClCvEventMgr.ResCommentDataEventArgs		resCommentDataEventArgs = eventArgs as ClCvEventMgr.ResCommentDataEventArgs;
				
				CommentInputUiData	commentInputUiData = new CommentInputUiData(_friendCvData._playerId, _friendCvData._leaderName, 
					resCommentDataEventArgs._getConspiracyPointToday, resCommentDataEventArgs._conspiracyPointResetDateTime);
				CvEventMgr.ActivatePopUpEventArgs	activatePopUpEventArgs = new CvEventMgr.ActivatePopUpEventArgs(commentInputUiData);
				CvEventMgr.SendActivatePopUpEvent(activatePopUpEventArgs);
			}
		);
	}
	
	public void HandleClickDeleteBt() {
		
		List<BtData>	btDataList = new List<BtData>();
		btDataList.Add(new BtData("confirm", HandleClickDeleteConfirmBtCb, true, false));
		btDataList.Add(new BtData("cancel", null, true, false));
		// Confirm calls HandleClickDeleteConfirmBtCb, and cancel has no callback.
		string	msg = CapDbMgr.GetCap("friend_delete_confirm_msg", _friendCvData._leaderName, 1);
		
		PopUpUiData	popUpUiData = new MsgPopUpUiData(UiId.PopUpUi_Msg, msg, btDataList, MsgPopUpUiType.CloseByTouch);
		CvEventMgr.SendActivateQueuedPopUpUiEvent(new CvEventMgr.ActivateQueuedPopUpUiEventArgs(popUpUiData));
	}
	
	public void HandleClickDeleteConfirmBtCb() {
		ClientViewConst._soundMgrCtrl.OneShotPlay("system_comfirm");
		
		ClCvEventMgr.SendReqDeleteFriendEvent(
			new ClCvEventMgr.ReqDeleteFriendEventArgs(_friendCvData._playerId), 
			delegate(System.EventArgs eventArgs) {
				// The friend is removed locally only after the server answers the delete request.
				CvEventMgr.SendDeleteFriendEvent(new CvEventMgr.DeleteFriendEventArgs(_friendCvData._playerId));
			}
		);
	}
	
	void OnClick() {
		if (IsActive() == false)
			return;
		
		// An active row opens the friend's info popup on tap.
		ClientViewFunc.ActivateFriendInfoPopUpUiByMsg(_friendCvData._playerId, _friendCvData._msgId, _friendCvData._msgType);
	}
}
