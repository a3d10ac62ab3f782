using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Profile pop-up for a player, whose action buttons depend on whether it is the local player, a
/// friend, or a pending friend request.
/// </summary>
public class LeaderInfoPopUpUiCtrl : PopUpUiCtrl
{
	public UISprite _kaizinTypeSp;
	public UITexture _agitTx;
	public UITexture _illustTx;
	public UILabel _greetingMsgLb;
	public PrefabSlot[] _KaizinCardThumbUiPsList;
	public UILabel _lvLb;
	public UILabel _nameLb;
	public UILabel _friendCountLb;
	public UILabel _kaizinCardCountLb;
	public GameObject _reqFriendBt;
	public GameObject _deleteFriendBt;
	public GameObject _acceptFriendBt;
	public GameObject _commentBt;
	private List<KaizinCardThumbUiCtrl> _kaizinCardThumbUiCtrlList = new List<KaizinCardThumbUiCtrl> ();

	private LeaderInfoPopUpUiData _uiData;

	private void Awake ()
	{
		AwakeUi (UiId.PopUpUi_LeaderInfoPopUpUi);
	}

	public override void Init ()
	{
		base.Init ();
		
		// Each slot's component is cached once here, so UpdateUi reads this list and never the
		// slots.
		for (int i = 0; i < _KaizinCardThumbUiPsList.Length; i++) {
			PrefabSlot KaizinCardThumbUiPs = _KaizinCardThumbUiPsList [i];
			var kaizinCardThumbUiCtrl = KaizinCardThumbUiPs._go.GetComponent<KaizinCardThumbUiCtrl>();
			_kaizinCardThumbUiCtrlList.Add (kaizinCardThumbUiCtrl);
		}
	}

	public override void ActivateAndUpdateUi (PopUpUiData uiData, CallbackType deactivateCb)
	{
		base.ActivateAndUpdateUi (uiData, deactivateCb);
		
		// The cast yields null for any other data type, and UpdateUi then fails on its first
		// access.
		_uiData = uiData as LeaderInfoPopUpUiData;
		UpdateUi (_uiData);
	}

	public void UpdateUi (LeaderInfoPopUpUiData uiData)
	{
		KaizinTypeDataDb kaizinTypeDataDb = KaizinTypeDbMgr.Instance.GetKaizinTypeDataDb (uiData._kaizinTypeDbId);
		LeaderDbData leaderDbData = LeaderDbMgr.Instance.GetLeaderDbData ((KaizinType)uiData._kaizinTypeDbId);
		_kaizinTypeSp.spriteName = kaizinTypeDataDb.imageSpName;
		
		CostumeDbData costumeDbData = CostumeDbMgr.Instance.GetCostumeDbData (uiData._costumeDbId, leaderDbData.id);
		SpriteLoader.LoadSprite (_illustTx, costumeDbData.illustPath);
		
		AgitDbData agitDataDb = AgitDbMgr.Instance.GetAgitDataDb (uiData._agitDbId);
		SpriteLoader.LoadSprite (_agitTx, agitDataDb.illustPath);
	
		_greetingMsgLb.text = uiData._greetingMsg;
		
		// The card id list must hold at least as many entries as there are thumbnail slots, or
		// indexing throws.
		for (int i = 0; i < _kaizinCardThumbUiCtrlList.Count; i++) {
			KaizinCardThumbUiCtrl kaizinCardThumbUiCtrl = _kaizinCardThumbUiCtrlList [i];
			int kaizinCardDbId = uiData._kaizinCardDbIdList [i];
			kaizinCardThumbUiCtrl.ActivateAndUpdateUi (kaizinCardDbId);
		}
		
		_lvLb.text = CapDbMgr.GetCap ("lv", new object[]{uiData._lv});
		
		_nameLb.text = uiData._name;
		
		LevelDataDb levelDataDb = LevelDbMgr.Instance.GetLevelDataDbByLv (uiData._lv);
		// The friend cap comes from the viewed player's level, not from the local player's.
		_friendCountLb.text = CapDbMgr.GetCap ("string_slash_string_no_space", new object[]{uiData._curFriendCount, levelDataDb.maxFriends});
		_kaizinCardCountLb.text = CapDbMgr.GetCap ("string_slash_string_no_space", new object[]{uiData._curKaizinCardCount, uiData._maxKaizinCardCount});
		
		long playerId = ClCvCommonInterface.Instance._clCtrl.GetPlayerId ();
		// Own profile hides every action; the other branches never touch the comment button, so it
		// keeps whatever state it already had.
		if (uiData._playerId == playerId) {
			NGUITools.SetActive (_deleteFriendBt, false);
			NGUITools.SetActive (_acceptFriendBt, false);
			NGUITools.SetActive (_reqFriendBt, false);
			NGUITools.SetActive (_commentBt, false);
		} else if (uiData._isFriend) {
			NGUITools.SetActive (_acceptFriendBt, false);
			NGUITools.SetActive (_reqFriendBt, false);
			NGUITools.SetActive (_deleteFriendBt, true);
		} else if (uiData._msgType == MsgType.ReqFriend) {
			NGUITools.SetActive (_acceptFriendBt, true);
			NGUITools.SetActive (_reqFriendBt, false);
			NGUITools.SetActive (_deleteFriendBt, false);
		} else {
			NGUITools.SetActive (_acceptFriendBt, false);
			NGUITools.SetActive (_reqFriendBt, true);
			NGUITools.SetActive (_deleteFriendBt, false);
		}
	}

	protected override void HandleEscapeKeyEvent ()
	{
		base.HandleEscapeKeyEvent ();
		Deactivate ();
	}

	public void HandleClickReqFriendBtEvent ()
	{
		var reqEventArgs = new ClCvEventMgr.ReqRequireFriendEventArgs (_uiData._playerId);
		// Error 0 means success; any other code goes to the request-error pop-up.
		ClCvEventMgr.SendReqRequestFriendEvent (reqEventArgs, (eventArgs) => {
			var resEventArgs = eventArgs as ClCvEventMgr.ResRequestFriendEventArgs;
			if (resEventArgs._error == 0) {
				ClientViewFunc.ActivateMsgPopUpUi (CapDbMgr.GetCap ("request_friend"), MsgPopUpUiType.CloseByTouch, null);
			} else {
				ClientViewFunc.ActivateRequestFriendErrorPopUp (resEventArgs._error);
			}
		});
	}

	public void HandleClickDeleteFriendBtEvent ()
	{
		var reqEventArgs = new ClCvEventMgr.ReqDeleteFriendEventArgs (_uiData._playerId);
		ClCvEventMgr.SendReqDeleteFriendEvent (reqEventArgs, (eventArgs) => {
			// The pop-up closes before the delete event is broadcast, whatever the response holds.
			Deactivate ();
			
			var args = new CvEventMgr.DeleteFriendEventArgs (_uiData._playerId);
			CvEventMgr.SendDeleteFriendEvent (args);
		});
	}

	public void HandleClickAcceptFriendBtEvent ()
	{
		var args = new ClCvEventMgr.ReqAcceptReqFriendEventArgs (_uiData._msgId);
		ClCvEventMgr.SendReqAcceptReqFriendEvent (args, (eventArgs) => {
			Deactivate ();
			
			var resEventArgs = eventArgs as ClCvEventMgr.ResAcceptReqFriendEventArgs;
			ClientErrorCode clientErrorCode = ClientViewFunc.GetErrorCodeByAcceptBefriend (resEventArgs._errorCode);
			if (clientErrorCode == ClientErrorCode.None) {
				CvEventMgr.SetActiveMyFriendNoticeEventArgs myFriendNoticeArgs = new CvEventMgr.SetActiveMyFriendNoticeEventArgs (true);
				CvEventMgr.SendSetActiveMyFriendNoticeEvent (myFriendNoticeArgs);
				
				string str = CapDbMgr.GetCap ("become_friend", new object[]{_uiData._name});
				ClientViewFunc.ActivateMsgPopUpUi (str, MsgPopUpUiType.CloseByTime, null);
			} else {
				ClientViewFunc.ActivateErrorPopUpUi (clientErrorCode);
			}
			
			// The request message is deleted whether or not the accept succeeded.
			var delMsgEventArgs = new CvEventMgr.DeleteMsgEventArgs (_uiData._msgId);
			CvEventMgr.SendDeleteMsgEvent (delMsgEventArgs);
		});
	}

	public void HandleClickCommentBtEvent ()
	{
		ClCvEventMgr.SendReqCommentDataEvent (null, (eventArgs) => {
			Deactivate ();
			
			var resArgs = eventArgs as ClCvEventMgr.ResCommentDataEventArgs;
			
			// The empty string and -1 are passed for the last two arguments of a new comment.
			var uiData = new CommentInputUiData (_uiData._playerId, _uiData._name, resArgs._getConspiracyPointToday, resArgs._conspiracyPointResetDateTime, string.Empty, -1);
			var cvArgs = new CvEventMgr.ActivatePopUpEventArgs (uiData);
			CvEventMgr.SendActivatePopUpEvent (cvArgs);
		});
	}

	public void HandleClickStrikeBtEvent ()
	{
	}

	public void HandleClickCloseBtEvent ()
	{
		Deactivate ();
	}
}
