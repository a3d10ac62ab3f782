/*
 * Boots the game client. Start sets up resource loading, the network system when one is assigned,
 * a version-check event handler and optional file logging. Each version-check event sends a server
 * request. CheckVersion stores the reply in ClientConstDataMgr and the view constants, then either
 * shows a forced-update popup or starts the Init coroutine. Init waits until bundles, splash
 * loading and the first UI are ready, then creates ClientLogic and shows the title UI.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using static Entity;

public class Client : MonoBehaviour
{
    public GameObject _clientView;
    public GameObject _networkSystemBehavior;

    /// <summary>
    /// Null until the Init coroutine gets past its wait loop.
    /// </summary>
    ClientLogic _clientLogic;
    /// <summary>
    /// Holds the reply's invite flag until ClientLogic exists; Init copies it over.
    /// </summary>
    bool _inviteOff = true;
    #region ライフサイクルイベント
    void Awake()
    {
        RbDebug._isSceneTest = false;
    }

    void Start()
    {
        // Runs first; ClientConstDataMgr's constructor also loads its text assets through
        // RbResources.
        RbResources.Instance.Init(BundleCachingLoader.Instance, GameOption.Instance._useBundle);

        // If no behaviour object is assigned, the network system is not initialized here.
        if (_networkSystemBehavior != null)
        {
            NetworkSystem.instance.Init(_networkSystemBehavior);
        }

        // Version checks are not run from Start; each event raised through this handler sends a
        // new server request.
        ClCvEventMgr.HandleCheckVersionEvent = HandleCheckVersionEvent;

        if (RbDebug._setting._enableLogFile)
        {
            // Paired with OnDisable, which removes the callback under the same setting.
            UnityEngine.Application.RegisterLogCallback(HandleLog);
        }
    }

    void OnEnable() { }

    void OnDisable()
    {
        if (RbDebug._setting._enableLogFile)
        {
            UnityEngine.Application.RegisterLogCallback(null);
        }
    }
    #endregion

    #region ログストーリー
    /// <summary>
    /// Only errors and exceptions keep their stack trace in the log file; other messages are
    /// written with an empty trace.
    /// </summary>
    void HandleLog(string logString, string stackTrace, LogType type)
    {
        if (type == LogType.Error || type == LogType.Exception)
        {
            RbDebug.PrintUnityLogToFile(logString, stackTrace);
        }
        else
        {
            RbDebug.PrintUnityLogToFile(logString, string.Empty);
        }
    }
    #endregion

    #region 強制バージョンアップの可能性があるメッセージへの対応
    void HandleCheckVersionEvent(EventArgs eventArgs)
    {
        CheckVersion();
    }
    #endregion

    #region CheckVersion
    void CheckVersion()
    {
        // Every setting is stored before the forced-update branch, so the values are set even when
        // the update popup is shown.
        ClSvEventMgr.Instance.SendCheckVersion(result =>
        {
            ClientResource.SetServerApiVersion(result.apiVersion);
            ClientResource.SetDevGroupId(result.devGroup);
            ClientViewConst.UpdateUrlData(result);
            ClientConstDataMgr.Instance._gameServerUrl = result.gameServerUrl;
            ClientConstDataMgr.Instance._apiVersion = result.apiVersion;
            ClientConstDataMgr.Instance._isSupporterContentsActive = result.isContentsSupporter;
            ClientConstDataMgr.Instance._isCollectionContentsActive = result.isContentsCollection;
            ClientConstDataMgr.Instance._isAchieveQuestContentsActive = result.isContentsAchieve;
            ClientConstDataMgr.Instance._isEventQuestContentsActive = result.isContentsEventQuest;
            ClientConstDataMgr.Instance._isEncrypted = result.isEncrypted;
            ClientConstDataMgr.Instance._officalCommunityUrl = result.officalCommunityUrl;
            ClientConstDataMgr.Instance._officalCommunityUrlScheme = result.officalCommunityUrlScheme;

            _inviteOff = result.inviteOff;

            // On a forced update, startup stops here: Init never starts, and the popup's only
            // button opens the store page and quits.
            if (result.isForceUpdate)
            {
                List<BtData> btDataList = new List<BtData>();
                btDataList.Add(new BtData("update_button", HandleClickUpdateBtCb, true, true));
                string info = CoreCapDbMgr.GetCap("version_failed");
                MsgPopUpUiData msgPopUpUiData = new MsgPopUpUiData(UiId.PopUpUi_Msg, info, btDataList, MsgPopUpUiType.CloseByTouch);
                CvEventMgr.SendActivatePopUpEvent(new CvEventMgr.ActivatePopUpEventArgs(msgPopUpUiData));
            }
            else
            {
                InitAfterVersionCheck(result.bundleRev, result.bundleUrl);
            }
        });
    }

    void InitAfterVersionCheck(int bundleVersion, string bundleUrl)
    {
        ClientViewConst._setting._rootUiCtrl.SetBundleSimpleInfo(bundleVersion, bundleUrl);
        StartCoroutine(Init());
    }

    /// <summary>
    /// Opens the download page for Google Play or App Store only; for any other market nothing
    /// opens, but the app still quits.
    /// </summary>
    void HandleClickUpdateBtCb()
    {
        if (ClientConstDataMgr.Instance._marketType == MarketType.GooglePlay)
        {
            Application.OpenURL(ClientViewConst._urlData._androidDownloadUrl);
        }
        else if (ClientConstDataMgr.Instance._marketType == MarketType.AppStore)
        {
            Application.OpenURL(ClientViewConst._urlData._iosDownloadUrl);
        }
        Application.Quit();
    }
    #endregion

    IEnumerator Init()
    {
        // Polls once per frame until bundles are loaded (or bundles are not used), splash loading
        // has ended and the initial UI exists.
        while ((RbResources.Instance.useBundle && !RbResources.Instance.bundleLoaded) || ClientViewConst._setting._rootUiCtrl._isWaitForSplashLoading || !ClientViewConst._setting._rootUiCtrl._initialUiInstantiated)
        {
            yield return null;
        }

        if (RbDebug._setting._isDebug && RbDebug._setting._verifyDb)
        {
            Db.Instance.Verify();
        }
        _clientLogic = new ClientLogic();
        _clientLogic.Init();
        _clientLogic._inviteOff = _inviteOff;

        // Without a client view object, the logic still starts but no title UI is shown.
        if (_clientView != null)
        {
            RootUiData rootUiData = new RootUiData(UiId.TitleSceneUi);
            _clientView.GetComponent<ClientView>().Init(rootUiData);
        }
    }
}
