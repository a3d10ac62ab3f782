/*
 * Controls the home scene. On entry it brings up the leader, agit and aide panels, then runs a
 * chain of callbacks that ends in the daily stamp and login greeting popups. Activate starts the
 * chain with a web notice check. Arriving from title, login or character select, it then refreshes
 * badges directly; from any other screen it requests agit status and refreshes them from the
 * response. An input code or special pack update event also reruns that response path.
 * _leaderDataCv is cached in Init for later updates.
 */
using UnityEngine;
using System.Collections.Generic;

public class HomeUiCtrl : SceneUiCtrl
{
	public Animation  						 _leaderAnimation;
	public GameObject						_leaderUi;
	public GameObject						_agitUi;
	public HomeNotificationUiCtrl			_homeNotificationUiCtrl;
	public GameObject 						_shoptBtEventSp;
	public GameObject 						_DailyQuestBtEventSp;
	public CollectionEventUiCtrl			_CollectionEventUiCtrl;
	public KaizinTypeBuffUiCtrl 			_KaizinTypeBuffUiCtrl;
	public PrefabSlot	 					_AideNoticeUiPs;
	
	public PrefabLoader						_SpecialPackHomeIconBtUiPl;
	
	private AideNoticeUiCtrl				_AideNoticeUiCtrl;
	private List<Entity.ECPackageProduct>	_eCPackageProductList;
	private List<GameObject> 				_specialPackHomeIconBtUiList = new List<GameObject>();

	private LeaderDataCv					_leaderDataCv;

	
	// Awake() は、Init() よりも先に呼ばれる
	private void Awake()
	{
		AwakeUi(UiId.HomeUi);
	}

	public override void Init(IUiInitData initData = null)
	{
		base.Init(initData);
		
		_leaderDataCv = ClCvCommonInterface.Instance._clCtrl.GetLeaderDataCv();
		
		_homeNotificationUiCtrl.Init(new HomeNotificationUiInitData(_leaderDataCv, this));
		
		// Init on the aide panel starts its one-second message timer.
		_AideNoticeUiCtrl = _AideNoticeUiPs._go.GetComponent<AideNoticeUiCtrl>();
		_AideNoticeUiCtrl.Init(null);
	}
	
	public override void Uninit()
	{
		// The notification controller is released before the base class, which reverses the order
		// used in Init.
		_homeNotificationUiCtrl.Uninit();
		base.Uninit();
	}	

	// イベントハンドラーの初期化
	protected override void InitEventHandler()
	{
		base.InitEventHandler();
		CvEventMgr.HandlePushEvent += new System.EventHandler(HandlePushEvent);
		ClCvEventMgr.HandleInputCodeEvent += HandleInputCodeEvent;
		CvEventMgr.HandleUpdateSpecialPackHomeIconBtEvent += HandleUpdateSpecialPackHomeIconBtEvent;
	}
	
	// イベントハンドラーの解放
	protected override void UninitEventHandler()
	{
		// Removing a fresh EventHandler wrapper still unsubscribes, because delegates compare
		// equal by target and method.
		CvEventMgr.HandlePushEvent -= new System.EventHandler(HandlePushEvent);
		ClCvEventMgr.HandleInputCodeEvent -= HandleInputCodeEvent;
		CvEventMgr.HandleUpdateSpecialPackHomeIconBtEvent -= HandleUpdateSpecialPackHomeIconBtEvent;
		base.UninitEventHandler();
	}

	// 進む画面遷移 : ゲーム開始後の最初の画面
	public override void Activate()
	{
		// Starts the web notice, daily reward and greeting chain before the base activation; each
		// later step runs from a request callback.
		HandleLaunchWebEvent(null);
		
		base.Activate();
		
		_leaderUi.GetComponent<LeaderUiCtrl>().Activate();
		_agitUi.GetComponent<AgitUiCtrl>().Activate();
		
		CvEventMgr.SendReqAndroidShopInitEvent(null, null);
	}
	
	public override void ActivateAndUpdateAfterMove(IUiData uiData)
	{
		base.ActivateAndUpdateAfterMove(uiData);
		
		GetSceneEventUiCtrl().NotifyHomeUiActivate_Post();
		_leaderUi.GetComponent<LeaderUiCtrl>().UpdateUi(_leaderDataCv);		
		_homeNotificationUiCtrl.UpdateUi();	
		if(_leaderAnimation != null)
		{
			_leaderAnimation.Play();
		}
		
		// Each visit re-evaluates this: the collection event panel shows only while the Raid10
		// event exists and is hidden otherwise.
		if (ClCvCommonInterface.Instance._clCtrl.IsExistEvent(EventId.Raid10))
		{
			_CollectionEventUiCtrl.ActivateAndUpdateUi();
		}
		else 
		{			
			_CollectionEventUiCtrl.Deactivate();
		}
		
		if (ClCvCommonInterface.Instance._clCtrl.IsPeriodKaizinTypeBuff())
		{
			_KaizinTypeBuffUiCtrl.ActivateAndUpdateUi();
		}
		else
		{
			_KaizinTypeBuffUiCtrl.Deactivate();	
		}
		
		// The MyCard result popup needs both the MyCard market and a cached result on the root UI.
		if(ClientConstDataMgr.Instance._marketType == MarketType.MyCard && ClCvCommonInterface._rootUiCtrl._CheckBuyCacheMyCardResult != null)
		{
			ActivateMyCardInfo();
		}
		
		// All flags false selects the aide's relogin line; a first-login greeting from
		// HandleResLoginPopUpCvEvent can replace it later.
		AideNoticeUiData noticeData = new AideNoticeUiData(false, false,false,false);
		ActivateAideNoticeMsg(noticeData);
	}
	
	public void UpdateUi()
	{
										  
	}

	// 戻る画面遷移
	public override void Deactivate()
	{
		_leaderUi.GetComponent<LeaderUiCtrl>().Deactivate();
		base.Deactivate();
	}
	
	public override void Reset()
	{
		base.Reset();
	}
	
	protected override void HandleEscapeKeyEvent()
	{
		base.HandleEscapeKeyEvent();
		// The exit confirmation is queued only when none is already showing and the root UI allows
		// escape navigation.
		if (GetRootUiCtrl()._isGameExitPopup == false && GetRootUiCtrl().CanMoveUiByEscapeKey())
		{
			GameExitUiData data = new GameExitUiData();	
			CvEventMgr.SendActivateQueuedPopUpUiEvent(new CvEventMgr.ActivateQueuedPopUpUiEventArgs(data, null));
		}
	}
	
	public void HandleClickStatusBt()
	{
		
	}
	
	private void HandleLaunchWebEvent(System.EventArgs eventArgs)
	{
		ClCvEventMgr.SendReqCanViewWebNoticeEvent((resArgs) =>
	    {
			// When _canView is true, the event web page opens first and the daily reward check
			// runs from the OpenWeb callback; otherwise the check runs at once.
			ClCvEventMgr.ResCanViewWebNoticeEventArgs resCanViewWebNoticeArgs = resArgs as ClCvEventMgr.ResCanViewWebNoticeEventArgs;
			if (resCanViewWebNoticeArgs._canView)
			{
				string url = ClCvCommonInterface.Instance._clCtrl.GetEventWebUrl();
				GameWebLauncher.Instance.OpenWeb(url, () =>
				{
					CheckDailyRewardEvent();
				});
			}
			else
			{
				CheckDailyRewardEvent();
			}
		});
	}
	
	private void CheckDailyRewardEvent()
	{
		// Nothing happens unless the parent is the root UI, which records the previous screen in
		// _oldChildUiId.
		RootUiCtrl rootUiCtrl = _parentUiCtrl as RootUiCtrl;
		if(rootUiCtrl != null)
		{
			// Coming from title, login or character select, the badges and album count are updated
			// here without a request. From any other screen, agit status is requested and the same
			// badges are updated in HandleResAgitStatusEvent.
			if(rootUiCtrl._oldChildUiId == UiId.TitleSceneUi || rootUiCtrl._oldChildUiId == UiId.LogInSceneUi || rootUiCtrl._oldChildUiId == UiId.CharSelectUi)
			{
				GetRootUiCtrl()._unreadCountMgr.CheckCardAlbumAndUpdateUi();
				
				if(ClCvCommonInterface.Instance._clCtrl.IsItemShopEvent() || ClCvCommonInterface.Instance._clCtrl.IsEcShopEvent())
				{
					_shoptBtEventSp.SetActive(true);
				}
				else
				{
					_shoptBtEventSp.SetActive(false);
				}
				
				if(ClientConstDataMgr.Instance._isEventQuestContentsActive)
				{
					_DailyQuestBtEventSp.SetActive(true);
				}
				else
				{
					_DailyQuestBtEventSp.SetActive(false);
				}
				HandleDailyRewardEvent();
				UpdateSpecialPackHomeIconBtPl();
				GetRootUiCtrl()._unreadCountMgr.UpdateIconCountCreatePlayer();
			}
			else
			{
				UpdateAgitStatusAndHandleDailyRewardEvent();
			}
		}
	}
	
	private void UpdateAgitStatusAndHandleDailyRewardEvent()
	{
		ClCvEventMgr.SendReqAgitStatusEvent(null, HandleResAgitStatusEvent);
	}
	
	/// <summary>
	/// An entered code and a special pack update both re-request agit status, so the response
	/// handler also reruns the daily reward check and rebuilds the pack icons.
	/// </summary>
	private void HandleInputCodeEvent(System.EventArgs eventArgs)
	{
		ClCvEventMgr.SendReqAgitStatusEvent(null, HandleResAgitStatusEvent);
	}

	private void HandleUpdateSpecialPackHomeIconBtEvent(System.EventArgs eventArgs)
	{
		ClCvEventMgr.SendReqAgitStatusEvent(null, HandleResAgitStatusEvent);
	}
	
	/// <summary>
	/// Shows the shop badge when either shop event is on and the quest badge when event quest
	/// contents are active. It then hands the response to the unread count manager before the daily
	/// reward check.
	/// </summary>
	private void HandleResAgitStatusEvent(System.EventArgs eventArgs)
	{
		if(ClCvCommonInterface.Instance._clCtrl.IsItemShopEvent() || ClCvCommonInterface.Instance._clCtrl.IsEcShopEvent())
		{
			_shoptBtEventSp.SetActive(true);
		}
		else
		{
			_shoptBtEventSp.SetActive(false);
		}
		
		if(ClientConstDataMgr.Instance._isEventQuestContentsActive)
		{
			_DailyQuestBtEventSp.SetActive(true);
		}
		else
		{
			_DailyQuestBtEventSp.SetActive(false);
		}
		
		GetRootUiCtrl()._unreadCountMgr.HandleResAgitStatusEvent(eventArgs);
		HandleDailyRewardEvent();
		UpdateSpecialPackHomeIconBtPl();
	}
	
	private void HandleDailyRewardEvent()
	{
		ClientLogicCtrl clientLogicCtrl = ClCvCommonInterface.Instance._clCtrl;
		
		Entity.AttendCalendar calendar = clientLogicCtrl.GetAttendCalendar();
		// A value of -1 from GetPlayerAttendType is treated as failure; with no calendar or that
		// value, the stamp popup is skipped and the greeting step runs directly.
		int failed = -1;
		int playerAttendType = clientLogicCtrl.GetPlayerAttendType();
		if(calendar != null && playerAttendType != failed)
		{
			bool isRootUiTitle = true;
			// OpenAideNoticePopup is passed as the popup's callback, so the greeting step follows
			// the stamp popup.
			AchievementUiData uiData = new AchievementUiData(UiId.PopUpUi_AchievementUi, isRootUiTitle, new DailyStampUiData(calendar, playerAttendType), OpenAideNoticePopup);
			CvEventMgr.SendActivateQueuedPopUpUiEvent(new CvEventMgr.ActivateQueuedPopUpUiEventArgs(uiData,null));
		}
		else
		{
			OpenAideNoticePopup();
		}
	}

	private void OpenAideNoticePopup()
	{		
		// The scene event controller is told the home UI is active before the checks. No login
		// popup is requested while a scene event is running or once the first login has been
		// handled.
		GetSceneEventUiCtrl().HandleActivateUiEvent(UiId.HomeUi);
		
		if(ClCvCommonInterface._sceneEvtUiCtrl.IsDoingSceneEvent(false) == true)
		{
			return;
		}
		
		bool isFirstLogIn = GetRootUiCtrl()._isFirstLogin;
		
		if(!isFirstLogIn)
		{
			return;
		}
		
		ClCvEventMgr.SendReqLoginPopUpCvEvent(HandleResLoginPopUpCvEvent, null);
	}
	
	private void HandleResLoginPopUpCvEvent(System.EventArgs eventArgs)
	{
		ClCvEventMgr.ResLoginPopUpCvEventArgs popUpArg = eventArgs as ClCvEventMgr.ResLoginPopUpCvEventArgs;
		// A true _dayConnect selects the aide's daily login line; false falls back to the relogin
		// line.
		AideNoticeUiData noticeData = new AideNoticeUiData(false, popUpArg._dayConnect, false,false);
		ActivateAideNoticeMsg(noticeData);
		// Clearing the flag makes later passes through OpenAideNoticePopup skip the login popup
		// request.
		GetRootUiCtrl()._isFirstLogin = false;
	}
	
	public void HandlePushEvent(object eventSender, System.EventArgs eventArgs)
	{
		int raidCount = ClCvCommonInterface.Instance._clCtrl.GetRaidCount();
		
		// The raid icon is only raised here; a zero count leaves the icon as it was.
		if (0 < raidCount)
		{
			_homeNotificationUiCtrl.ActivateNotificationIcon(HomeNotificationType.Raid, raidCount);
		}
	}
	
	public void HandleClickShopBt()
	{				
		ShopSceneUiData shopSceneUiData = new ShopSceneUiData(UiId.Shop_ItemUi, new ShopItemUiData(ShopItemCategoryView.RecommandView));
		CvEventMgr.SendMoveUiEvent(this, new CvEventMgr.MoveUiEventArgs(UiId.ShopSceneUi, shopSceneUiData, null));
	}
	
	private void UpdateSpecialPackHomeIconBtPl(System.EventArgs eventArgs = null)
	{
		_eCPackageProductList = ClCvCommonInterface.Instance._clCtrl._clientLogic._eCPackageProduct;
		
		// Button i gets product i's icon and index i, and HandleClickSpecialPackBt uses that index
		// on this same cached list.
		if(_eCPackageProductList != null)
		{
			_SpecialPackHomeIconBtUiPl.gameObject.SetActive(true);
			_SpecialPackHomeIconBtUiPl.GetGoList(_eCPackageProductList.Count, _specialPackHomeIconBtUiList, null);
			for(int i = 0; i < _specialPackHomeIconBtUiList.Count; i++)
			{
				SpecialPackHomeIconBtInitData initData = new SpecialPackHomeIconBtInitData(this, i, _eCPackageProductList[i].icon);
				SpecialPackHomeIconBtUiCtrl 	細かすぎて伝わらないモノマネ = _specialPackHomeIconBtUiList[i].GetComponent<SpecialPackHomeIconBtUiCtrl>();
				細かすぎて伝わらないモノマネ.Init(initData);
				細かすぎて伝わらないモノマネ.UpdateUi();
			}
		}
		else 
		{
			// With no product list the whole icon row is hidden; a later non-null list shows it
			// again above.
			_SpecialPackHomeIconBtUiPl.gameObject.SetActive(false);
		}
	}
	
	public void HandleClickSpecialPackBt(int index)
	{
		// Reads the product list as it was at the last icon rebuild.
		CvEventMgr.SendActivateQueuedPopUpUiEvent(new CvEventMgr.ActivateQueuedPopUpUiEventArgs(new SpecialPackInfoPopUpUiData(_eCPackageProductList[index]), null));
	}
	
	private void ActivateMyCardInfo()
	{
		Entity.CheckBuyCacheMyCardResult checkResult = ClCvCommonInterface._rootUiCtrl._CheckBuyCacheMyCardResult;
		
		// A NOT_BUY result shows no popup. A clean result with at least one purchase shows the
		// success text with the count, and OTHER_ERROR shows the failure text.
		if(checkResult.error == (int)CheckBuyCacheMyCardError.NOT_BUY)
		{
			return;
		}
		
		string text = string.Empty;
		
		if(checkResult.error == (int)CheckBuyCacheMyCardError.NONE_ERROR && checkResult.buyCnt > 0)
		{
			text = CapDbMgr.GetCap(MyCardItemBuyCompleteCapId.mycard_buy_success, checkResult.buyCnt);
		}
		else if(checkResult.error == (int)CheckBuyCacheMyCardError.OTHER_ERROR)
		{
			text = CapDbMgr.GetCap(MyCardItemBuyCompleteCapId.mycard_buy_fail);
		}
		
		ClientViewFunc.ActivateQueuedSimpleMsgPopUpUi(text);
	}
	
	public void ActivateAideNoticeMsg(AideNoticeUiData noticeData)
	{
		// Does nothing until Init has found the aide panel.
		if(_AideNoticeUiCtrl != null)
		{	
			_AideNoticeUiCtrl.UpdateUi(noticeData);
		}
	}
	
	protected override void InitForTest()
	{
		// Runs the normal setup and the post-move update in one step, so the scene can be
		// exercised without a preceding move.
		base.InitForTest();
		Init();
		ActivateAndUpdateAfterMove(null);
	}
}
