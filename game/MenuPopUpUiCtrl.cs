using UnityEngine;

/// <summary>
/// Menu pop up ui ctrl.
/// 
/// [ 依存関係 ]
/// MenuPopUpUiBtCtrl
/// </summary>
public class MenuPopUpUiCtrl : PopUpUiCtrl
{
	public GameObject _menuBtListUi;
	public MenuPopUpUiBtCtrl[] _MenuPopUpUiBtCtrlList;
	public GameObject _inviteBt;
	public GameObject _CollectionBt;

	private void Awake ()
	{
		AwakeUi (UiId.PopUpUi_MenuPopUpUi);
	}

	/// <summary>
	/// The button list is activated along with the pop-up and deactivated before it in Deactivate.
	/// </summary>
	public override void Activate ()
	{
		base.Activate ();
		_menuBtListUi.GetComponent<UiCtrl>().Activate ();

		UpdateUi ();
	}

	public override void Deactivate ()
	{
		_menuBtListUi.GetComponent<UiCtrl>().Deactivate ();
		base.Deactivate ();
	}

	public void UpdateUi ()
	{
		foreach (var btCtrl in _MenuPopUpUiBtCtrlList) {
			btCtrl.UpdateUi ();
		}

		// The invite button is only ever hidden here, never shown again.
		if (ClCvCommonInterface.Instance._clCtrl.InviteOff ()) {
			NGUITools.SetActive (_inviteBt, false);
		}

		// Mirrors the flag that CollectionBtCtrl also checks on click.
		_CollectionBt.SetActive (ClientConstDataMgr.Instance._isCollectionContentsActive);
	}

	public void HandleClickMenuBt ()
	{
		// Toggles the menu; UpdateUi runs twice on open because Activate already calls it.
		if (!IsActive ()) {
			Activate ();
			UpdateUi ();
		} else {
			Deactivate ();
		}
	}

	public void HandleClickCloseBtEvent ()
	{
		ClientViewConst._soundMgrCtrl.OneShotPlay ("ui_back");
		
		Deactivate ();
	}

	private void HandleClickDeckBt ()
	{
		ClientViewConst._soundMgrCtrl.OneShotPlay ("menu_open");
		
		var args = new CvEventMgr.MoveUiEventArgs (UiId.DeckManageSceneUi);
		CvEventMgr.SendMoveUiEvent (this, args);
	}

	private void HandleClickSettingBt ()
	{
		ClientViewConst._soundMgrCtrl.OneShotPlay ("menu_open");
		
		// Closes the menu first so the queued setup pop-up is not layered over it.
		Deactivate ();
		var uiData = new SetupPopUpUiData ();
		var args = new CvEventMgr.ActivateQueuedPopUpUiEventArgs (uiData);
		CvEventMgr.SendActivateQueuedPopUpUiEvent (args);
	}

	private void HandleClickInventoryBt ()
	{
		ClientViewConst._soundMgrCtrl.OneShotPlay ("menu_open");
		
		var args = new CvEventMgr.MoveUiEventArgs (UiId.InventorySceneUi);
		CvEventMgr.SendMoveUiEvent (this, args);
	}

	private void HandleInviteFriendBt ()
	{
		ClientViewConst._soundMgrCtrl.OneShotPlay ("menu_open");
		
		// Inviting is only open while an invite event is running; otherwise a message is shown.
		bool isExist = ClCvCommonInterface.Instance._clCtrl.IsExistEvent(EventType.invite);
		if(isExist)
		{
			CvEventMgr.MoveUiEventArgs ae = new CvEventMgr.MoveUiEventArgs (UiId.InviteSceneUi, new InviteSceneUiData(), null);
			CvEventMgr.SendMoveUiEvent (null, ae);
		}
		else
		{
			//開催期間外なので開催期間する事が出来ません。
			ClientViewFunc.ActivateQueuedSimpleMsgPopUpUi (CapDbMgr.GetCap ("not_invite_friend_season"));
		}
	}

	private void HandleClickOrganizationBt ()
	{
		ClientViewConst._soundMgrCtrl.OneShotPlay ("menu_open");
		
		var args = new CvEventMgr.MoveUiEventArgs (UiId.LeaderManageSceneUi);
		CvEventMgr.SendMoveUiEvent (this, args);
	}
	
	void HandleClickCommunityBt ()
	{
		ClientViewConst._soundMgrCtrl.OneShotPlay ("menu_open");
		
		CvEventMgr.SendOpenCommunityAppEvent (null, null);
	}
}
