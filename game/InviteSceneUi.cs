/*
 * Sets up the friend invite screen: it finds the share button controllers under the button list,
 * gives each the root's native plugin, shows the event banner, the encoded invite code and the
 * invited friend count, and then enables only the store button that suits the running platform.
 * Apple platforms (macOS player and editor, iPhone) get the App Store button; every other platform
 * gets the Play Store button. The share buttons read the invite code from _inviteCodeLb when
 * clicked.
 */
using UnityEngine;

public class InviteSceneUi : SceneUiCtrl
{
	public GameObject _buttonListObj = null;
	InviteScene_AppStore_BtCtrl _appstoreBtCtrl = null;
	InviteScene_PlayStore_BtCtrl _playstoreBtCtrl = null;
	InviteScene_TStore_BtCtrl _tstoreBtCtrl = null;
	InviteScene_Line_BtCtrl _lineBtCtrl = null;

	public UILabel _inviteCodeLb = null;
	public UILabel _invitedFriendCountLb = null;

	public UITexture _eventBannerTx = null;
	public UITexture _rewardCardTx = null;

	public UITexture _appStoreIconTx = null;
	public UITexture _playStoreIconTx = null;
	public UITexture _smsIconTx = null;
	public UITexture _eMailIconTx = null;
	public UITexture _lineIconTx = null;

	public UILabel _lineLb = null;
	public UILabel _storeNameLb = null;

	[HideInInspector]
	public long _inviteCodeNum = -1;

	void Awake()
	{
		AwakeUi(UiId.InviteSceneUi);
	}

	public override void Init(IUiInitData initData=null)
	{
		base.Init(initData);
	}

	protected override void HandleEscapeKeyEvent()
	{
		base.HandleEscapeKeyEvent();


		// Escape goes back to the home screen only when the root allows moving by that key.
		if(GetRootUiCtrl().CanMoveUiByEscapeKey())
		{
			CvEventMgr.SendMoveUiEvent(this, new CvEventMgr.MoveUiEventArgs(UiId.HomeUi ));
		}
	}

	public override void ActivateAndUpdateAfterMove(IUiData uiData)
	{
		base.ActivateAndUpdateAfterMove(uiData);

		// The true argument includes inactive children, so hidden buttons are still found and
		// given the plugin.
		InviteScene_BtCtrl[] invitebtnctrlTable = _buttonListObj.GetComponentsInChildren<InviteScene_BtCtrl>(true);

		foreach(var invitebtnctrl in invitebtnctrlTable)
		{
			// Matching uses the exact runtime type, so a subclass of these controllers would not
			// be picked up.
			if(invitebtnctrl.GetType() == typeof(InviteScene_AppStore_BtCtrl))
			{
				_appstoreBtCtrl = invitebtnctrl as InviteScene_AppStore_BtCtrl;

			}
			if(invitebtnctrl.GetType() == typeof(InviteScene_PlayStore_BtCtrl))
			{
				_playstoreBtCtrl = invitebtnctrl as InviteScene_PlayStore_BtCtrl;
			}
			if(invitebtnctrl.GetType() == typeof(InviteScene_TStore_BtCtrl))
			{
				_tstoreBtCtrl = invitebtnctrl as InviteScene_TStore_BtCtrl;
			}
			if(invitebtnctrl.GetType() == typeof(InviteScene_Line_BtCtrl))
			{
				_lineBtCtrl = invitebtnctrl as InviteScene_Line_BtCtrl;
			}
			invitebtnctrl._plugin = GetRootUiCtrl()._inviteScenePlugin;
		}

		int liveEventAssetId = ClCvCommonInterface.Instance._clCtrl.GetLiveEventAssetId(CommonDefine.LiveEventType.FriendInvite);

		LiveEventDbData liveEventDbData = LiveEventDbMgr.Instance.GetLiveEventDbData(liveEventAssetId);
		// The banner path is the event's icon path with the country postfix appended.
		string bannerIconPath = string.Format("{0}{1}", liveEventDbData.bannerIconPath, ResPostFixDbMgr.GetPostFix(ClientViewConst._setupData._country));
		SpriteLoader.LoadSprite(_eventBannerTx, bannerIconPath);

		SpriteLoader.LoadSprite(_smsIconTx, ResourcesDbMgr.GetPath("SMS"));
		SpriteLoader.LoadSprite(_eMailIconTx, ResourcesDbMgr.GetPath("Email"));
		SpriteLoader.LoadSprite(_lineIconTx, ResourcesDbMgr.GetPath("line"));

		long playerId = ClCvCommonInterface.Instance._clCtrl.GetPlayerId();

		_inviteCodeLb.text = ClientViewFunc.encodePlayerId(playerId);
		_inviteCodeNum = playerId;

		int inviteFriendCount = 0;
		inviteFriendCount = ClCvCommonInterface.Instance._clCtrl.GetInvitedFriendCount();
		_invitedFriendCountLb.text = CapDbMgr.GetCap("invite_scene_invited_friend_count", inviteFriendCount);

		// Each store button's controller must be found above; a missing one makes these lines
		// fail. Everything starts hidden and disabled, and the platform check re-enables one
		// store.
		_appStoreIconTx.gameObject.SetActive(false);
		_appstoreBtCtrl.enabled = false;

		_playStoreIconTx.gameObject.SetActive(false);
		_playstoreBtCtrl.enabled = false;

		// The T store button is never re-enabled here.
		_tstoreBtCtrl.enabled = false;

		if(Application.platform == RuntimePlatform.OSXPlayer || Application.platform == RuntimePlatform.OSXEditor || Application.platform == RuntimePlatform.IPhonePlayer)
		{
			_appStoreIconTx.gameObject.SetActive(true);

			SpriteLoader.LoadSprite(_appStoreIconTx, ResourcesDbMgr.GetPath("appstore"));
			_storeNameLb.text = CapDbMgr.GetCap("invite_scene_appstore");

			_appstoreBtCtrl.enabled = true;
		}
		else
		{

			SpriteLoader.LoadSprite(_playStoreIconTx, ResourcesDbMgr.GetPath("playstore"));

			_playStoreIconTx.gameObject.SetActive(true);

			_storeNameLb.text = CapDbMgr.GetCap("invite_scene_playstore");

			_playstoreBtCtrl.enabled = true;
		}
	}
}
