/*
 * Acts as the always-present top of the UI tree. At startup it plays a one-time intro movie and
 * shows the popup and bundle-download UIs. It then requests version info and waits until
 * SetBundleSimpleInfo supplies a bundle URL before starting the download. Only after bundles load
 * does it build the scene-event, push-message and top/bottom menu UIs, which Init then initializes
 * by id. Scene changes run through SceneUiCtrl.MoveUi, with _isLoadingSceneUi blocking new moves
 * from OnStartMoveUi until EndMoveUi. Global events are routed into moves or Android calls.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class RootUiCtrl : SceneUiCtrl
{
    // SubComponent
    public Transform rootAnchorTransform;
    /// <summary>
    /// Holds the download UI. Per the note in InstantiateInitialUi, its children must not be
    /// populated during initialization.
    /// </summary>
    public GameObject _bundleDownloadUiSlot = null;
    public GameObject _pushMsgUiSlot = null;
    /// <summary>
    /// Parent of the popup UI. Both IsActivePopUpUi overloads search it for a PopUpUiManager.
    /// </summary>
    public GameObject _popUpUiSlot = null;
    public GameObject _sceneEventUiSlot = null;
    public GameObject _topBottomMenuUiSlot = null;
    /// <summary>
    /// Default parent used by SetParent when no parent is given, and the place IsLoadedUiSlot looks
    /// for a loaded scene UI.
    /// </summary>
    public GameObject _uiSlot = null;
    public Camera _mainCamera = null;
    public UITexture _appBgTx;
    public UITexture _loadingBackTx;

    /// <summary>
    /// Scene-change cover. It is hidden in Awake, enabled by SceneUiCtrl.OnStartMoveUi and disabled
    /// again by OnEndMoveUi.
    /// </summary>
    public UISprite _sceneChangeScreenSp;

    [HideInInspector]
    public TopMenuUiCtrl _topMenuUiCtrl = null;

    [HideInInspector]
    public BottomMenuUiCtrl _bottomMenuUiCtrl = null;

    public Entity.CheckBuyCacheMyCardResult _CheckBuyCacheMyCardResult;

    /// <summary>
    /// Set by SceneUiCtrl.OnStartMoveUi: false when the root starts a move, true when a child scene
    /// starts one. While it is true, the root's own finished move skips OnEndMoveUi, so the cover
    /// stays up for the sub-scene move.
    /// </summary>
    public bool _isLoadingSubUi;

    [HideInInspector]
    public UnreadCountMgr _unreadCountMgr;

    [HideInInspector]
    public InviteScene_Native_Plugin _inviteScenePlugin;

    // Aspect Ratio
    public static float DEFAULT_ASPECT_RATIO = (16.0f / 9.0f);
    public static float DEFAULT_UI_SCREEN_WIDTH = 640;
    public static float DEFAULT_UI_SCREEN_HEIGHT = 960;

    /// <serverInfo start>

    // 번들 버전 정보를 클라이언트에서 받아놨음.
    private int _bundleVersion = -1;
    /// <summary>
    /// Stays empty until SetBundleSimpleInfo runs. InstantiateInitialUi polls it and cannot pass
    /// that point while it is empty.
    /// </summary>
    private string _bundleUrl = "";

    /// <summary>
    /// Called with the version check result. Passing an empty URL leaves InstantiateInitialUi
    /// waiting.
    /// </summary>
    public void SetBundleSimpleInfo(int bundleVersion, string bundleUrl)
    {
        _bundleVersion = bundleVersion;
        _bundleUrl = bundleUrl;
    }

    /// <serverInfo end> 

    void Awake()
    {
        // Registers this controller under the root UI id before anything else touches it.
        AwakeUi(UiId.RootUi);

        // 자신을 상위 brane으로 설정.
        // 'Rumble_CV_RootComponent_Scripts'에서 등록해준 것이 있기 때문에 우선순위 높게 OK.
        // Awake에서 실행해준다.
        ClCvCommonInterface._rootUiCtrl = this;

        // Kept hidden until a scene move starts.
        _sceneChangeScreenSp.enabled = false;
    }

    /// <summary>
    /// Startup sequence, run from Start after the intro movie. The dictionary lookups work because
    /// InstantiateUi adds each created controller to _uiCtrlDic under its id.
    /// </summary>
    private IEnumerator InstantiateInitialUi()
    {
        // Waits a short delay before creating anything.
        yield return new WaitForSeconds(0.1f);
        
        // _bundleDownloadUiSlot에 있는 Child를 초기화 과정에서 넣어 주면 안됨. ( _bundleDownloadUiSlot은 다운로드에 대한 UI가 있음으로...)
        InstantiateUi(UiId.PopUpUi, _popUpUiSlot, false);
        InstantiateUi(UiId.BundleDownloadUi, _bundleDownloadUiSlot, false);
        _uiCtrlDic[UiId.PopUpUi].Init();
        // The download UI gets this controller in its init data, so it can reach the root while
        // bundles download.
        _uiCtrlDic[UiId.BundleDownloadUi].Init(new BundleDownloadUiInitData(this));

        _uiCtrlDic[UiId.BundleDownloadUi].Activate();

        // 버전 정보를 불러옴.
        ClCvEventMgr.SendCheckVersionEvent();

        // Polls once per frame until the version response reaches SetBundleSimpleInfo.
        while (string.IsNullOrEmpty(_bundleUrl))
        {
            yield return null;
        }

        // Starts caching bundles with the received version and URL.
        BundleCachingLoader.Instance.DownloadStart(_bundleVersion, _bundleUrl);

        // 로딩과 다운로드 스플래시를 기다립니다.
        while ((RbResources.Instance.useBundle && !RbResources.Instance.bundleLoaded) || _isWaitForSplashLoading)
        {
            yield return null;
        }

        // Caps the frame rate at 30 for the rest of the session.
        Application.targetFrameRate = 30;

        InstantiateUi(UiId.SceneEventUi, _sceneEventUiSlot, false);
        InstantiateUi(UiId.PushMsgUi, _pushMsgUiSlot, false);

        // Top and bottom menus share one slot.
        InstantiateUi(UiId.TopMenuUi, _topBottomMenuUiSlot, false);
        InstantiateUi(UiId.BottomMenuUi, _topBottomMenuUiSlot, false);

        // Marks the point after which Init can find the SceneEventUi, PushMsgUi and menu entries.
        _initialUiInstantiated = true;
        // The push message UI starts hidden; HandlePushEvent shows it when a message arrives.
        _uiCtrlDic[UiId.PushMsgUi].Deactivate();
    }

    /// <summary>
    /// Screen height divided by width, scaled against 16:9. Examples: a 1080x1920 screen gives
    /// 1.778/1.778 = 1; a 1080x2340 screen gives 1.778/2.167 ≈ 0.82; a 1536x2048 tablet gives
    /// 1.778/1.333 ≈ 1.33.
    /// </summary>
    public static float CalcScreenAspectRatioModifier()
    {
        float aspectRatio = ((float)Screen.height / (float)Screen.width);
        float aspectRatioModifier = DEFAULT_ASPECT_RATIO / aspectRatio;

        return aspectRatioModifier;
    }

    public bool _isGameExitPopup
    {
        get;
        set;
    }

    public bool _isFirstLogin = true;

   [HideInInspector]
    public bool _isWaitForSplashLoading = true;

    /// <summary>
    /// Waits the given time, clears the splash flag, plays the intro movie on the first run only,
    /// then runs the startup sequence.
    /// </summary>
    private IEnumerator LogoSplashImage(float time)
    {
        yield return new WaitForSeconds(time);
        _isWaitForSplashLoading = false;

       if (!SaveMgr.IsSavedAppFirstStart())
        {
            Handheld.PlayFullScreenMovie("IntroMovie.mp4", Color.black, FullScreenMovieControlMode.CancelOnInput);
            SaveMgr.SaveAppFirstStartValue(1); // 1회 재생했다는 flag를 기록
        }
        
        yield return StartCoroutine(InstantiateInitialUi());
    }

    /// <summary>
    /// Unity runs this Start as a coroutine. It ends when InstantiateInitialUi finishes.
    /// </summary>
    private IEnumerator Start()
    {
        // In debug builds with the logo turned off, the logo play time is forced to zero.
        if (RbDebug._setting._isDebug && !RbDebug._setting._ShowLogo)
        {
            ClientViewConst._setting._LogoPlayTime = 0f;
        }
        ClientConstDataMgr.Instance._curNationType = SaveMgr.LoadNationType();
       // Clearing the splash flag here means the splash wait in InstantiateInitialUi only holds
       // for the bundle load.
       _isWaitForSplashLoading = false;
       // The intro movie plays only while the first-start flag is unsaved, and input cancels it.
       if (!SaveMgr.IsSavedAppFirstStart())
        {
            Handheld.PlayFullScreenMovie("IntroMovie.mp4", Color.black, FullScreenMovieControlMode.CancelOnInput);
            SaveMgr.SaveAppFirstStartValue(1); // 1회 재생했다는 flag를 기록
        }

        yield return StartCoroutine(InstantiateInitialUi());
    }

    [HideInInspector]
    public bool _initialUiInstantiated = false;

    /// <summary>
    /// The base class runs any activation callback queued by SceneUiCtrl.ProcessMoveUi.
    /// </summary>
    protected override void UpdateUiPerTick()
    {
        base.UpdateUiPerTick();
    }

    public void ApplyTopmostAnchorScale(Transform topmostAnchorTransform)
    {
    }

    /// <summary>
    /// Expects InstantiateInitialUi to have already added the scene-event, push-message and menu
    /// controllers to _uiCtrlDic. Otherwise these lookups throw.
    /// </summary>
    public override void Init(IUiInitData initData = null)
    {
        base.Init(initData);

        // NGUI Init
        _uiCtrlDic[UiId.SceneEventUi].Init();
        _uiCtrlDic[UiId.PushMsgUi].Init();

        _uiCtrlDic[UiId.TopMenuUi].Init();
        _uiCtrlDic[UiId.BottomMenuUi].Init();

        // Creates the unread-count and invite plugin components as children of this object, so
        // they live as long as the root does.
        GameObject unreadCountMgrGo = new GameObject("UnreadCountMgr");
        unreadCountMgrGo.transform.parent = transform;
        _unreadCountMgr = unreadCountMgrGo.AddComponent<UnreadCountMgr>();
        _unreadCountMgr.Init();

        GameObject inviteScenePluginGo = new GameObject("InviteScene_Native_Plugin");
        inviteScenePluginGo.transform.parent = transform;
        _inviteScenePlugin = inviteScenePluginGo.AddComponent<InviteScene_Native_Plugin>();
    }

    private static Dictionary<string, object>[] _unused;

    private static EventHandlerWithArgs ss;

    /// <summary>
    /// Handlers assigned with = replace any earlier handler on that slot. The two added with += are
    /// removed again in UninitEventHandler.
    /// </summary>
    protected override void InitEventHandler()
    {
        ClCvEventMgr.HandleMissionClearEvent = HandleMissionClearEvent;
        ClCvEventMgr.HandleUpdateAgitStatusEvent = HandleUpdateAgitStatusEvent;

        CvEventMgr.HandleMoveUiEvent += HandleMoveUiEvent;
        CvEventMgr.HandleReqPlayerNameEvent = HandleReqPlayerNameEvent;

        CvEventMgr.HandlePushEvent += HandlePushEvent;

        CvEventMgr.HandleChangeLangTypeEvent = HandleChangeLangTypeEvent;

        CvEventMgr.HandleWebToRootUiEvent = HandleWebToRootUiEvent;

        CvEventMgr.HandleAutoControlAccelTimeEvent = HandleAutoControlAccelTimeEvent;
        CvEventMgr.HandleSleepModeOffEvent = HandleSleepModeOffEvent;
        CvEventMgr.HandleOpenCommunityAppEvent = HandleOpenCommunityAppEvent;
    }

    protected override void UninitEventHandler()
    {
        // Only the move and push subscriptions are removed here. The assigned handler slots keep
        // pointing at this controller.
        base.UninitEventHandler();
        
        CvEventMgr.HandleMoveUiEvent -= HandleMoveUiEvent;
        
        CvEventMgr.HandlePushEvent -= HandlePushEvent;
    }
    SceneEventUiNewCtrl _sceneEvtUiCtrl;
    private void HandleMissionClearEvent(System.EventArgs eventArgs)
    {
        MoveUi(UiId.MissionSelectUi);
    }

    private void HandleUpdateAgitStatusEvent(System.EventArgs eventArgs)
    {
        // Forwards the event args unchanged to the unread-count manager.
        GetRootUiCtrl()._unreadCountMgr.HandleResAgitStatusEvent(eventArgs);
    }

    /// <summary>
    /// Performs the requested move, then refreshes unread counts for the target id. The unread
    /// check runs even if MoveUi drops the request because a load is in progress.
    /// </summary>
    private void HandleMoveUiEvent(System.Object eventSender, System.EventArgs eventArgs)
    {
        CvEventMgr.MoveUiEventArgs typedEventArgs = eventArgs as CvEventMgr.MoveUiEventArgs;
        MoveUi(typedEventArgs._uiId, typedEventArgs._uiData);

        _unreadCountMgr.CheckUnreadCount(typedEventArgs._uiId);
    }

    private void HandleReqPlayerNameEvent(System.EventArgs eventArgs)
    {
        // With no cached name, asks through ClCvEventMgr and relays the answer as a CvEventMgr
        // response from the callback. With a cached name, replies at once.
        if (string.IsNullOrEmpty(_playerName))
        {
            ClCvEventMgr.SendReqPlayerNameEvent(null, (System.EventArgs args) =>
            {
                ClCvEventMgr.ResPlayerNameEventArgs typedArgs = args as ClCvEventMgr.ResPlayerNameEventArgs;
                CvEventMgr.SendResPlayerNameEvent(new CvEventMgr.ResPlayerNameEventArgs(typedArgs._playerName));
            });
        }
        else
        {
            CvEventMgr.SendResPlayerNameEvent(new CvEventMgr.ResPlayerNameEventArgs(_playerName));
        }
    }

    private string _playerName;

    public bool _hasShownRalratiaBannerHomeUi = false;

    private void HandlePushEvent(System.Object eventSender, System.EventArgs eventArgs)
    {
        // The push UI entry is created during startup and then deactivated. This call shows it
        // with the message.
        PushMsgUiCtrl pushMsgUiCtrl = _uiCtrlDic[UiId.PushMsgUi] as PushMsgUiCtrl;
        CvEventMgr.PushEventArgs typedEventArgs = eventArgs as CvEventMgr.PushEventArgs;
        pushMsgUiCtrl.ActivateAndUpdateUi(typedEventArgs._pushMsg);
    }

    /// <summary>
    /// Rebuilds the visible UI after a language change by moving to the home UI and cycling the
    /// menus.
    /// </summary>
    private void HandleChangeLangTypeEvent(System.EventArgs eventArgs) 
    {        
        // 90000 TITLE, LOGIN AND 90005 LOGIN씬의 경우는 지원하지 않는다.
        // 로그인 씬 글자가 잠깐 바뀐다.
        if (_curSceneUiId == UiId.LogInSceneUi || _curSceneUiId == UiId.TitleSceneUi)
        {
            return; 
        }

        // Sends a move event, which passes through HandleMoveUiEvent and the _isLoadingSceneUi
        // guard.
        CvEventMgr.SendMoveUiEvent(this, new CvEventMgr.MoveUiEventArgs(UiId.HomeUi));

        _topMenuUiCtrl.Activate();
        // Deactivating before activating makes the bottom menu go through its activation again.
        _bottomMenuUiCtrl.Deactivate();
        _bottomMenuUiCtrl.Activate();
    }
    


    /// <summary>
    /// Turns a link target id into a move. If the mission reward popup is open, the id goes to that
    /// popup instead.
    /// </summary>
    private void HandleWebToRootUiEvent(System.EventArgs eventArgs)
    {
        CvEventMgr.WebToRootUiEventArgs typedEventArgs = eventArgs as CvEventMgr.WebToRootUiEventArgs;

        if (IsActivePopUpUi(UiId.PopUpUi_MissionAcquiredItemCal))
        {
            CvEventMgr.SendWebToMissionAcquiredItemCalUiEvent(new CvEventMgr.WebToMissionAcquiredItemCalUiEventArgs(typedEventArgs._targetMoveUiId));
        }
        else
        {
            switch (typedEventArgs._targetMoveUiId)
            {
                // Enhance sub-screens all open the enhance scene, each with a different second
                // argument to its scene data.
                case UiId.KaizinCardEnhanceSceneUi_KaizinSkillEnhanceUi:
                    
                    CvEventMgr.SendMoveUiEvent(this,
                                               new CvEventMgr.MoveUiEventArgs(UiId.KaizinCardEnhanceSceneUi,
                                               new KaizinCardEnhanceSceneUiData(null, 3)));
                    break;
                case UiId.KaizinCardEnhanceSceneUi_KaizinCardExtendLvUi:
                    CvEventMgr.SendMoveUiEvent(this,
                                               new CvEventMgr.MoveUiEventArgs(UiId.KaizinCardEnhanceSceneUi,
                                               new KaizinCardEnhanceSceneUiData(null, 2)));

                 
                    break;
                case UiId.KaizinCardEnhanceSceneUi_KaizinCardEvolveUi:
                  
                    CvEventMgr.SendMoveUiEvent(this,new CvEventMgr.MoveUiEventArgs(UiId.KaizinCardEnhanceSceneUi,
                                               new KaizinCardEnhanceSceneUiData(null, 1)));
                 
                    break;
                // Shop sub-screens open the shop scene with the sub-screen id and the recommended
                // item view.
                case UiId.Shop_ItemUi:

                    ShopItemUiData shopItemUiData = new ShopItemUiData(ShopItemCategoryView.RecommandView);
                    ShopSceneUiData shopSceneUiData = new ShopSceneUiData(UiId.Shop_ItemUi, shopItemUiData);
                    CvEventMgr.SendMoveUiEvent(this, new CvEventMgr.MoveUiEventArgs(UiId.ShopSceneUi, shopSceneUiData));
                    break;
                case UiId.Shop_EmpireBankUi:
                    ShopItemUiData empireBankUiData = new ShopItemUiData(ShopItemCategoryView.RecommandView);
                    ShopSceneUiData empirebankSceneUiData = new ShopSceneUiData(UiId.Shop_EmpireBankUi,empireBankUiData);
                    CvEventMgr.SendMoveUiEvent(this, new CvEventMgr.MoveUiEventArgs(UiId.ShopSceneUi, empirebankSceneUiData));
                    break;
                // The gift list is fetched first; the move happens later, in
                // HandleResGetGiftEvent.
                case UiId.PresentSceneUi:
                    ClCvEventMgr.SendReqGetGiftsEvent(null, HandleResGetGiftEvent);

                    break;
                default:
                    // Any other id is moved to directly, with no UI data.
                    CvEventMgr.SendMoveUiEvent(null, new CvEventMgr.MoveUiEventArgs(typedEventArgs._targetMoveUiId));
                    break;
            }
        }
    }
    
    /// <summary>
    /// Response to the gift request from HandleWebToRootUiEvent. Opens the present scene with the
    /// received gift box list.
    /// </summary>
    private void HandleResGetGiftEvent(System.EventArgs eventArgs)
    {
        ClCvEventMgr.ResGetGiftsEventArgs typedEventArgs = eventArgs as ClCvEventMgr.ResGetGiftsEventArgs;
        
        PresentUiData data = new PresentUiData(typedEventArgs._giftBoxList);
        CvEventMgr.SendMoveUiEvent(this, new CvEventMgr.MoveUiEventArgs(UiId.PresentSceneUi, data));
    }


    private void HandleAutoControlAccelTimeEvent(System.EventArgs eventArgs)
    {
        // 클라이언트의 Time.timeScale을 세팅해 주도록 함.
        // TestAutomationPlugin에서 받음..
        // 자동 테스트 명령을 받으면 Time.timeScale을 세팅해 준 다음
        // 자동 명령을 수행해 주도록 함.
        CvEventMgr.AutoControlAccelTimeEventArgs typedEventArgs = eventArgs as CvEventMgr.AutoControlAccelTimeEventArgs;

        // Accelerated mode uses the configured automation time scale; otherwise normal speed (1)
        // is restored.
        if (typedEventArgs._isAccel)
        {
            Time.timeScale = ClientViewConst._setting._AutoControlTimeScale;
        }
        else
        {
            Time.timeScale = 1;
        }
    }
    private void HandleSleepModeOffEvent(System.EventArgs eventArgs)
    {
        CvEventMgr.SleepModeOffEventArgs typedEventArgs = eventArgs as CvEventMgr.SleepModeOffEventArgs;
        SleepModeOff(typedEventArgs._isSleepModeOff);
    }

    /// <summary>
    /// true calls UnityToAndroid.SleepModeOff and false calls SleepModeOn.
    /// </summary>
    public void SleepModeOff(bool isSleepModeOff)
    {
        if (isSleepModeOff == true)
        {
            UnityToAndroid.SleepModeOff();
        }
        else
        {
            UnityToAndroid.SleepModeOn();
        }
    }

    private void HandleOpenCommunityAppEvent(System.EventArgs eventArgs)
    {
        OpenCommunityApp();
    }

    /// <summary>
    /// Finds and caches the first SceneEventUiNewCtrl among the children. If none is found, the
    /// search runs again on the next call.
    /// </summary>
    public SceneEventUiNewCtrl GetSceneEventUiCtrlFromRoot()
    {
        if (_sceneEvtUiCtrl == null)
        {
            _sceneEvtUiCtrl = GetComponentInChildren<SceneEventUiNewCtrl>();
        }
        
        return _sceneEvtUiCtrl;
    }

    #region Move Ui
    public override void Activate()
    {
        // RootUi는 CloseUi를 하지 않게 한다는 점에서 
        // 자기 자신 이외의 다른 자손객체들을 Destroy하지 않고 Deactivate/Activate 방식으로 처리했음.


        base.Activate();
    }

    /// <summary>
    /// Expects a RootUiData. After the base activation, sends a move to the UI id it carries.
    /// </summary>
    public override void ActivateAndUpdateAfterMove(IUiData uiData)
    {
        base.ActivateAndUpdateAfterMove(uiData);

        RootUiData _uiData = uiData as RootUiData;
        CvEventMgr.SendMoveUiEvent(this, new CvEventMgr.MoveUiEventArgs(_uiData._initUiId));
    }

    /// <summary>
    /// Set in OnStartMoveUi and cleared in EndMoveUi. MoveUi ignores requests while it is true.
    /// </summary>
    public bool _isLoadingSceneUi = false;

    [HideInInspector]
    public UiId _curSceneUiId = UiId.InvalidId;

    /// <summary>
    /// Example: a second move event sent before EndMoveUi of the first one is dropped, not queued.
    /// </summary>
    public override void MoveUi(UiId uiId, IUiData uiData = null)
    {      
        // 로딩중 입력방지 구간
        if (_isLoadingSceneUi)
        {
            return;
        }

        base.MoveUi(uiId, uiData);
    }

    protected override void OnStartMoveUi(UiId uiId)
    {
        // Raised before the base sets up the cover and loading popup, so new moves are blocked at
        // once.
        _isLoadingSceneUi = true;

        base.OnStartMoveUi(uiId);
    }

    protected override void EndMoveUi()
    {
        // Called from the activation callback after the new child UI is activated, which reopens
        // MoveUi.
        _isLoadingSceneUi = false;
        base.EndMoveUi();
    }

    #endregion


    /// <summary>
    /// Attaches the child under parentGo, or under _uiSlot when parentGo is null. The anchor scale
    /// flag is not used here.
    /// </summary>
    public override GameObject SetParent(GameObject parentGo, GameObject childGo, bool applyTopmostAnchorScale)
    {
        GameObject returnObject = null;

        if (parentGo != null)
        {
            childGo.transform.parent = parentGo.transform;
        }
        else
        {
            childGo.transform.parent = _uiSlot.transform;
        }

        return returnObject;
    }

    /// <summary>
    /// True only when a SceneUiCtrl exists under _uiSlot and reports itself loaded.
    /// </summary>
    public bool IsLoadedUiSlot()
    {
        SceneUiCtrl hierarchySceneUiCtrl = _uiSlot.GetComponentInChildren<SceneUiCtrl>();

        if (hierarchySceneUiCtrl != null && hierarchySceneUiCtrl.IsLoaded())
        {
            return true;
        }

        return false;
    }

    /// <summary>
    /// Escape-key navigation is allowed exactly when no popup is showing.
    /// </summary>
    public bool CanMoveUiByEscapeKey()
    {
        bool isCanMoveUi = false;

        if (!IsActivePopUpUi())
        {
            isCanMoveUi = true;
        }

        return isCanMoveUi;
    }


    /// <summary>
    /// False if the popup slot has no PopUpUiManager yet, for example before InstantiateInitialUi
    /// creates it.
    /// </summary>
    public bool IsActivePopUpUi()
    {
        bool isActivePopUpUi = false;

        PopUpUiManager hierarchyPopUpUiManager = _popUpUiSlot.GetComponentInChildren<PopUpUiManager>();

        if (hierarchyPopUpUiManager != null && hierarchyPopUpUiManager.IsActivePopUp())
        {
            isActivePopUpUi = true;
        }

        return isActivePopUpUi;
    }

    /// <summary>
    /// Same lookup as above, but asks whether the popup with the given id is open.
    /// </summary>
    public bool IsActivePopUpUi(UiId uiId)
    {
        bool isActivePopUpUi = false;

        PopUpUiManager hierarchyPopUpUiManager = _popUpUiSlot.GetComponentInChildren<PopUpUiManager>();

        if (hierarchyPopUpUiManager != null && hierarchyPopUpUiManager.IsActivePopUp(uiId))
        {
            isActivePopUpUi = true;
        }

        return isActivePopUpUi;
    }

    /// <summary>
    /// Does nothing unless both the community web URL and its app URL scheme are set.
    /// </summary>
    private void OpenCommunityApp()
    {
        if (string.IsNullOrEmpty(ClientConstDataMgr.Instance._officalCommunityUrl) || string.IsNullOrEmpty(ClientConstDataMgr.Instance._officalCommunityUrlScheme))
        {
            return;
        }

        string officialCommunityUrl = ClientConstDataMgr.Instance._officalCommunityUrl;
        string officialCommunityUrlScheme = ClientConstDataMgr.Instance._officalCommunityUrlScheme;
        OpenOfficialCommunity_android(officialCommunityUrl, officialCommunityUrlScheme);
    }

    /// <summary>
    /// Uses JNI wrappers from the current Unity activity. The using blocks release each Java
    /// reference when done.
    /// </summary>
    private void OpenOfficialCommunity_android(string officialCommunityUrlStr, string officialCommunityUrlSchemeStr)
    {
        Debug.Log("[KaizinRumble] OpenCommunityApp(" + officialCommunityUrlStr + ", " + officialCommunityUrlSchemeStr + ")");

        using (AndroidJavaClass unityPlayerClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
        {
            using (AndroidJavaObject currentActivity = unityPlayerClass.GetStatic<AndroidJavaObject>("currentActivity"))
            {
                using (AndroidJavaObject packageManager = currentActivity.Call<AndroidJavaObject>("getPackageManager"))
                {
                    AndroidJavaObject launchIntent = null;
                    // Any exception from the package lookup is swallowed and treated like a
                    // missing app.
                    try
                    {
                        launchIntent = packageManager.Call<AndroidJavaObject>("getLaunchIntentForPackage", "com.kayac.nakamap");
                    }
                    catch (System.Exception)
                    {
                    }

                    // Without the app installed, the web URL opens through Application.OpenURL.
                    if (launchIntent == null)
                    {
                        Debug.Log("[KaizinRumble] Application.OpenURL");
                        Application.OpenURL(officialCommunityUrlStr);
                    }
                    else
                    {
                        Debug.Log("[KaizinRumble] Lobi installed");
                        // The launch intent only serves as an installed check and is released
                        // right away.
                        launchIntent.Dispose();

                        using (AndroidJavaObject viewIntent = new AndroidJavaObject("android.content.Intent"))
                        {
                            using (AndroidJavaClass uriClass = new AndroidJavaClass("android.net.Uri"))
                            {
                                // Builds an ACTION_VIEW intent on the parsed scheme URI so the
                                // installed app opens it.
                                viewIntent.Call<AndroidJavaObject>("setAction", "android.intent.action.VIEW");
                                viewIntent.Call<AndroidJavaObject>("setData", uriClass.CallStatic<AndroidJavaObject>("parse", officialCommunityUrlSchemeStr));
                                currentActivity.Call("startActivity", viewIntent);
                            }
                        }
                    }
                }
            }
        }
    }
}

/// <summary>
/// Move data for the root. ActivateAndUpdateAfterMove sends a move to _initUiId.
/// </summary>
public class RootUiData : IUiData
{
    public UiId _initUiId;

    public RootUiData(UiId initUiId)
    {
        _initUiId = initUiId;
    }
}
