/*
 * One list slot holding five sub-views, one per message type. Each update hides all five, then
 * initializes and shows only the one matching _msgType.
 */
using UnityEngine;

public class MsgContentsUiCtrl : UiCtrl {
	public CommentContentsUiCtrl _commentContentsUiCtrl;
	public ReqFriendContentsUiCtrl _reqFriendContentsUiCtrl;
	public BattleResultContentsUiCtrl _battleResultContentsUiCtrl;
	public MyFriendContentsUiCtrl _myFriendContentsUiCtrl;
	public FindFriendContentsUiCtrl _findFriendContentsUiCtrl;

	public void ActivateAndUpdateUi(MsgCvData msgCvData) {
		Activate();

		UpdateUi(msgCvData);
	}

	public void UpdateUi(MsgCvData msgCvData) {
		// A reused slot is cleared first so that the previous entry's view does not stay visible.
		_commentContentsUiCtrl.Deactivate();
		_reqFriendContentsUiCtrl.Deactivate();
		_battleResultContentsUiCtrl.Deactivate();
		_myFriendContentsUiCtrl.Deactivate();
		_findFriendContentsUiCtrl.Deactivate();

		// A type with no case leaves the slot active but with every sub-view hidden.
		switch (msgCvData._msgType) {
		case MsgType.Comment: {
			// Init is called before every update, not only once.
			_commentContentsUiCtrl.Init();
			_commentContentsUiCtrl.ActivateAndUpdateUi(msgCvData);
			break; 
		}
		case MsgType.ReqFriend: {
			_reqFriendContentsUiCtrl.Init();
			_reqFriendContentsUiCtrl.ActivateAndUpdateUi(msgCvData);
			break; 
		}
		case MsgType.BattleResult: {
			_battleResultContentsUiCtrl.Init();
			_battleResultContentsUiCtrl.ActivateAndUpdateUi(msgCvData);
			break; 
		}
		case MsgType.MyFriend: {
			_myFriendContentsUiCtrl.Init();
			_myFriendContentsUiCtrl.ActivateAndUpdateUi(msgCvData);
			break; 
		}
		case MsgType.FindFriend: {
			_findFriendContentsUiCtrl.Init();
			_findFriendContentsUiCtrl.ActivateAndUpdateUi(msgCvData);
			break; 
		}
		default: {
			break; 
		}
		}
	}
}
