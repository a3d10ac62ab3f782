/*
 * Draws one comment message row: sender thumbnail, name, level, local send time, text and a new
 * marker. ActivateAndUpdateUi stores the CommentCvData that the reply, delete and tap handlers
 * read, so Init and that call come first. Replying fetches comment data from the server before it
 * opens the comment input popup for the sender.
 */
using System;

public class CommentContentsUiCtrl : UiCtrl {
	
	public PrefabSlot	_LeaderThumbUiPs;
	private LeaderThumbUiCtrl	_leaderThumbUiCtrl;
	
	public UILabel	_senderNameLb;
	public UILabel	_sentDateTimeLb;
	public UILabel	_commentLb;
	public UnityEngine.GameObject	_newIcon;
	public UILabel	_lvLb;
	
	CommentCvData	_commentCvData;
	
	public override void Init(IUiInitData initData = null) {
		base.Init(initData);
		
		if (_leaderThumbUiCtrl == null) {
			_leaderThumbUiCtrl = _LeaderThumbUiPs._go.GetComponent<LeaderThumbUiCtrl>();
		}
	}
	
	public void ActivateAndUpdateUi(MsgCvData msgCvData) {
		Activate();
		
		_commentCvData = msgCvData as CommentCvData;
		
		UpdateUi(_commentCvData);
	}

	public override void Activate() {
		base.Activate();
	}
	
	public void UpdateUi(CommentCvData commentCvData) {
		
		// The message holds the leader type as a number, which is cast to KaizinType for the
		// leader lookup.
		LeaderDbData	leaderDbData = LeaderDbMgr.Instance.GetLeaderDbData((KaizinType)commentCvData._kaizinTypeDbId);
		_leaderThumbUiCtrl.UpdateUi(leaderDbData.id, commentCvData._costumeDbId, commentCvData._agitId, commentCvData._countryCode);
		
		_senderNameLb.text = commentCvData._senderName;
		
		_lvLb.text = CapDbMgr.GetCap("lv", commentCvData._lv);
		
		System.DateTime	sentDateTime = commentCvData._sentDateTime.ToLocalTime();
		_sentDateTimeLb.text = CapDbMgr.GetCap("date_time", 
			sentDateTime.Year, sentDateTime.Month, sentDateTime.Day, 
			sentDateTime.Hour, sentDateTime.Minute, sentDateTime.Second);
		
		_commentLb.text = commentCvData._comment;
		
		
		long	sentDateTimeStamp = CommonFunc.ConvertDateTimeToServerTimeStamp(commentCvData._sentDateTime);
		// The new icon shows only for messages sent after the saved last-seen send time.
		bool	activateNewIcon = (sentDateTimeStamp > SaveMgr.LoadLastSeenMsgSentTime());
		NGUITools.SetActive(_newIcon, activateNewIcon);
	}
	
	public void HandleClickCommentBtEvent() {
		ClCvEventMgr.SendReqCommentDataEvent(null, 
			delegate(System.EventArgs eventArgs) {
				ClCvEventMgr.ResCommentDataEventArgs		resCommentDataEventArgs = eventArgs as ClCvEventMgr.ResCommentDataEventArgs;
				
				// Today's conspiracy points and their reset time come from the response; the popup
				// also gets an empty string and this message's id.
				CommentInputUiData	commentInputUiData = new CommentInputUiData(_commentCvData._playerId, _commentCvData._senderName, 
					resCommentDataEventArgs._getConspiracyPointToday, resCommentDataEventArgs._conspiracyPointResetDateTime, string.Empty, _commentCvData._msgId);
				CvEventMgr.ActivatePopUpEventArgs	activatePopUpEventArgs = new CvEventMgr.ActivatePopUpEventArgs(commentInputUiData);
				CvEventMgr.SendActivatePopUpEvent(activatePopUpEventArgs);
			}
		);
	}
	
	public void HandleClickDeleteBtEvent() {
		ClCvEventMgr.SendReqDeleteMsgEvent(
			new ClCvEventMgr.ReqDeleteMsgEventArgs(_commentCvData._msgId), 
			delegate(System.EventArgs eventArgs) {
				// The message is removed locally only after the server delete request answers.
				CvEventMgr.SendDeleteMsgEvent(new CvEventMgr.DeleteMsgEventArgs(_commentCvData._msgId));
			}
		);
	}
	
	void OnClick() {
		if (IsActive() == false)
			return;
		
		// A tap on an active row opens the sender's info popup, keyed by player, message id and
		// message type.
		ClientViewFunc.ActivateFriendInfoPopUpUiByMsg(_commentCvData._playerId, _commentCvData._msgId, _commentCvData._msgType);
	}
}
