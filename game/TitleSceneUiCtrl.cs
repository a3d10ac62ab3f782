/*
 * Runs the title screen. Activate restores the sound effect volume, loads the title images, shows
 * a banner ad and closes the connecting popup. A click hides the screen and either logs in
 * directly with the saved account or moves to the login UI. Init creates the ad manager and must
 * run before Activate, Deactivate or Uninit, since they use it. HandleResLogInEvent handles the
 * login reply: success moves to the mission UI when a mission is to resume, or otherwise to home;
 * failure clears the saved account.
 */
using UnityEngine;
using System.Collections.Generic;

public class TitleSceneUiCtrl : SceneUiCtrl
{
    public UILabel          _movieLb;
    public UILabel          _logoutLb;
    public UILabel          _touchLb;
    public UITexture        _titleTx;
    public UITexture        _companyLogoTx;
    public UITexture        _titleNameTx;
    public UITexture        _PrivacyPolicyTx;
    public UIButton         _PrivacyPolicyBt;
    public UILabel          _versionLb;

    /// <summary>
    /// Created in Init. Activate shows the banner, Deactivate hides it and Uninit destroys it.
    /// </summary>
    private AdsManager      _ads;
    private bool            _isWaitingGameContentsInfo;

    /** -------------------------------------------------
     *  初期化・終了処理
       ------------------------------------------------- */
    private void Awake()
    {
        // 現SceneにおけるUiを登録する。*****
        AwakeUi(UiId.TitleSceneUi);
    }

    public override void Init(IUiInitData initData = null)
    {
        base.Init(initData);

        // AdsManager
        _ads = new AdsManager();
        _ads.Init();

        // Plain assignment, so this replaces any handler set before for enter-mission replies.
        ClCvEventMgr.HandleResEnterMissionEvent = HandleResEnterMissionEvent;
    }

    protected override void InitEventHandler()
    {
        // Base registration runs first; the language-change subscription added after it is removed
        // again in UninitEventHandler.
        base.InitEventHandler();

        // ChangeLanguage
        CvEventMgr.HandleChangeLangTypeEvent += HandleChangeLangTypeEvent;
    }

    public override void Uninit()
    {
        // The banner is destroyed before the base teardown; this throws if Init never created
        // _ads.
        _ads.Uninit();

        base.Uninit();
    }

    protected override void UninitEventHandler()
    {
        base.UninitEventHandler();

        // ChangeLanguage
        CvEventMgr.HandleChangeLangTypeEvent -= HandleChangeLangTypeEvent;
    }

    /** -------------------------------------------------
     *  Ui状態制御処理
       ------------------------------------------------- */
    public override void ActivateAndUpdateAfterMove(IUiData uiData)
    {
        base.ActivateAndUpdateAfterMove(uiData);
    }

    public override void Activate()
    {
        base.Activate();

        // サウンドの再生
        ClientViewConst._setupData.SeVolume = SaveMgr.LoadSeVolume();
        // AudioListener.volume is global and scales all audio, here to one fifth of the saved
        // value: a saved 1.0 gives 0.2.
        AudioListener.volume    = ClientViewConst._setupData.SeVolume * 0.2f;

        // BundleDownloadは後ろに持っていく
        GetRootUiCtrl().GetUiCtrlDic()[UiId.BundleDownloadUi].Deactivate();

        // 表示更新
        UpdateUi();

        // With this debug setting, no scene-load event is expected to turn the camera on, so it is
        // enabled here instead of closing the connecting popup.
        if (RbDebug._setting._isSceneLoadCameraOff)
        {
            // RbDebugで遷移した時は、シーンのロードが終了してイベント処理がきていないと思われ
            //  ここでCameraをONにしている
            UICamera.mainCamera.enabled = true;
        }
        else
        {
            // SceneConnecting画面を閉じる。
            CvEventMgr.HandleDeactivateSceneConnectingPopUpUiEvent(null);
        }

        // Show requests a new banner each time and destroys any earlier one, so every activation
        // makes a fresh ad request.
        _ads.Show();
    }

    public override void Deactivate()
    {
        base.Deactivate();

        // マスターデータ読み込み
        Db.Instance.PreLoad(DbId.EnemyDb);

        // Hide keeps the banner object; the next Activate replaces it with a new one.
        _ads.Hide();
    }

    /** ----------------------------------
     *  Ui表示処理
       ---------------------------------- */
    private void UpdateUi()
    {
        // タイトル表示可能にする*****
        ClientViewConst._setting._rootUiCtrl._isWaitForSplashLoading = false;

        // version
        _versionLb.text = UnityToAndroid.getAppVersionName();

        // タイトル名
        SpriteLoader.LoadSprite(_titleNameTx, ResourcesDbMgr.GetPath("main_title_name"), null);

        // 企業ロゴ
        SpriteLoader.LoadSprite(_companyLogoTx, ResourcesDbMgr.GetPath("ixnorix_in_gamelogo"), null);

        // タイトル
        SpriteLoader.LoadSprite(_titleTx, ResourcesDbMgr.GetPath("img_loadingpage_main"), null);

        // prvacy policy(JPN)
        if (ClientViewConst._setupData._country == 0)
        {
            // Only country code 0 gets the privacy policy image; for any other code the button is
            // hidden, so its link cannot be opened.
            SpriteLoader.LoadSprite(_PrivacyPolicyTx, ResourcesDbMgr.GetPath("Privacy Policy"), null);
        }
        else
        {
            NGUITools.SetActive(_PrivacyPolicyBt.gameObject, false);
        }

        // BEGIN アプリインストールまでの期間の解析用タグ
        AsatPlugin.Track();
        // END
    }

    /** ----------------------------------
     *  ボタン処理
       ---------------------------------- */
    public void OnClick()
    {
        // Clicks are ignored while _isWaitingGameContentsInfo is true, and then no sound is played
        // either.
        if (!_isWaitingGameContentsInfo)
        {
            // SE再生
            ClientViewConst._soundMgrCtrl.OneShotPlay("slot_slotstop2");

            HandleTitleClick();
        }
    }

    protected override void HandleEscapeKeyEvent()
    {
        base.HandleEscapeKeyEvent();

        // GameExitPopUpUi表示中、Ui遷移中はしない。*****
        if (!GetRootUiCtrl()._isGameExitPopup && GetRootUiCtrl().CanMoveUiByEscapeKey())
        {
            // 画面戻るボタン処理
            UnityToAndroid.GameExit();
            return;
        }
    }

    /** --------------------------
    *  ボタン
    -------------------------- */
    private void HandleTitleClick()
    {
        // Deactivating the title object first stops Unity from delivering further input to it, so
        // a second click cannot start another login.
        base.gameObject.SetActive(false);

        GoToLoginScene();
    }

    // MoviePlayボタン
    private void HandleClickMoviePlayBt()
    {
        // SE再生
        ClientViewConst._soundMgrCtrl.PlayEffectSound("system_button");

        Handheld.PlayFullScreenMovie("IntroMovie.mp4", Color.black, FullScreenMovieControlMode.CancelOnInput);
    }

    /** --------------------------
     *  private
       -------------------------- */
    private void GoToLoginScene()
    {
        int accountType = SaveMgr.LoadAccountType();
        string accountId = SaveMgr.LoadAccountId();
        // Types -1, Gamecenter and PlayGames, and any unlisted value, all go to the login UI. Only
        // Update, Update_Mail and CustomID log in at once with the saved id. Update_Mail also
        // sends the saved password. Their replies arrive in HandleResLogInEvent.
        if (accountType == -1)
        {
            CvEventMgr.SendMoveUiEvent(this, new CvEventMgr.MoveUiEventArgs(UiId.LogInSceneUi));
        }
        else if (accountType == (int)ClDefine.AccountType.AccountTypeGamecenter)
        {
            CvEventMgr.SendMoveUiEvent(this, new CvEventMgr.MoveUiEventArgs(UiId.LogInSceneUi));
        }
        else if (accountType == (int)ClDefine.AccountType.AccountTypePlayGames)
        {
            CvEventMgr.SendMoveUiEvent(this, new CvEventMgr.MoveUiEventArgs(UiId.LogInSceneUi));
        }
        else if (accountType == (int)ClDefine.AccountType.AccountTypeUpdate)
        {
            ClCvEventMgr.SendReqLogInEvent(new ClCvEventMgr.ReqLogInEventArgs((int)ClDefine.AccountType.AccountTypeUpdate, accountId, true, null), HandleResLogInEvent);
        }
        else if (accountType == (int)ClDefine.AccountType.AccountTypeUpdate_Mail)
        {
            ClCvEventMgr.SendReqLogInEvent(new ClCvEventMgr.ReqLogInEventArgs((int)ClDefine.AccountType.AccountTypeUpdate_Mail, accountId, true, SaveMgr.LoadPassword()), HandleResLogInEvent);
        }
        else if (accountType == (int)ClDefine.AccountType.AccountTypeCustomID)
        {
            ClCvEventMgr.SendReqLogInEvent(new ClCvEventMgr.ReqLogInEventArgs((int)ClDefine.AccountType.AccountTypeCustomID, accountId, true, null), HandleResLogInEvent);
        }
        else
        {
            CvEventMgr.SendMoveUiEvent(this, new CvEventMgr.MoveUiEventArgs(UiId.LogInSceneUi));
        }
    }

    private void HandleResLogInEvent(System.EventArgs eventArgs)
    {
        ClCvEventMgr.ResLogInEventArgs resArgs = eventArgs as ClCvEventMgr.ResLogInEventArgs;

        // Error code 6 clears the saved account at once and shows a device-mismatch popup; its
        // confirm button then moves to login and clears the account again. Any other nonzero code
        // moves to login and clears the account right away.
        if (resArgs._errorCode != 0)
        {
            // for通信データが変更できない時
            if (resArgs._errorCode == 6)
            {
                // 提示メッセージデータ
                List<BtData> btDataList = new List<BtData>();
                btDataList.Add(new BtData("confirm", HandleLoginErroeEvent));
                string cautionMsg = CapDbMgr.GetCap("device_not_match");
                MsgPopUpUiData msgPopUpUiData = new MsgPopUpUiData(UiId.PopUpUi_Msg, cautionMsg, btDataList, MsgPopUpUiType.CloseByTouch);
                CvEventMgr.SendActivateQueuedPopUpUiEvent(new CvEventMgr.ActivateQueuedPopUpUiEventArgs(msgPopUpUiData));

                // アカウント情報をクリアする。
                SaveMgr.AccountClear();
            }
            else
            {
                // ログイン失敗ならログイン画面に遷移し、アカウント情報をリセットする
                CvEventMgr.SendMoveUiEvent(this, new CvEventMgr.MoveUiEventArgs(UiId.LogInSceneUi));
                SaveMgr.AccountClear();
            }

            return;
        }

        // キャラクター設定画面を表示する。
        if (resArgs._needCharSelect)
        {
            // When character setup is needed, the title object is only hidden and no move event is
            // sent from here.
            gameObject.SetActive(false);
            return;
        }

        // 再開機能
        if (resArgs._missionId != -1)
        {
            // A mission id other than -1 means a mission is to resume. The return target is
            // LogInSceneUi rather than the mission select screen, as the inline note states.
            MissionUiData uiData = new MissionUiData(resArgs._missionId, 
                                                     UiId.LogInSceneUi,  // 本当はこう。ResMissionCtrlのResEndBattleCtrlでPopUpが出るため
                                                     BattleResultType.InvalidResultType, 0L, false, false, 0);

            CvEventMgr.SendMoveUiEvent(this, new CvEventMgr.MoveUiEventArgs(UiId.MissionUi, uiData));
        }
        else
        {
            CvEventMgr.SendMoveUiEvent(this, new CvEventMgr.MoveUiEventArgs(UiId.HomeUi));
        }
    }

    // @@@CAUTION EnterMission時にエリア、ステージのレベルチェック済みであると仮定する。*****
    private void HandleResEnterMissionEvent(System.EventArgs eventArgs)
    {
        ClCvEventMgr.ResEnterMissionEventArgs resArgs = eventArgs as ClCvEventMgr.ResEnterMissionEventArgs;

        // Only a Done result moves to the mission UI; any other result is ignored here.
        if (resArgs._enterMissionType == EnterMissionResultType.Done)
        {
            MissionUiData missionUiData = new MissionUiData(resArgs._missionId, UiId.MissionSelectSceneUi, BattleResultType.InvalidResultType, 0L, false , resArgs._isMaximumMode , resArgs._maximumModeComboCount);       // ガチャだからmissionUiData.PrizeTreasureIdListは無し

            CvEventMgr.MoveUiEventArgs moveUiEventArgs = new CvEventMgr.MoveUiEventArgs(UiId.MissionUi, missionUiData);
            CvEventMgr.SendMoveUiEvent(this, moveUiEventArgs);
        }
    }

    private void HandleClickLogOutBt()
    {
        // SE再生
        ClientViewConst._soundMgrCtrl.PlayEffectSound("system_button");

        // 提示メッセージデータ
        List<BtData> btDataList = new List<BtData>();
        btDataList.Add(new BtData("confirm", HandleClickLogoutPopUpBtCb));
        btDataList.Add(new BtData("cancel", HandleClickCancelBtCb));
        string cautionMsg = CapDbMgr.GetCap("popup_logout_msg");
        MsgPopUpUiData msgPopUpUiData = new MsgPopUpUiData(UiId.PopUpUi_Msg, cautionMsg, btDataList, MsgPopUpUiType.CloseByTouch);
        CvEventMgr.SendActivateQueuedPopUpUiEvent(new CvEventMgr.ActivateQueuedPopUpUiEventArgs(msgPopUpUiData));
    }

    private void HandleLoginErroeEvent()
    {
        CvEventMgr.SendMoveUiEvent(this, new CvEventMgr.MoveUiEventArgs(UiId.LogInSceneUi));

        // アカウント情報をクリアする。
        SaveMgr.AccountClear();
    }

    private void HandleChangeLangTypeEvent(System.EventArgs eventArgs)
    {
        // 遷移しない種類の言語切替が入った場合を考慮して、表示更新を行っておく
        NGUITools.SetActive(_movieLb.gameObject, false);
        NGUITools.SetActive(_logoutLb.gameObject, false);
        NGUITools.SetActive(_touchLb.gameObject, false);

        NGUITools.SetActive(_movieLb.gameObject, true);
        NGUITools.SetActive(_logoutLb.gameObject, true);
        NGUITools.SetActive(_touchLb.gameObject, true);
        SpriteLoader.LoadSprite(_titleNameTx, ResourcesDbMgr.GetPath("main_title_name"), null);

        // Same country rule as in UpdateUi, but here the button is made active again for country
        // 0, since the code may earlier have hidden it.
        if (ClientViewConst._setupData._country == 0)
        {
            NGUITools.SetActive(_PrivacyPolicyBt.gameObject, true);
        }
        else
        {
            NGUITools.SetActive(_PrivacyPolicyBt.gameObject, false);
        }
    }

    // OPEN PrivacyPolicy WEBサイト
    private void HandleClickPrivacyPolicyTx()
    {
        // Opens the URL stored in the client config data in the system browser.
        Application.OpenURL(ClientViewConst._data.PrivacyPolicyUrl);
    }

    private void HandleClickCancelBtCb()
    {
    }

    /// <summary>
    /// Confirming logout only clears the saved account; no screen move is sent from here.
    /// </summary>
    private void HandleClickLogoutPopUpBtCb()
    {
        // アカウント情報をクリアする。
        SaveMgr.AccountClear();
    }
}
