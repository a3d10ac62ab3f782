/*
 * Downloads, caches and hands out asset bundles listed by a resource table bundle. DownloadStart
 * picks the base URL and starts WaitCachingReady, which loads the table bundle first and then runs
 * DisplayLoadingMessage and DownloadBundlesByResTable side by side. The downloader starts bundles
 * in batches and waits on _curbundleLoadCountAtOnce, which ProcessWWW increments. The display
 * coroutine reads the shared counters and _progressWwwList to report progress, and once every
 * bundle is loaded it finishes resource setup and saves the server version. CheckSleepTimeLimitSec
 * rechecks the server version after an idle period.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class BundleCachingLoader : MonoBehaviour
{
    /// <summary>
    /// Assigned in Awake, so the last instance to wake is the one other code reaches.
    /// </summary>
    public static BundleCachingLoader Instance;
    private static string ResourceTableBundleName = "resource_table";
    /// <summary>
    /// CheckSleepTimeLimitSec measures elapsed seconds from this value and resets it after each
    /// call that gets past its early returns.
    /// </summary>
    private DateTime _checkedTime = DateTime.Now;
    private string _bundleDownLoadUrl = string.Empty;    
    private Dictionary<string, BundleInfo> _bundleInfoDict;    
    private ResourceTableBundle _resourceTable;
    /// <summary>
    /// Both versions start at -1. If no saved version exists, _curBundleVersion stays -1, so any
    /// other server version counts as needing an update.
    /// </summary>
    private int _serverBundleVersion = -1;
    private int _curBundleVersion = -1;
    /// <summary>
    /// Incremented only by ProcessWWW after a successful load and compared with _totalBundleCount
    /// to decide completion.
    /// </summary>
    private int _loadedBundleCount;
    private int _totalBundleCount;    
    /// <summary>
    /// Read by AllBundleDownloaded only when the current and server versions match.
    /// </summary>
    private bool _allBundleDownloaded;
    /// <summary>
    /// Once set, the next CheckSleepTimeLimitSec call queries the server even if the idle limit has
    /// not passed.
    /// </summary>
    private bool _needUpdateByTimeOver;
    /// <summary>
    /// In-flight requests whose progress feeds the gauge. Failed and finished requests are removed,
    /// and the list is cleared after each batch.
    /// </summary>
    private List<WWW> _progressWwwList = new List<WWW>();    
    /// <summary>
    /// Counts failures across all bundles and is never reset here. After the 50th failure, every
    /// further failure sends a warning event.
    /// </summary>
    private int _rerequestCount;

    [SerializeField]
    public bool _useLocalBundle;   
    public int _bundleLoadCountAtOnce = 10;
    public int _curbundleLoadCountAtOnce;
    /// <summary>
    /// Idle limit in seconds; 3600 is one hour.
    /// </summary>
    public double _sleepLimitSec = 3600;
    public List<string> _preloadBundleList;
    public Dictionary<SceneId, string> _preloadBundleListByScene;
    public BundleInfo _resourceTableBundle;
    
    private void Awake()
    {
        Instance = this;
    }

    /// <summary>
    /// Only acts when bundles are enabled and fully downloaded. The server answer either prompts a
    /// store update, ends the game on a version mismatch, or clears the pending flag.
    /// </summary>
    public void CheckSleepTimeLimitSec()
    {
        if (GameOption.Instance._useBundle == false)
            return;
        if (AllBundleDownloaded() == false)
            return;

        var now = DateTime.Now;
        // With the default limit, a call 3601 seconds after the last check sends a request, and a
        // call after 100 seconds does not.
        if ((now - _checkedTime).TotalSeconds > _sleepLimitSec || _needUpdateByTimeOver)
        {
            ClSvEventMgr.Instance.SendCheckVersion((Entity.CheckVersionResult result) =>
                                                       {
                ClientViewConst.UpdateUrlData(result);
                if (result.isForceUpdate)
                {
                    _needUpdateByTimeOver = true;
                    
                    var btDataList = new List<BtData>();
                    var btData1 = new BtData("update_button", HandleClickUpdateBtCb, true, true);
                    btDataList.Add(btData1);

                    var str = CoreCapDbMgr.GetCap("version_failed");

                    var msg = new MsgPopUpUiData(UiId.PopUpUi_Msg, str, btDataList, MsgPopUpUiType.CloseByTouch);
                    CvEventMgr.SendActivatePopUpEvent(new CvEventMgr.ActivatePopUpEventArgs(msg));                    
                }
                else
                {
                    // The saved version is reloaded because a completed download may have saved a
                    // newer one since startup.
                    if (SaveMgr.IsExistBundleVersion())
                        _curBundleVersion = SaveMgr.LoadBundleVersion();
                                        
                    if(_curBundleVersion != result.bundleRev)
                    {
                        _needUpdateByTimeOver = true;

                        var str = CoreCapDbMgr.GetCap("app_waiting_time_over");
                        ClientViewFunc.ActivateQueuedSimpleMsgPopUpUi(str, () => { ClientCommonFunc.GameExit(); }, true);
                    }
                    else
                        _needUpdateByTimeOver = false;
                }
            });
        }
        _checkedTime = DateTime.Now;
    }

    public void DownloadStart(int bundleVersion, string bundleUrl)
    {
        // 1024 * 1024 * 500 = 524,288,000 bytes.
        Caching.maximumAvailableDiskSpace = 1024L * 1024L * 500L; //500Mb

        _resourceTableBundle.BundleName = string.Format("{0}.bundle", ResourceTableBundleName);
        if (_useLocalBundle == false)
        {
            _bundleDownLoadUrl = GameWebLauncher.Instance.GetProcessedUrl(bundleUrl);
        }
        else
        {
            if (Application.platform == RuntimePlatform.IPhonePlayer)            
                _bundleDownLoadUrl = string.Format("file:///Users/devuser/Documents/Client/Bundles/iphone/");
            
            else if (Application.platform == RuntimePlatform.Android)            
                _bundleDownLoadUrl = string.Format("file://{0}/android/", BundleSystemUtil.GetLocalBundleFolderPath());            
        }

        // A version of -1 makes DownloadBundle use a plain request instead of the cache, so the
        // table is fetched fresh on every start.
        _resourceTableBundle.version = -1;
        if (GameOption.Instance._useBundle)
        {
            _serverBundleVersion = bundleVersion;
            if (SaveMgr.IsExistBundleVersion())
                _curBundleVersion = SaveMgr.LoadBundleVersion();

            StartCoroutine(WaitCachingReady());
        }
    }

    private IEnumerator WaitCachingReady()
    {
        while (!Caching.ready)
        {
            yield return null;
        }
        SendBundleDebugMsgEvent("caching ready\n");

        // Waiting here matters: DownloadBundlesByResTable reads the table bundle, which must
        // already be loaded.
        yield return StartCoroutine(DownloadBundle(_resourceTableBundle));

        StartCoroutine(DisplayLoadingMessage());
        StartCoroutine(DownloadBundlesByResTable(_resourceTableBundle));         
    }

    IEnumerator DisplayLoadingMessage()
    {
        int tempInt = 0;
        int dotcount = 0;
        string tempstr2 = string.Empty;
        float loadRatio = 0f;

        float loadSpeed = 0.0125f;

        while (AllBundleDownloaded() == false)
        {
            tempInt++;
            // Cycles 0 to 3, so the label shows zero to three trailing dots.
            dotcount = tempInt % 4;
            tempstr2 = string.Empty;
            if (_totalBundleCount > 0)
            {
                // The ratio creeps up by deltaTime * 0.0125, and the checks below then set it to
                // the float ratio. With 3 of 10 loaded and a ratio of 0.31, the comparison value
                // is 0, so the ratio becomes 0.3.
                loadRatio += Time.deltaTime * loadSpeed;
                if (loadRatio > _loadedBundleCount/_totalBundleCount)
                    loadRatio = (float)_loadedBundleCount/(float)_totalBundleCount;
                if (loadRatio < _loadedBundleCount/_totalBundleCount)
                    loadRatio = (float)_loadedBundleCount/(float)_totalBundleCount;

                if (RbDebug._setting._IsDevMode)
                    tempstr2 = string.Format("{0}%({1}/{2})", (loadRatio * 100f).ToString("F2"), _loadedBundleCount, _totalBundleCount);
                else
                    tempstr2 += string.Format("{0}%", (loadRatio * 100f).ToString("F2"));
            }
            for (var i = 0; i < dotcount; i++)
            {
                tempstr2 += ".";
            }

            // Averages the progress of in-flight requests, counting null entries as finished. Two
            // requests at 0.5 and 1.0 give 0.75.
            float wwwRatio = 0;
            var totalWwwCount = 0;
            float curProgress = 0f;
            if (_progressWwwList.Count > 0)
            {
                foreach (var www in _progressWwwList)
                {
                    if (www != null)
                        curProgress += www.progress;
                    else
                        curProgress += 1;
                    totalWwwCount++;
                }
                wwwRatio = curProgress/totalWwwCount;
            }

            ClCvEventMgr.SendUpdateBundleDownloadGaugeEvent(new ClCvEventMgr.UpdateBundleDownloadGaugeEventArgs(tempstr2, loadRatio, wwwRatio));
            yield return null;
        }

        // Reached only after the loop sees every bundle downloaded.
        RbResources.Instance.bundleLoaded = true;
        RbResources.Instance.PostInit();

        if (NeedUpdateBundleVersion())
        {            
            // Saving the server version makes the next start match and skip downloading. Bundles
            // outside the preload list are then unloaded.
            SaveMgr.SaveBundleVersion(_serverBundleVersion);
            
            BundleUnload();
        }
    }

    private IEnumerator DownloadBundlesByResTable(BundleInfo bundleInfo)
    {
        if (NeedUpdateBundleVersion())
        {
            _allBundleDownloaded = false;
        }

        // The table bundle holds a prefab named like the bundle, and its ResourceTableBundle
        // component lists every bundle to fetch.
        var resTableObj = _resourceTableBundle.bundle.Load(ResourceTableBundleName) as GameObject;        
        ResourceTableBundle resTable = resTableObj.GetComponent<ResourceTableBundle>();

        _bundleInfoDict = new Dictionary<string, BundleInfo>();
        _totalBundleCount = resTable._bundleInfoList.Count;

        foreach (var info in resTable._bundleInfoList)
        {
            _bundleInfoDict[info.BundleName] = info;            
        }
        _resourceTable = resTable;

        // Matching versions mean the cached bundles are used as they are, so nothing is
        // downloaded.
        if (NeedUpdateBundleVersion() == false)        
            _allBundleDownloaded = true;
        else
        {
            _curbundleLoadCountAtOnce = 0;

            List<List<BundleInfo>> downloadBundlesList = new List<List<BundleInfo>>();
            List<BundleInfo> bundleInfoList = new List<BundleInfo>();
            int tempCount = 0;
            // Splits bundles into groups of _bundleLoadCountAtOnce. With 25 bundles and a size of
            // 10, the groups are 10, 10 and 5.
            foreach (var info in _bundleInfoDict.Values)
            {                
                if (tempCount >= _bundleLoadCountAtOnce)
                {
                    downloadBundlesList.Add(bundleInfoList);
                    bundleInfoList = new List<BundleInfo>();
                    tempCount = 0;
                }

                bundleInfoList.Add(info);
                tempCount++;
            }
            //마지막 나머지 번들 추가
            downloadBundlesList.Add(bundleInfoList);

            foreach (var tempBundleInfoList in downloadBundlesList)
            {
                foreach (var info in tempBundleInfoList)
                {
                    StartCoroutine(DownloadBundle(info));                    
                }
                // Each group starts all its downloads at once, then waits until the successful
                // count in the group reaches _bundleLoadCountAtOnce before starting the next.
                yield return StartCoroutine(CheckBundleLoadCountAtOnce());
            }
        }
    }

    private IEnumerator CheckBundleLoadCountAtOnce()
    {
        // Polls once per frame. The reset and clear below prepare the shared state for the next
        // group.
        while (_curbundleLoadCountAtOnce < _bundleLoadCountAtOnce)
        {
            yield return null;
        }
        _curbundleLoadCountAtOnce = 0;
        _progressWwwList.Clear();
    }

    private IEnumerator DownloadBundle(BundleInfo bundleInfo)
    {
        string bundleName = bundleInfo.BundleName;

        string bundleURL = string.Format("{0}{1}", _bundleDownLoadUrl, bundleName);
        // A version of -1 requests the URL directly. Any other version goes through Unity's cache
        // keyed by URL and version, so unchanged bundles are not downloaded again.
        var www = (bundleInfo.version == -1) ? new WWW(bundleURL) : WWW.LoadFromCacheOrDownload(bundleURL, bundleInfo.version);
        using (www)
        {
            _progressWwwList.Add(www);
            yield return www;
            // A failed request leaves the progress list and is retried through the same path. The
            // outer coroutine waits for the retry before disposing the failed request.
            if (www.error != null)
            {
                _progressWwwList.Remove(www);
                _rerequestCount ++;
                if (_rerequestCount > 50)
                {
                    ClCvEventMgr.SendWarningBundleDownloadEvent(new ClCvEventMgr.WarningBundleDownloadEventArgs(www.error));
                }
                www = null;
                yield return StartCoroutine(DownloadBundle(bundleInfo));
            }
            else
            {
                ProcessWWW(www, bundleInfo, bundleName);
            }
        }//WWW는 using구문으로 메모리 해제를 해줘야 함
    }

    private void ProcessWWW(WWW www, BundleInfo bundleInfo, string bundleName)
    {
        // A null bundle raises a failure event whose callback exits the game. The code below still
        // runs, but the counters do not advance.
        if (www.assetBundle == null)
        {
            var tempstr1 = string.Format("{0} error www.assetBundle is null \n", bundleName);

            var str = CoreCapDbMgr.GetCap("failed_bundle_updating");
            ClCvEventMgr.SendReqVersionFailEvent(new ClCvEventMgr.ReqVersionFailEventArgs(str),
                                                    (eventArgs) =>
                                                        {
                                                            ClientCommonFunc.GameExit();
                                                        });
            SendBundleDebugMsgEvent(tempstr1);
        }

        bundleInfo.bundle = www.assetBundle;
        
        if (bundleInfo.bundle != null)
        {
            string tempstr1 = string.Empty;
            if (RbDebug._setting._IsDevMode)
                tempstr1 = string.Format("{0} loaded\n", bundleName);

            SendBundleDebugMsgEvent(tempstr1);

            // Unload(false) drops the bundle's data but keeps already-loaded assets. The table
            // bundle is kept because DownloadBundlesByResTable loads from it after this returns.
            if (bundleInfo.BundleName.Contains(ResourceTableBundleName) == false)
            {

                bundleInfo.bundle.Unload(false);
            }

            // This is the only place the completion and batch counters advance.
            _progressWwwList.Remove(www);
            _loadedBundleCount++;
            _curbundleLoadCountAtOnce++;
        }
    }

    /// <summary>
    /// Maps the resource name, lowercased, to its key index and then to a bundle file name. If that
    /// bundle's reference is null, it starts a cache load and reads assetBundle at once without
    /// yielding.
    /// </summary>
    public BundleInfo GetBundleInfo(string resourceName)
    {        
        var compareStr = resourceName.ToLower();
        var index = _resourceTable._bundleResourceKeys.IndexOf(compareStr);
        var bundleFileName = _resourceTable._bundleResourceTable[index]._bundleFileName;

        var bundleInfo = _bundleInfoDict[bundleFileName];
        if (bundleInfo.bundle == null)
        {
            var bundleURL = string.Format("{0}{1}", _bundleDownLoadUrl, bundleInfo.BundleName);
            var www = WWW.LoadFromCacheOrDownload(bundleURL, bundleInfo.version);
            bundleInfo.bundle = www.assetBundle;
        }
        return bundleInfo;
    }

    void OnApplicationQuit()
    {
        if (_bundleInfoDict == null)
            return;

        // Unload(false) keeps assets already loaded from each bundle while freeing the bundle
        // data.
        foreach (var info in _bundleInfoDict.Values)
        {
            if (info.bundle != null)
            {
                info.bundle.Unload(false);
            }
        }
    }

    [Serializable]
    public class BundleInfo
    {
        public string BundleName;
        public int version;
        public AssetBundle bundle;

        public BundleInfo(string bundle_name, int bundle_version)
        {
            BundleName = bundle_name;
            version = bundle_version;
        }
    }

    /// <summary>
    /// When an update is pending, completion means the table has been read and the loaded count has
    /// reached the total. Otherwise the stored flag decides.
    /// </summary>
    private bool AllBundleDownloaded()
    {
        if (NeedUpdateBundleVersion())
        {
            var ret = true;
            if (_bundleInfoDict == null || _bundleInfoDict.Count == 0)
                return false;

            if (_loadedBundleCount < _totalBundleCount)
                ret = false;

            return ret;
        }
        return _allBundleDownloaded;
    }

    /// <summary>
    /// Unloads every loaded bundle except those named in _preloadBundleList, which stay available
    /// for later asset loads.
    /// </summary>
    public void BundleUnload()
    {
        if (_bundleInfoDict == null)
            return;
        foreach (var info in _bundleInfoDict.Values)
        {
            if (info.bundle != null)
            {
                var preindex = _preloadBundleList.FindIndex(
                    temp =>
                        {                                
                            return (info.BundleName == temp);
                        });
                if (preindex == -1)
                    info.bundle.Unload(false);
            }
        }        
    }
    /// <summary>
    /// Any difference counts as an update, including the initial -1 against a real server version.
    /// </summary>
    private bool NeedUpdateBundleVersion()
    {
        if (_curBundleVersion == _serverBundleVersion)
            return false;

        return true;
    }

    /// <summary>
    /// Outside dev mode, an empty message is still sent, so listeners always receive the event.
    /// </summary>
    private void SendBundleDebugMsgEvent(string msg)
    {
        if (RbDebug._setting._IsDevMode == false)
            msg = string.Empty;
        ClCvEventMgr.SendUpdateBundleDebugMsgEvent(new ClCvEventMgr.UpdateBundleDebugMsgEventArgs(msg));
    }

    /// <summary>
    /// Unlike GetBundleInfo, this waits for the cache request before storing the bundle.
    /// </summary>
    public IEnumerator PreloadBundle(string bundleFileName)
    {
        BundleInfo bundleInfo = _bundleInfoDict[bundleFileName];
        if (bundleInfo.bundle == null)
        {
            string bundleURL = string.Format("{0}{1}", _bundleDownLoadUrl, bundleInfo.BundleName);
            WWW www = WWW.LoadFromCacheOrDownload(bundleURL, bundleInfo.version);
            yield return www;
            bundleInfo.bundle = www.assetBundle;
        }
    }
    public void PreloadBundles()
    {
        if (GameOption.Instance._useBundle == false)
            return;

        foreach (var item in _preloadBundleList)
        {
            StartCoroutine(PreloadBundle(item));
        }
    }
    /// <summary>
    /// Opens the store page that matches the configured market, then quits whether or not a page
    /// was opened.
    /// </summary>
    private void HandleClickUpdateBtCb()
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
}
