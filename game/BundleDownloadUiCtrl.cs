/*
 * Drives the screen shown while asset bundles download. Awake fills the static captions and the
 * first tip, Init stores the root controller and installs this object's handlers on ClCvEventMgr,
 * and each tick cycles the tips. Download progress, warnings, debug text and version-check
 * failures then arrive as events that update the gauges and labels. Init must run before Activate
 * or Deactivate, which use the stored init data to pass true or false to the root's SleepModeOff.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class BundleDownloadUiCtrl : UiCtrl
{
    public List<string> _tipCoreCapIdList;

    public LoadingGaugeUiCtrl _loadingGaugeUiCtrl;
    public LoadingGaugeUiCtrl _wwwProgressGaugeUi;
    public UILabel _debugMessage;

    public GameObject _noticeUiGroup;
    public UILabel _msgLb;

    public UILabel _versionCheckingLb;

    public UILabel _warningLb;

    public UILabel _wiFiAnd3gDescLb;

    public UILabel _tipLb;
    /// <summary>
    /// Index into _tipCoreCapIdList of the tip on screen; it starts at 0, so Awake shows the first
    /// tip.
    /// </summary>
    int _selectedTipIndex;

    /// <summary>
    /// Seconds since the tip last changed, compared against _tipChangeSec.
    /// </summary>
    private float _curAccumSec;

    public float _tipChangeSec = 1f;

    BundleDownloadUiInitData _initData;

    private void Awake()
    {
        AwakeUi(UiId.BundleDownloadUi);

        // Dev mode shows Unity cache disk statistics; otherwise the debug label starts empty.
        if (RbDebug._setting._IsDevMode)
        {
            var str = string.Format("cache total space: {0}\ncache free space: {1}\ncache used space: {2}\n",
                                    Caching.maximumAvailableDiskSpace, Caching.spaceFree,
                                    Caching.spaceOccupied);
            _debugMessage.text = str;
        }
        else
        {
            _debugMessage.text = string.Empty;
        }

        NGUITools.SetActive(_noticeUiGroup, false);
        NGUITools.SetActive(_warningLb.gameObject, false);

        _versionCheckingLb.text = CoreCapDbMgr.GetCap("version_checking");

        _wiFiAnd3gDescLb.text = CoreCapDbMgr.GetCap("wi_fi_and_3g_desc");

        if (_tipCoreCapIdList.Count > 0)
        {
            var tipCoreCap = _tipCoreCapIdList[_selectedTipIndex];
            _tipLb.text = CoreCapDbMgr.GetCap(tipCoreCap);

        }
    }

    public override void Init(IUiInitData initData = null)
    {
        base.Init(initData);

        _initData = initData as BundleDownloadUiInitData;

        _loadingGaugeUiCtrl.Init(initData);
        _wwwProgressGaugeUi.Init(initData);

        // Plain assignment replaces whatever handlers were installed before, so the most recently
        // initialized screen receives these events.
        ClCvEventMgr.HandleUpdateBundleDownloadGaugeEvent = HandleUpdateBundleDownloadGaugeEvent;
        ClCvEventMgr.HandleUpdateBundleDebugMsgEvent = HandleUpdateBundleDebugMsgEvent;
        ClCvEventMgr.HandleReqVersionFailEvent = HandleReqVersionFailEvent;
        ClCvEventMgr.HandleWarningBundleDownloadEvent = HandleWarningBundleDownloadEvent;
    }

    public override void Activate()
    {
        base.Activate();

        _initData._rootUiCtrl.SleepModeOff(true);
    }

    public override void Deactivate()
    {
        base.Deactivate();

        GetRootUiCtrl()._loadingBackTx.gameObject.SetActive(false);
        _initData._rootUiCtrl.SleepModeOff(false);
    }

    protected override void UpdateUiPerTick()
    {
        base.UpdateUiPerTick();

        var totalTipsNum = _tipCoreCapIdList.Count;
        if (totalTipsNum <= 0)
        {
            return;
        }

        _curAccumSec += Time.deltaTime;
        // Time left over past the threshold is dropped by resetting to zero. With three tips and 1
        // second, the index goes 0, 1, 2, 0 about once a second.
        if (_curAccumSec >= _tipChangeSec)
        {
            _curAccumSec = 0;
            _selectedTipIndex++;
            if (_selectedTipIndex >= totalTipsNum)
            {
                _selectedTipIndex = 0;
            }

            var tipCoreCap = _tipCoreCapIdList[_selectedTipIndex];
            _tipLb.text = CoreCapDbMgr.GetCap(tipCoreCap);
        }
    }

    void HandleUpdateBundleDownloadGaugeEvent(EventArgs eventArgs)
    {
        var args = eventArgs as ClCvEventMgr.UpdateBundleDownloadGaugeEventArgs;
        // The message goes to one gauge's label, while the load ratio drives the other gauge's
        // slider.
        _loadingGaugeUiCtrl._label.text = args._msg;
        _wwwProgressGaugeUi._slider.sliderValue = args._loadRatio;
    }

    void HandleWarningBundleDownloadEvent(EventArgs eventArgs)
    {
        var args = eventArgs as ClCvEventMgr.WarningBundleDownloadEventArgs;
        NGUITools.SetActive(_warningLb.gameObject, true);
        _warningLb.text = args._msg;
    }

    void HandleUpdateBundleDebugMsgEvent(EventArgs eventArgs)
    {
        // Any debug message also hides the root's loading background texture, as Deactivate does.
        GetRootUiCtrl()._loadingBackTx.gameObject.SetActive(false);
        var args = eventArgs as ClCvEventMgr.UpdateBundleDebugMsgEventArgs;
        _debugMessage.text = args._msg;
    }

    void HandleReqVersionFailEvent(EventArgs eventArgs)
    {
        NGUITools.SetActive(_noticeUiGroup, true);
        var args = eventArgs as ClCvEventMgr.ReqVersionFailEventArgs;
        _msgLb.text = args._msg;
    }

    void HandleClickNoticeUi()
    {
        // Sends the response event for a version failure back through the event manager.
        ClCvEventMgr.SendResVersionFailEvent();
    }
}
