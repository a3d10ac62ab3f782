/*
 * Shows the bottom menu bar and keeps it in step with screen changes: each move event hides the
 * bar for login, title, character select, mission and battle screens and activates it for any
 * other screen. Activation refreshes the unread icon from _isExistUnread and the mission and
 * weekend PvP event markers from the controller. Other code can show or hide the bar, set the
 * unread flag or refresh the mission marker through handlers assigned on the event managers. The
 * button handlers play a sound and then request a screen move or queue the menu popup.
 */
using System.Collections;

public class BottomMenuUiCtrl : UiCtrl {
	public UnityEngine.GameObject _UnreadIconUi;
	public UnityEngine.GameObject _missionEventSp;
	public UnityEngine.GameObject _pvpEventSp;

	public bool _isExistUnread{ get; private set; }

	void Awake()
	{
		AwakeUi( UiId.BottomMenuUi );
	}

	public override void Init( IUiInitData initData = null )
	{
		base.Init(initData);
		// Registers itself on the root UI controller so other code can reach the bar.
		GetRootUiCtrl()._bottomMenuUiCtrl = this;
	}

	protected override void InitEventHandler()
	{
		base.InitEventHandler();

		// These three handlers are assigned with =, replacing any earlier ones, and only the +=
		// move handler is removed in UninitEventHandler.
		ClCvEventMgr.HandleDailyMissionOpenTimesInitEvent = HandleDailyMissionOpenTimesInitEvent;
		CvEventMgr.HandleMoveUiEvent += HandleMoveUiEvent;
		CvEventMgr.HandleSetActiveBottomMenuUiEvent = HandleSetActiveBottomMenuUiEvent;
		CvEventMgr.HandleUpdateUnreadExistEvent = HandleUpdateUnreadExistEvent;
	}

	public override void Uninit()
	{
		base.Uninit();
	}

	protected override void UninitEventHandler()
	{
		base.UninitEventHandler();

		CvEventMgr.HandleMoveUiEvent -= HandleMoveUiEvent;
	}

	public override void Activate()
	{
		base.Activate();
		UpdateUi();
		UpdateEventSps ();
	}	

	public override void Deactivate()
	{
		base.Deactivate();
	}

	public override void Reset()
	{
		base.Reset();
		// Clears the flag only; the icon changes at the next UpdateUi.
		_isExistUnread = false;
	}

	protected override void HandleEscapeKeyEvent()
	{
		base.HandleEscapeKeyEvent();
	}

	IEnumerator ProcessEscapKeyEvent()
	{
		yield return null;
	}

	public void UpdateUi()
	{
		NGUITools.SetActive(_UnreadIconUi, _isExistUnread);
	}

	// イベント sp
	void UpdateEventSps()
	{
		UpdateMissionEventSp ();
		bool weekendpvpflg = ClCvCommonInterface.Instance._clCtrl.IsExistEvent (EventType.WeekendPvp);
		_pvpEventSp.SetActive (weekendpvpflg);
	}

	void UpdateMissionEventSp()
	{
		var flg=ClientCommonFunc.IsMissionEvent();
		_missionEventSp.SetActive (flg);
	}

	public void HandleDailyMissionOpenTimesInitEvent( System.EventArgs eventArgs )
	{
		UpdateMissionEventSp ();
	}

	void HandleMoveUiEvent( System.Object eventSender, System.EventArgs eventArgs )
	{
		CvEventMgr.MoveUiEventArgs args = eventArgs as CvEventMgr.MoveUiEventArgs;

		// Screens listed here hide the bar, and every other target activates it, which also
		// refreshes the icon and markers.
		switch( args._uiId )
		{
		case UiId.CharSelectUi:
		case UiId.LogInSceneUi:
		case UiId.TitleSceneUi:
		case UiId.MissionUi:
		case UiId.BattleSceneUi:
		case UiId.BattleMissionSceneUi:
		case UiId.SupporterSceneUi:
			Deactivate();
			break;
		default:
			Activate();
			break;
		}
	}

	#region OnClick
	void HandleClickBottomMenuUiMissionBtEvent()
	{
		ClientViewConst._soundMgrCtrl.OneShotPlay( "menu_open" );
		MissionSelectSceneUiData data = new MissionSelectSceneUiData(UiId.AreaSelectUi);
		CvEventMgr.SendMoveUiEvent( this, new CvEventMgr.MoveUiEventArgs(UiId.MissionSelectSceneUi, data) );
	}

	void HandleClickBottomMenuUiStrikeBtEvent()
	{
		ClientViewConst._soundMgrCtrl.OneShotPlay( "menu_open" );
		CvEventMgr.SendMoveUiEvent( this, new CvEventMgr.MoveUiEventArgs(UiId.PvpSceneUi) );
	}

	void HandleClickBottomMenuUiHomeBtEvent()
	{
		ClientViewConst._soundMgrCtrl.OneShotPlay( "menu_open" );
		CvEventMgr.SendMoveUiEvent( this, new CvEventMgr.MoveUiEventArgs(UiId.HomeUi) );
	}

	void HandleClickBottomMenuUiGachaBtEvent()
	{
		ClientViewConst._soundMgrCtrl.OneShotPlay( "menu_open" );
		CvEventMgr.SendMoveUiEvent( this, new CvEventMgr.MoveUiEventArgs(UiId.GachaSceneUi) );
	}

	void HandleClickBottomMenuUiMenuBtEvent()
	{
		ClientViewConst._soundMgrCtrl.OneShotPlay( "menu_open" );
		CvEventMgr.SendActivateQueuedPopUpUiEvent( new CvEventMgr.ActivateQueuedPopUpUiEventArgs(new MenuPopUpUiData()) );
	}

	void HandleClickBottomMenuUiKaizinLabBtEvent()
	{
		ClientViewConst._soundMgrCtrl.OneShotPlay( "menu_open" );
		CvEventMgr.SendMoveUiEvent( this, new CvEventMgr.MoveUiEventArgs(UiId.KaizinCardEnhanceSceneUi) );
	}
	#endregion

	void HandleSetActiveBottomMenuUiEvent( System.EventArgs eventArgs )
	{
		CvEventMgr.SetActiveBottomMenuUiEventArgs args = eventArgs as CvEventMgr.SetActiveBottomMenuUiEventArgs;

		if( args._isActive )
		{
			Activate();
		}
		else
		{
			Deactivate();
		}
	}

	void HandleUpdateUnreadExistEvent( System.EventArgs eventArgs )
	{
		CvEventMgr.UpdateUnreadExistEventArgs args = eventArgs as CvEventMgr.UpdateUnreadExistEventArgs;

		// The flag is stored first because UpdateUi reads it.
		_isExistUnread = args._isExistUnread;
		UpdateUi();
	}

	protected override void InitForTest()
	{
		base.InitForTest ();

		// Test setup runs Init and then Activate.
		Init();

		Activate();
	}
}
