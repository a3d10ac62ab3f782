/*
 * Owns the pop-ups and decides when each appears. Queued pop-ups show one at a time: Update, or
 * the enqueue handler, calls ActivateNextPopUpUi whenever no queued pop-up is current, and each
 * one gets DeactivatePopUpUiCb so that closing it frees the slot for the next. Direct requests and
 * message pop-ups bypass the queue and leave the current id untouched. Handlers registered on the
 * two event managers drive all of this, and the two connecting indicators are created once in Init
 * and reused.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

public class PopUpUiManager : UiCtrl
{
    Queue<PopUpUiData> _activatePopUpUiDataQueue = new Queue<PopUpUiData>();
    /// <summary>
    /// Id of the queued pop-up now on screen, or InvalidId when the queue may advance.
    /// </summary>
    UiId _curActivatedPopUpUiId = UiId.InvalidId;

    void Awake () {
        AwakeUi(UiId.PopUpUi);
    }

    /// <summary>
    /// Polls every frame so that a queue held back by a scene event, or freed by a close, advances
    /// without another enqueue.
    /// </summary>
    void Update ()
    {
        if(_curActivatedPopUpUiId == UiId.InvalidId) {
            ActivateNextPopUpUi();
        }
    }

    public override void Init (IUiInitData initData = null)
    {
        base.Init(initData);

        // The connecting indicators are created only here; their handlers just look them up.
        InstantiateUi(UiId.PopUpUi_ConnectingUi, null, true);
        InstantiateUi(UiId.PopUpUi_SceneConnectingUi, null, true);

        _uiCtrlDic[UiId.PopUpUi_ConnectingUi].Init();
        _uiCtrlDic[UiId.PopUpUi_SceneConnectingUi].Init();

        // Only the scene-connecting indicator starts hidden.
        _uiCtrlDic[UiId.PopUpUi_SceneConnectingUi].Deactivate();
    }

    protected override void InitEventHandler ()
    {
        CvEventMgr.HandleMoveUiEventByPopUpUiMgr = new EventHandlerWithArgs(HandleMoveUiEventByPopUpUiMgr);
        CvEventMgr.HandleDeactiveAllPopUpUiEvent = new EventHandlerWithArgs(HandleDeactiveAllPopUpUiEvent);

        CvEventMgr.HandleActivateQueuedPopUpUiEvent = new EventHandlerWithArgs(HandleActivateQueuedPopUpUiEvent);
        CvEventMgr.HandleActivatePopUpEvent = new EventHandlerWithArgs(HandleActivatePopUpEvent);

        CvEventMgr.HandleActivateSceneConnectingPopUpUiEvent = new EventHandlerWithArgs(HandleActivateSceneConnectingPopUpUiEvent);
        CvEventMgr.HandleDeactivateSceneConnectingPopUpUiEvent = new EventHandlerWithArgs(HandleDeactivateSceneConnectingPopUpUiEvent);

        ClCvEventMgr.HandleActivateConnectingPopUpUiEvent = new EventHandlerWithArgs(HandleActivateConnectingPopUpUiEvent);
        ClCvEventMgr.HandleDeactivateConnectingPopUpUiEvent = new EventHandlerWithArgs(HandleDeactivateConnectingPopUpUiEvent);
        ClCvEventMgr.HandleActivateMsgPopUpUiEvent = new EventHandlerWithArgs(HandleActivateMsgPopUpUiEvent);
    }

    protected override void UninitEventHandler ()
    {
        base.UninitEventHandler();
    }

    public override void Activate ()
    {
        base.Activate();

        // Activating the manager also calls Deactivate on every child it holds.
        foreach(UiCtrl uiCtrl in _uiCtrlDic.Values) {
            uiCtrl.Deactivate();
        }
    }

    public override void Deactivate ()
    {
        foreach(UiCtrl uiCtrl in _uiCtrlDic.Values) {
            uiCtrl.Deactivate();
        }

        base.Deactivate();
    }

    public UiId GetCurActivatePopUpUiId ()
    {
        return _curActivatedPopUpUiId;
    }

    public bool IsActivePopUp ()
    {
        bool ret = false;

        // Entries can be null because a closed pop-up destroys its own game object; the result is
        // true when any live child is active.
        foreach(KeyValuePair<UiId, UiCtrl> keyValue in _uiCtrlDic) {
            if(keyValue.Value == null)
                continue;

            if(keyValue.Value.IsActive()) {
                ret = true;
            }
        }

        return ret;
    }

    public bool IsActivePopUp (UiId uiId)
    {
        bool ret = false;

        if(_uiCtrlDic.ContainsKey(uiId)) {
            UiCtrl uiCtrl = _uiCtrlDic[uiId];

            if(uiCtrl != null) {
                ret = uiCtrl.IsActive();
            }
        }

        return ret;
    }

    void DeactivatePopUpUiCb ()
    {
        // Runs when a queued pop-up closes; the next Update then shows the next entry.
        _curActivatedPopUpUiId = UiId.InvalidId;
    }

    void ActivateNextPopUpUi ()
    {
        if(_activatePopUpUiDataQueue.Count > 0) {
            // Peek, not Dequeue, so the head stays queued when it has to wait.
            PopUpUiData uiData = _activatePopUpUiDataQueue.Peek();

            SceneEventUiNewCtrl sceneEventUiCtrl = GetSceneEventUiCtrl();

            if(sceneEventUiCtrl != null) {
                if(sceneEventUiCtrl.IsDoingSceneEvent(false) ) {
                    // While a scene event is running, an aide notice at the head waits, and
                    // everything queued behind it waits too.
                    if(uiData.GetType () == typeof(AideNoticePopUpUiCtrlData)) {
                        return;
                    }
                }
            }

            uiData = _activatePopUpUiDataQueue.Dequeue();

            // The current id is set after activation and stays set until the pop-up's Deactivate
            // runs the callback.
            ActivatePopUp(uiData._uiId, uiData, DeactivatePopUpUiCb);

            _curActivatedPopUpUiId = uiData._uiId;
        }
    }

    void HandleMoveUiEventByPopUpUiMgr (EventArgs eventArgs)
    {
        if(!IsActive()) {
            Activate();
        }

        // The scene-connecting indicator is skipped so that a scene load in progress stays
        // visible. Every other pop-up is closed, and the queue and current id are cleared, so
        // pending pop-ups are dropped rather than shown later.
        foreach(UiCtrl targetUiCtrl in _uiCtrlDic.Values) {
            if(targetUiCtrl.GetUiId() == UiId.PopUpUi_SceneConnectingUi)
                continue;
            
            if(targetUiCtrl != null) {
                targetUiCtrl.Deactivate();
            }
        }

        _curActivatedPopUpUiId = UiId.InvalidId;
        _activatePopUpUiDataQueue.Clear();
    }

    void HandleDeactiveAllPopUpUiEvent (EventArgs eventArgs)
    {
        if(!IsActive()) {
            Activate();
        }

        // Same steps as the move-UI handler: close everything but the scene-connecting indicator
        // and discard the queue.
        foreach(UiCtrl targetUiCtrl in _uiCtrlDic.Values) {
            if(targetUiCtrl.GetUiId() == UiId.PopUpUi_SceneConnectingUi)
                continue;
            
            if(targetUiCtrl != null) {
                targetUiCtrl.Deactivate();
            }
        }

        _curActivatedPopUpUiId = UiId.InvalidId;
        _activatePopUpUiDataQueue.Clear();
    }

    public Queue<PopUpUiData> GetActivatePopUpUiDataQueue ()
    {
        // Returns the live queue, not a copy, so changes a caller makes affect what is shown next.
        return _activatePopUpUiDataQueue;
    }

    void HandleActivateQueuedPopUpUiEvent (EventArgs eventArgs)
    {
        CvEventMgr.ActivateQueuedPopUpUiEventArgs activateQueuedPopUpUiEventArgs = eventArgs as CvEventMgr.ActivateQueuedPopUpUiEventArgs;

        // Music for the pop-up's id starts when it is enqueued, even if it must wait behind
        // others.
        _activatePopUpUiDataQueue.Enqueue(activateQueuedPopUpUiEventArgs._uiData);
        ClientViewConst._soundMgrCtrl.BgmPlay(activateQueuedPopUpUiEventArgs._uiData._uiId, -1);

        // Shows it at once when nothing queued is on screen, instead of waiting for the next
        // Update.
        if(_curActivatedPopUpUiId == UiId.InvalidId) {
            ActivateNextPopUpUi();
        }
    }

    void HandleActivateConnectingPopUpUiEvent (EventArgs eventArgs)
    {
        // Does nothing when the indicator was never created.
        if(_uiCtrlDic.ContainsKey(UiId.PopUpUi_ConnectingUi)) {
            UiCtrl uiCtrl = _uiCtrlDic[UiId.PopUpUi_ConnectingUi];
            ConnectingUiCtrl connectingUiCtrl = uiCtrl as ConnectingUiCtrl;

            connectingUiCtrl.ActivateAndUpdateUi();
        }
    }

    void HandleDeactivateConnectingPopUpUiEvent (EventArgs eventArgs)
    {
        if(_uiCtrlDic.ContainsKey(UiId.PopUpUi_ConnectingUi)) {
            UiCtrl uiCtrl = _uiCtrlDic[UiId.PopUpUi_ConnectingUi];
            ConnectingUiCtrl connectingUiCtrl = uiCtrl as ConnectingUiCtrl;

            connectingUiCtrl.Deactivate();
        }
    }

    void HandleActivateSceneConnectingPopUpUiEvent (EventArgs eventArgs)
    {
        if(_uiCtrlDic.ContainsKey(UiId.PopUpUi_SceneConnectingUi)) {
            UiCtrl uiCtrl = _uiCtrlDic[UiId.PopUpUi_SceneConnectingUi];
            SceneConnectingUiCtrl connectingUiCtrl = uiCtrl as SceneConnectingUiCtrl;

            connectingUiCtrl.ActivateAndUpdateUi();
        }
    }

    void HandleDeactivateSceneConnectingPopUpUiEvent (EventArgs eventArgs)
    {
        if(_uiCtrlDic.ContainsKey(UiId.PopUpUi_SceneConnectingUi)) {
            UiCtrl uiCtrl = _uiCtrlDic[UiId.PopUpUi_SceneConnectingUi];
            SceneConnectingUiCtrl connectingUiCtrl = uiCtrl as SceneConnectingUiCtrl;

            connectingUiCtrl.Deactivate();
        }
    }

    void HandleActivateMsgPopUpUiEvent (EventArgs eventArgs)
    {
        ClCvEventMgr.ActivateMsgPopUpUiEventArgs activatedMsgPopUpUiEventArgs = eventArgs as ClCvEventMgr.ActivateMsgPopUpUiEventArgs;

        // Message pop-ups show at once with the error text, outside the queue and with no close
        // callback.
        MsgPopUpUiData msgPopUpUiData = new MsgPopUpUiData(UiId.PopUpUi_Msg, activatedMsgPopUpUiEventArgs._errorStr);

        ActivatePopUp(UiId.PopUpUi_Msg, msgPopUpUiData);
    }

    void HandleActivatePopUpEvent (EventArgs eventArgs)
    {
        CvEventMgr.ActivatePopUpEventArgs activatedPopUpEventArgs = eventArgs as CvEventMgr.ActivatePopUpEventArgs;

        // Direct requests skip the queue and are shown at once, even while a queued pop-up is
        // current.
        ActivatePopUp(activatedPopUpEventArgs._popUpUiData._uiId, activatedPopUpEventArgs._popUpUiData);
    }

    void ActivatePopUp (UiId popUpUiId, PopUpUiData popUpUiData, CallbackType cb = null)
    {
        // Every activation runs InstantiateUi, then Init, the data update and
        // ActivateAndUpdateAfterMove in that order; the cast assumes the id maps to a PopUpUiCtrl.
        InstantiateUi(popUpUiId);
        PopUpUiCtrl uiCtrl = _uiCtrlDic[popUpUiId] as PopUpUiCtrl;

        uiCtrl.Init();
        uiCtrl.ActivateAndUpdateUi(popUpUiData, cb);
        uiCtrl.ActivateAndUpdateAfterMove();
    }

    protected override void InitForTest ()
    {
        // Test setup: initialise, then activate, which also hides every child.
        base.InitForTest();

        Init();
        Activate();
    }
}
