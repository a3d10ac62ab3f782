/*
 * Login screen that starts every sign-in path: typed account ID, device guest login, and the live
 * account flows handed to the parent LogInSceneUiCtrl. Each path stores the chosen ID and type in
 * _accountId and _accountType and sends a login or create-account request. One of the HandleRes
 * handlers receives the reply, saves the account with SaveMgr and moves on to character select, a
 * mission or home. A guest login that finds no user falls back to creating one, and a create reply
 * of AlreadyExists falls back to logging in. The screen also opens a lost-account web page
 * carrying Base64 device details, and it refreshes its widgets when the language changes.
 */
using System;
using System.Collections.Generic;
using System.Security.Cryptography;
using UnityEngine;


//# Page.Dev.
//  - AccountLogIn:
//      アカウント IDを入力してログインする.


public class LogInUiCtrl : UiCtrl
{
    public GameObject _accountIdIn;             //キーボード入力でのプレイヤーID
    public GameObject _devUi;                   //開発用UI
    public GameObject _playableUi;              //playable用UI
    public GameObject _setupBt;               //Setupボタン.
    public GameObject _accountContactBt;         //お問い合わせ.
    /// <summary>
    /// Object found by name on Activate and registered as the Android plugin's listener.
    /// </summary>
    GameObject m_GVListener = null;

    public UITexture _backBgTx;
    public UITexture _ticketTx;

    /// <summary>
    /// Account ID of the sign-in in progress, reused by the response handlers and the intro
    /// callback.
    /// </summary>
    string _accountId = null;
    /// <summary>
    /// Stays -1 until a button sets it; this class sets 0 for a guest and 2 for a typed ID.
    /// </summary>
    int _accountType = -1;

    //__________________________________________________

    void Awake()
    {
        AwakeUi(UiId.LogInUi);
    }

    //__________________________________________________
    // Use this for initialization

    public override void Init(IUiInitData initData = null)
    {
        base.Init(initData);
    }

    //__________________________________________________

    protected override void InitEventHandler()
    {
        base.InitEventHandler();

        // Plain assignment, not +=, so it replaces any handler set before, and UninitEventHandler
        // does not remove it.
        ClCvEventMgr.HandleResEnterMissionEvent = HandleResEnterMissionEvent;

        CvEventMgr.HandleChangeLangTypeEvent += HandleChangeLangTypeEvent;
    }

    //__________________________________________________

    protected override void UninitEventHandler()
    {
        base.UninitEventHandler();
        // Removes the language handler added in InitEventHandler so it can't fire after teardown.
        CvEventMgr.HandleChangeLangTypeEvent -= HandleChangeLangTypeEvent;
    }


    //__________________________________________________

    public override void Uninit()
    {
        base.Uninit();
    }

    //_________________________________________________

    public override void Activate()
    {
        base.Activate();
        SpriteLoader.LoadSprite(_backBgTx, ResourcesDbMgr.GetPath("img_loadingpage_main"));

        // UpdateUi runs on every activation, after the background starts loading.
        UpdateUi();

        //Android plugin用.
        m_GVListener = GameObject.Find("AndroidToUnity");

        // Registered again on each activation, so the plugin reports to the object currently named
        // AndroidToUnity.
        UnityToAndroid.setUnityListerner(m_GVListener);
    }

    //_________________________________________________

    public override void Deactivate()
    {
        base.Deactivate();
    }

    //__________________________________________________

    public void UpdateUi()
    {
        // Exactly one of the dev and playable panels stays visible, chosen by the dev-mode
        // setting.
        if (RbDebug._setting._IsDevMode)
        {
            //dev時
            NGUITools.SetActive(_playableUi, false);

            if (SaveMgr.IsExistAccountId())
            {
                // Prefills the last saved account ID so a developer can log in again straight
                // away.
                _accountIdIn.GetComponent<UIInput>().text = SaveMgr.LoadAccountId();
            }
        }
        else
        {
            //playable時
            NGUITools.SetActive(_devUi, false);

            // The icon of reward type 11 is loaded into _ticketTx.
            RewardTypeDbData data = RewardTypeDbMgr.Instance.GetRewardTypeDataDb(11);
            SpriteLoader.LoadSprite(_ticketTx, data.iconPath);
        }

        // With no lost-account URL configured, the contact button is hidden.
        if (string.IsNullOrEmpty(ClientViewConst._urlData._lostAccountUrl))
        {
            NGUITools.SetActive(_accountContactBt.gameObject, false);
        }
    }

    //__________________________________________________

    public void Update()
    {

    }

    //__________________________________________________

    public override void ActivateAndUpdateAfterMove(IUiData uiData)
    {
        base.ActivateAndUpdateAfterMove(uiData);
    }

    //_____________________________________________________________________________________
    //新規にアカウント作成時の演出と遷移.
    private void StartIntroThenMoveCharSelectUi()
    {
        // Hides the login screen before the intro starts so it isn't shown behind it.
        base.gameObject.SetActive(false);

        // The BGM is stopped for the intro and started again in the callback, after the move to
        // character select is sent.
        ClientViewConst._soundMgrCtrl.StopBgm();

        ClCvCommonInterface._sceneEvtUiCtrl.StartIntroSceneEvent(
            () =>
            {
                Debug.Log("StartIntroThenMoveCharSelectUi delegate ");

                // Uses _accountId as it stands when the intro ends.
                CvEventMgr.SendMoveUiEvent(this,
                   new CvEventMgr.MoveUiEventArgs(
                       UiId.CharSelectUi,
                       new CharSelectSceneUiData(_accountId, null, false, -1),
                       null));

                ClientViewConst._soundMgrCtrl.PlayBgm();
            });
    }

    //__________________________________________________________
    //ログイン処理の後（メンテナンスから戻る時など）.
    private void HandleResLogInEvent(EventArgs eventArgs)
    {
        // Shared reply handler for typed-ID logins, guest logins and the login fallbacks from the
        // create handlers.
        ClCvEventMgr.ResLogInEventArgs args = eventArgs as ClCvEventMgr.ResLogInEventArgs;

        if (args._errorCode != (int)ClientErrorCode.NoError)
        {
            // Only a guest (_accountType 0) whose UUID is unknown is registered automatically;
            // other account types stop here with no further action.
            if (args._errorCode == (int)ClientErrorCode.UserNotFound)
            {
                if (_accountType == 0)
                {
                    //ゲスト新規作成.
                    ClCvEventMgr.SendReqCreateAccountEvent(new ClCvEventMgr.ReqCreateAccountEventArgs(_accountId, _accountType, true, string.Empty), HandleResCreateGuestEvent);
                }
            }
            else
            {
                ClientViewFunc.ActivateLoginErrorPopUp(args._errorCode);
            }
            return;
        }
        // Saved only after a successful login, so a failed login keeps whatever was saved before.
        SaveMgr.SaveAccountType(_accountType);
        SaveMgr.SaveAccountId(_accountId);

        // When character selection is needed, this screen only hides itself and sends no move
        // here.
        if (args._needCharSelect)
        {
            base.gameObject.SetActive(false);
            return;
        }

        MoveUiEvent(args._missionId);
    }

    /// <summary>
    /// A mission ID of -1 leads to HomeUi; any other value opens that mission, with LogInSceneUi as
    /// the screen recorded in MissionUiData.
    /// </summary>
    private void MoveUiEvent(int missionId)
    {
        if (missionId != -1)
        {
            MissionUiData missionUiData = new MissionUiData(missionId, UiId.LogInSceneUi, BattleResultType.InvalidResultType, 0, false, false, 0);
            CvEventMgr.SendMoveUiEvent(this,
               new CvEventMgr.MoveUiEventArgs(
                   UiId.MissionUi,
                   missionUiData,
                   null));
        }
        else
        {
            CvEventMgr.SendMoveUiEvent(this,
               new CvEventMgr.MoveUiEventArgs(
                   UiId.HomeUi,
                   null,
                   null));
        }
    }

    private void HandleResEnterMissionEvent(EventArgs eventArgs)
    {
        ClCvEventMgr.ResEnterMissionEventArgs args = eventArgs as ClCvEventMgr.ResEnterMissionEventArgs;

        // Only a Done result moves to the mission; other results are ignored here.
        if (args._enterMissionType == EnterMissionResultType.Done)
        {
            CvEventMgr.MoveUiEventArgs moveUiEventArgs = new CvEventMgr.MoveUiEventArgs(
                UiId.MissionUi,
                new MissionUiData(args._missionId, UiId.MissionSelectSceneUi, BattleResultType.InvalidResultType, 0, false, args._isMaximumMode, args._maximumModeComboCount),
                null);

            CvEventMgr.SendMoveUiEvent(this, moveUiEventArgs);
            return;
        }
    }

    //_________________________________________________

    public void HandleClickLogInBt()
    {
        _accountId = _accountIdIn.GetComponent<UIInput>().text;
        _accountId = _accountId.ToLower(); //accountId小文字だけ許容.
        // Empty input never reaches the server, and a popup asks for an ID instead; for example,
        // "Abc" logs in as "abc" with type 2.
        if (0 < _accountId.Length)
        {
            _accountType = 2;
            ClCvEventMgr.SendReqLogInEvent(new ClCvEventMgr.ReqLogInEventArgs(_accountType, _accountId, false), HandleResLogInEvent);
        }
        else
        {
            string msg = CapDbMgr.GetCap("input_account_id");
            ClCvEventMgr.SendActivateMsgPopUpUiEvent(new ClCvEventMgr.ActivateMsgPopUpUiEventArgs(msg));
        }
    }

    public void HandleClickLiveAccountLoginBt()
    {
        // Clears all saved login data before offering the two choices, whichever one the user then
        // picks.
        HandleResCreateEvent();

        List<BtData> btDataList = new List<BtData>();
        // Caption keys for the two buttons: the new one opens live account creation and the old
        // one opens live-account login, both through the parent scene.
        btDataList.Add(new BtData("new_account_use", HandleClickLiveAccountCreateBtCb));
        btDataList.Add(new BtData("old_account_use", HandleClickLiveAccountLoginBtCb));

        string msg = CapDbMgr.GetCap("self_link");
        LoginMsgPopUpUiData uiData = new LoginMsgPopUpUiData(UiId.PopUpUi_LoginMsg, msg, btDataList);
        CvEventMgr.SendActivateQueuedPopUpUiEvent(new CvEventMgr.ActivateQueuedPopUpUiEventArgs(uiData));
    }

    public void HandleClickCreateDevAccountBt()
    {
        // Saved data is cleared here too, before the parent opens dev account creation.
        HandleResCreateEvent();

        _parentUiCtrl.GetComponent<LogInSceneUiCtrl>().HandleClickCreateDevAccountBt();
    }

    //__________________________________________________
    //ゲスト用アカウントで新規作成

    private void HandleResCreateGuestEvent(EventArgs eventArgs)
    {
        // Handles the create reply sent after a guest login found no user.
        ClCvEventMgr.ResCreateAccountEventArgs args = eventArgs as ClCvEventMgr.ResCreateAccountEventArgs;

        if (args._clientErrorCode != ClientErrorCode.NoError)
        {
            if (args._clientErrorCode == ClientErrorCode.AlreadyExists)
            {
                // AlreadyExists falls back to a login with the same ID and type, and that reply
                // comes back to HandleResLogInEvent.
                if (0 < _accountId.Length)
                {
                    ClCvEventMgr.SendReqLogInEvent(new ClCvEventMgr.ReqLogInEventArgs(_accountType, _accountId, false), HandleResLogInEvent);
                }
                else
                {
                    string msg = CapDbMgr.GetCap("input_account_id");
                    ClCvEventMgr.SendActivateMsgPopUpUiEvent(new ClCvEventMgr.ActivateMsgPopUpUiEventArgs(msg));
                }
            }
            else if (args._clientErrorCode == ClientErrorCode.NotUse)
            {
                ClientViewFunc.ActivateNotUseServerErrorPopUpUi();
            }
            else
            {
                ClientViewFunc.ActivateErrorPopUpUi(args._clientErrorCode);

                // Any other error wipes the saved account type and ID.
                SaveMgr.SaveAccountType(-1);
                SaveMgr.SaveAccountId(string.Empty);
            }
            return;
        }
        // Clears SaveMgr before saving the new account, so only the new ID and type remain.
        HandleResCreateEvent();

        SaveMgr.SaveAccountType(_accountType);
        SaveMgr.SaveAccountId(_accountId);

        // A newly created guest account always goes through the intro to character select.
        StartIntroThenMoveCharSelectUi();
    }

    //__________________________________________________

    public void HandleClickGuestLoginBt()
    {
        // A debug build with a configured UUID logs in with that fixed ID; otherwise the device
        // UUID is used.
        _accountId = string.Empty;

        //デバック環境では固定のUUIDを渡す.
        if (RbDebug._setting._isDebug && string.IsNullOrEmpty(RbDebug._setting._Uuid) == false)
        {
            _accountId = RbDebug._setting._Uuid;
        }
        else
        {
            _accountId = UnityToAndroid.getUUID();
        }
        _accountType = 0;
        // The type is passed as the literal 0, matching _accountType set just above.
        ClCvEventMgr.SendReqLogInEvent(new ClCvEventMgr.ReqLogInEventArgs(0, _accountId, false), HandleResLogInEvent);
    }

    //__________________________________________________
    //Facebook用アカウントで新規作成
    private void HandleResCreateFacebookEvent(EventArgs eventArgs)
    {
        ClCvEventMgr.ResCreateAccountEventArgs args = eventArgs as ClCvEventMgr.ResCreateAccountEventArgs;

        if (args._clientErrorCode != ClientErrorCode.NoError)
        {
            if (args._clientErrorCode == ClientErrorCode.AlreadyExists)
            {
                ClCvEventMgr.SendReqLogInEvent(new ClCvEventMgr.ReqLogInEventArgs(_accountType, _accountId, false), HandleResLogInEvent);
            }
            else if (args._clientErrorCode == ClientErrorCode.NotUse)
            {
                ClientViewFunc.ActivateNotUseServerErrorPopUpUi();
            }
            else
            {
                ClientViewFunc.ActivateErrorPopUpUi(args._clientErrorCode);

                SaveMgr.SaveAccountType(-1);
                SaveMgr.SaveAccountId(string.Empty);
            }
            return;
        }
        HandleResCreateEvent();

        SaveMgr.SaveAccountType(_accountType);
        SaveMgr.SaveAccountId(_accountId);

        // The reply's _newStart decides between the intro for a new start and a normal login with
        // the same ID and type.
        if (args._newStart)
        {
            StartIntroThenMoveCharSelectUi();
        }
        else
        {
            //Login処理へ変更
            ClCvEventMgr.SendReqLogInEvent(new ClCvEventMgr.ReqLogInEventArgs(_accountType, _accountId, false), HandleResLogInEvent);
        }
    }

    //__________________________________________________
    //Ralratia用アカウントで新規作成
    private void HandleResCreateRalratiaEvent(EventArgs eventArgs)
    {
        ClCvEventMgr.ResCreateAccountEventArgs args = eventArgs as ClCvEventMgr.ResCreateAccountEventArgs;

        if (args._clientErrorCode != ClientErrorCode.NoError)
        {
            if (args._clientErrorCode == ClientErrorCode.NotUse)
            {
                ClientViewFunc.ActivateNotUseServerErrorPopUpUi();
            }
            else
            {
                ClientViewFunc.ActivateErrorPopUpUi(args._clientErrorCode);

                SaveMgr.SaveAccountType(-1);
                SaveMgr.SaveAccountId(string.Empty);
            }
            return;
        }
        HandleResCreateEvent();

        // Saves type 1 here whatever _accountType holds.
        SaveMgr.SaveAccountType(1);
        SaveMgr.SaveAccountId(_accountId);

        StartIntroThenMoveCharSelectUi();
    }

    private void HandleClickContinueBtCb()
    {
        // Create request with the new-start flag false; HandleClickNewStartBtCb sends the same
        // request with it true, and both replies go to the same handler.
        ClCvEventMgr.SendReqCreateAccountEvent(new ClCvEventMgr.ReqCreateAccountEventArgs(_accountId, _accountType, false, string.Empty), HandleResCreateFacebookEvent);

        ClientViewConst._soundMgrCtrl.OneShotPlay("window_change");
    }

    private void HandleClickNewStartBtCb()
    {
        ClCvEventMgr.SendReqCreateAccountEvent(new ClCvEventMgr.ReqCreateAccountEventArgs(_accountId, _accountType, true, string.Empty), HandleResCreateFacebookEvent);

        ClientViewConst._soundMgrCtrl.OneShotPlay("window_change");
    }

    private void HandleClickLiveAccountCreateBtCb()
    {
        ClientViewConst._soundMgrCtrl.OneShotPlay("window_change");
        // The sound plays before control passes to the parent scene.
        _parentUiCtrl.GetComponent<LogInSceneUiCtrl>().HandleClickCreateLiveAccountBt();
    }

    private void HandleClickLiveAccountLoginBtCb()
    {
        _parentUiCtrl.GetComponent<LogInSceneUiCtrl>().HandleClickLoginLiveAccountUiBt();
    }

    private void HandleResCreateEvent()
    {
        // Every successful create and both live-account buttons clear saved data through this
        // method.
        SaveMgr.Clear();
    }

    private void HandleClickSetupBt()
    {
        ClientViewConst._soundMgrCtrl.OneShotPlay("menu_open");
        PopUpUiData popUpUiData = new SetupPopUpUiData();
        CvEventMgr.SendActivateQueuedPopUpUiEvent(new CvEventMgr.ActivateQueuedPopUpUiEventArgs(popUpUiData, null));
    }

    //__________________________________________

    private void HandleClickAccountContactBt()
    {
        OpenLostAccountWeb();
    }

    //中国用レンタルサーバー.
    private void OpenChinaSupportWeb()
    {
        UnityEngine.Application.OpenURL(ClientViewConst._data.ChinaSupportWebUrl);
    }


    private void OpenLostAccountWeb()
    {
        string uuid = string.Empty;
        string address = string.Empty;
        string phoneNum = string.Empty;
        // Language and country are fixed values, not read from the device.
        string language = "jpn";
        string country = "jpn";

        // Each device value is Base64-encoded and then URL-escaped; a null or empty value is
        // treated as an empty string.
        uuid = Base64UrlEncodingStr(UnityToAndroid.getUUID());
        address = Base64UrlEncodingStr(UnityToAndroid.getMacAddress());
        phoneNum = Base64UrlEncodingStr(UnityToAndroid.getPhoneNumber());

        string urlParam = string.Empty;

        // The format string receives six arguments: uuid, address, phone number, language, country
        // and the app key for the market. For any other market type, urlParam stays empty and only
        // the base URL opens.
        if (ClientConstDataMgr.Instance._marketType == MarketType.GooglePlay)
        {
            //android.
            urlParam = string.Format(ClientViewConst._data.AccountContactData,
            uuid, address, phoneNum, language, country, ClientViewConst._data.CpiAppkeyGoogle);
        }
        else if (ClientConstDataMgr.Instance._marketType == MarketType.AppStore)
        {
            //ios.
            urlParam = string.Format(ClientViewConst._data.AccountContactData,
            uuid, address, phoneNum, language, country, ClientViewConst._data.CpiAppkeyApple);
        }

        UnityEngine.Application.OpenURL(string.Format("{0}{1}", ClientViewConst._urlData._lostAccountUrl, urlParam));
    }

    //言語切り替わりコールバック.(CB).
    private void HandleChangeLangTypeEvent(EventArgs eventArgs)
    {
        // Refreshes only while the login scene is current.
        if (GetRootUiCtrl()._curSceneUiId == UiId.LogInSceneUi)
        {
            if (RbDebug._setting._IsDevMode)
            {
                // Switching each object off and then on makes Unity run its disable and enable
                // handlers again, so the components under it refresh after the language change.
                NGUITools.SetActive(_devUi, false);
                NGUITools.SetActive(_devUi, true);

                if (SaveMgr.IsExistAccountId())
                {
                    _accountIdIn.GetComponent<UIInput>().text = SaveMgr.LoadAccountId();
                }

            }
            else
            {
                NGUITools.SetActive(_playableUi, false);
                NGUITools.SetActive(_playableUi, true);
            }

            NGUITools.SetActive(_setupBt, false);
            NGUITools.SetActive(_setupBt, true);

            NGUITools.SetActive(_accountContactBt, false);
            NGUITools.SetActive(_accountContactBt, true);
        }
    }

    //文字列のBase64表記をURLエスケープして返却.
    private string Base64UrlEncodingStr(string str)
    {
        // Null or empty input is treated as an empty string, so GetBytes never receives null.
        // Example: "ab" becomes the bytes 0x61 0x62, then Base64 "YWI=", then the escaped result
        // "YWI%3D".
        byte[] plainTextBytes = null;
        string encordStr = string.Empty;

        if (string.IsNullOrEmpty(str))
        {
            plainTextBytes = System.Text.Encoding.UTF8.GetBytes(string.Empty);
            encordStr = System.Convert.ToBase64String(plainTextBytes);
        }
        else
        {
            plainTextBytes = System.Text.Encoding.UTF8.GetBytes(str);
            encordStr = System.Convert.ToBase64String(plainTextBytes);

            return WWW.EscapeURL(encordStr);
        }

        return WWW.EscapeURL(encordStr);
    }
}
