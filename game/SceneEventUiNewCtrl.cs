/*
 * Decides when a scene event starts and records when one is cleared. UI move and activate events,
 * and the Notify_* calls from gameplay, all lead to CheckStartSceneEvent. It scans the main event
 * list and then the sub event list of RbSceneEventMgr._setting for the first uncleared event that
 * is bound to the target UI and whose trigger conditions hold. StartSceneEvent then runs as a
 * coroutine: it waits out open pop-ups and hands the event to the command-executing child UI.
 * Clearing is sent through _clCtrl under string keys built here, and its callback shows reward
 * pop-ups one by one before chaining to any following event. Init must run first, because it
 * creates the trigger checker, registers this instance in ClCvCommonInterface and stores the
 * dialogue's base height.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;


public class SceneEventUiNewCtrl : UiCtrl {

    /// <summary>
    /// Main-list index that StartIntroSceneEvent passes to StartSceneEvent.
    /// </summary>
    private const int INTRO_SCENE_EVENT_ID = 0;

    // 画面たち
    public SceneEventCommandExecuteUiCtrl _cmdExecuteUiCtrl;

    /// <summary>
    /// Resource id read by CanActivateAkuratsuTutorialInDnaPvpPageUi to find that event's clear
    /// key, resource path and invoke UI.
    /// </summary>
    public string _dnaPvpPageUiTutorialResId;

    // デュアルチュートリアル用
    public string _dualTutoLastResId;
    public string _dualTutoBattleEnterResId;
    /// <summary>
    /// Resource ids treated as one group by CheckSceneEventClear: when a skipped event's key
    /// matches any entry, every uncleared key in this list is cleared together.
    /// </summary>
    public string[] _dualTutoResIdList;

    // トリガーチェック型
    private SceneEventTriggerChecker _triggerChecker;

    // ユーザインタラクションを避ける状態かどうか
    private bool _isProhibitUiInteraction;

    /// <summary>
    /// Dialogue Y position captured once in Init, before any offset is applied, so each
    /// StartSceneEvent computes its position from this base and the intro shift of 73 never
    /// accumulates across runs.
    /// </summary>
    private float _origDialougeUiPosY;
    /// <summary>
    /// OnSceneEventEnd resets both flags to false.
    /// </summary>
    public bool _isAkuratsuTutorial;
    public bool _isDoingAlloutTutorial;

    private InviteScene_Native_Plugin _inviteScenePlugin;

    // 計測データ
    private SceneEventActionData _actionData;

    // シーンイベントのクリアキー
    public static string sceneEventKey_prefix = "scene_evt_";
    /// <summary>
    /// These equal GetSceneEventKey(0, 0, 0) and GetSceneEventKey(0, 0, 1); ClearSceneEvent returns
    /// early for them, so they are never sent to _clCtrl.
    /// </summary>
    private static string sceneEvent_Intro = "scene_evt_0_0_0";
    private static string sceneEvent_Intro_2 = "scene_evt_0_0_1";
    public static string sceneEvent_Sub = "scene_evt_sub_";


    #region // Awake / OnDestroy

    #endregion // Awake / OnDestroy


    #region // Init / Activate
    // イベント描画用のステートマシン（？）をセットアップ
    public override void Init( IUiInitData initData = null ) {
        base.Init( initData );

        // The owner is set before the child's own Init runs, and the child starts inactive; that
        // inactive state is what lets CheckStartSceneEvent look for a new event at all.
        _cmdExecuteUiCtrl.SetOwner( this );
        _cmdExecuteUiCtrl.gameObject.SetActive( false );

        _triggerChecker = new SceneEventTriggerChecker();

        // Publishes this instance through a static field, so whichever instance ran Init last is
        // the one reachable there.
        ClCvCommonInterface._sceneEvtUiCtrl = this;

        _cmdExecuteUiCtrl.Init();

        // Read after the child's Init, so the base height is taken from the child as Init left it.
        _origDialougeUiPosY = this._cmdExecuteUiCtrl._dialougeUi.transform.localPosition.y;
    }

    protected override void InitEventHandler() {
        base.InitEventHandler();

        // Subscribes to screen moves; the matching unsubscribe is not done in this class.
        CvEventMgr.HandleMoveUiEvent += HandleMoveUiEvent;
    }

    // 画面移動イベントの移動先をUIアクティベートイベントの受け皿へ
    private void HandleMoveUiEvent( object eventSender, System.EventArgs eventArgs ) {
        // Casts the args and reads the target UI id, so every sender of this event must pass a
        // MoveUiEventArgs; any other type gives a null cast and a NullReferenceException.
        HandleActivateUiEvent( ( eventArgs as CvEventMgr.MoveUiEventArgs )._uiId );
    }

    // この画面含めて子窓を描画
    // イベントIDによって内容を切り替える
    private void UpdateUiBySceneEventId( long sceneEventId, CallbackType deactivateCb ) {
    }

    private void InitOnStart() {

    }

    // シーンイベント実行中か
    public bool IsDoingSceneEvent( bool ignoreUiActive = false ) {
        // A scene event counts as running only when the child has both a current event and a
        // current command, and, unless ignoreUiActive is true, the child's GameObject is also
        // active in the hierarchy.
        bool ret = false;
        RbSceneEvent curSceneEvt = _cmdExecuteUiCtrl.GetCurrrentSceneEvent();
        RbCommand curCmd = _cmdExecuteUiCtrl.GetCurrentCommand();
        if( curSceneEvt != null && curCmd != null ) {
            ret = true;
        }

        if( !ignoreUiActive && !_cmdExecuteUiCtrl.gameObject.activeInHierarchy ) {
            ret = false;
        }

        return ret;
    }
    #endregion // Init / Activate


    #region // Update / LateUpdate
    #endregion // Update / LateUpdate


    #region // Deactivate
    #endregion // Deactivate


    #region // Handle UI Event
    #endregion // Handle UI Event


    #region // Handle OtherUI Event
    #endregion // Handle OtherUI Event



    // 外部からシーンイベントを起動するはあんまりない
    // 既存モジュールから、既存の特殊シーンイベントを起動する
    public void StartIntroSceneEvent( CallbackType deactivateCb ) {
        // Rebuilds the event list from a fresh WorldData before the intro starts, so the main-list
        // index 0 below refers to that rebuilt list.
        RbSceneEventMgr._setting.InitEventList( new WorldData() );
        // sceneEvt is null here, so IsPopUpUiActivated returns false and the intro starts without
        // waiting for pop-ups.
        StartCoroutine( StartSceneEvent( INTRO_SCENE_EVENT_ID, null, deactivateCb, true ) );
    }


    #region // シーンイベント実行・更新

    // シーンイベントの実行
    private IEnumerator StartSceneEvent( int sceneEventId, RbSceneEvent sceneEvt,
                                        CallbackType deactivateCb, bool isIntroScene = false, bool isSubEvent = false ) {

        // 実行開始時に処理
        this.InitOnStart();

        // Closes the aide notice pop-up if it is the current child of the pop-up manager, so it
        // does not sit over the event's dialogue.
        PopUpUiManager popUpUiMgr = GetRootUiCtrl()._popUpUiSlot.GetComponentInChildren<PopUpUiManager>();
        if( popUpUiMgr != null ) {
            UiCtrl aideNoticeUi = popUpUiMgr.GetChildUiCtrl( UiId.PopUpUi_AideNoticePopUpUi );
            if( aideNoticeUi != null && aideNoticeUi.GetType() == typeof( AideNoticePopUpUiCtrl ) ) {
                aideNoticeUi.Deactivate();
            }
        }

        // Example: with a stored base Y of 100, an intro run places the dialogue at 27 and any
        // other run places it at 100; X and Z are kept.
        float dilgUiPosY = _origDialougeUiPosY;
        Vector3 dlgUiPos = this._cmdExecuteUiCtrl._dialougeUi.transform.localPosition;

        if ( isIntroScene  ) {
            dilgUiPosY -= 73f;                                          // フッターと被らないように下にこんもり
        }
        this._cmdExecuteUiCtrl._dialougeUi.transform.localPosition = new Vector3( dlgUiPos.x, dilgUiPosY, dlgUiPos.z );

        // -1 is passed on when no debug start command is set; a debug value of 0 or more replaces
        // it only while debug mode is on.
        int startCommandId = -1;
        // デバッグ用
        if( RbDebug._setting._isDebug && RbDebug._setting._startCommandId >= 0 ) {
            startCommandId = RbDebug._setting._startCommandId;
        }

        // ここから、ポップアップ来てたらここで待つ
        while( IsPopUpUiActivated( sceneEvt ) ) {
            yield return null;
        }

        // Reached once no pop-up is current or queued. The coroutine yields one frame per check,
        // so the event waits for as long as pop-ups keep arriving.
        if( !this._cmdExecuteUiCtrl.gameObject.activeInHierarchy ) {
            this._cmdExecuteUiCtrl.gameObject.SetActive( true );
        }

        // Hands over the event id, the callback, the start command and the sub-event flag; the
        // child runs the commands from here on.
        this._cmdExecuteUiCtrl.UpdateAndActivate( sceneEventId, deactivateCb, startCommandId, isSubEvent );
    }

    // このUiに来る前に、他のUIにおトラれているか
    private bool IsPopUpUiActivated( RbSceneEvent sceneEvt ) {
        // Returns true when a pop-up is showing or queued, but false when the showing pop-up is
        // the event's own invokeUi, because such a window may sit inside an event for server
        // exchange. Always false when sceneEvt is null.
        bool ret = false;

        if( sceneEvt != null ) {
            RootUiCtrl rootUi = GetRootUiCtrl();
            if( rootUi != null ) {
                PopUpUiManager popUpUiMgr = rootUi._popUpUiSlot.GetComponentInChildren<PopUpUiManager>();
                if( popUpUiMgr != null ) {
                    UiId curPopUpUiId = popUpUiMgr.GetCurActivatePopUpUiId();
                    if( curPopUpUiId != UiId.InvalidId || popUpUiMgr.GetActivatePopUpUiDataQueue().Count > 0 ) {
                        ret = true;
                    }

                    // The resource lookup uses the event object's name, so resource ids must match
                    // the asset names.
                    SceneEventResDbData sceneEventResDb = SceneEventResDbMgr.Instance.GetSceneEventResDb( sceneEvt.name );
                    if( curPopUpUiId == sceneEventResDb.invokeUi ) {
                        // イベント内でServerへやり取りのために窓が挟まるケース
                        ret = false;
                    }
                }
            }
        }

        return ret;
    }


    /// <summary>
    /// True only when the root UI and its bottom menu exist and the menu pop-up is active;
    /// CheckStartSceneEvent skips all triggering in that case.
    /// </summary>
    private bool IsMenuPopupActivated() {
        RootUiCtrl rootUi = GetRootUiCtrl();
        if( rootUi != null ) {
            BottomMenuUiCtrl menuUi = rootUi._bottomMenuUiCtrl;
            if( menuUi != null ) {
                if( rootUi.IsActivePopUpUi( UiId.PopUpUi_MenuPopUpUi ) ) {
                    return true;
                }
            }
        }

        return false;
    }

    public void OnSceneEventEnd( bool cleared, bool isProcessingServerReward ) {
        _isDoingAlloutTutorial = false;
        _isAkuratsuTutorial = false;
    }


    // 次に繋がるシーンイベントの存在チェック
    // FollowingSceneEvent
    // SceneEventMgrSetting側もシーンイベントを読みに行っているが
    // SceneEvent側は一個ずつ読みに行くから動態チェックしたい
    public bool CheckFollowingSceneEvent(RbSceneEvent sceneEvt) {
        // Starts the chained event only when one is set and it is not flagged donActivate. The
        // following event's id and main or sub list are resolved from the setting, and the caller
        // learns from the return value whether a chain began.
        if( sceneEvt != null && sceneEvt.followingSceneEvent != null 
            && !sceneEvt.followingSceneEvent.donActivate
            ) {
            bool isSub = false;
            // The event object is passed to StartSceneEvent along with its id, so the pop-up wait
            // in IsPopUpUiActivated applies to chained events.
            int followingEventId = RbSceneEventMgr._setting.GetSceneEventId( sceneEvt.followingSceneEvent, out isSub );
            StartCoroutine( StartSceneEvent( followingEventId, sceneEvt.followingSceneEvent, null, false, isSub ) );

            return true;
        }

        return false;
    }
    #endregion

    #region // デバッグ・出力用

    #endregion



    #region // シーンイベントから呼ばれるユーティリティ系メソッド

    // パスの値はシーンイベントから取得する
    public static string GetPortraitPath(
                        SpeakerSide speakerSide, SpeakerType speakerType,
                        int speakerId, int expressionId, out float posOffset) {
        // The offset stays 0 unless the speaker is Misc, is found, and is on the LEFT or RIGHT
        // side; unknown types return an empty path.
        posOffset = 0f;
        string portraitName = string.Empty;

        switch( speakerType ) {
        case SpeakerType.Leader:
            LeaderDataCv leaderData = ClCvCommonInterface.Instance._clCtrl.GetLeaderDataCv();
            CostumeDbData costumeDbData = CostumeDbMgr.Instance.GetCostumeDbData( leaderData._costumeId, leaderData._leaderId );
            portraitName = costumeDbData.illustPath;
            break;

        case SpeakerType.Aide:
            LeaderDataCv leaderCvData = ClCvCommonInterface.Instance._clCtrl.GetLeaderDataCv();
            LeaderDbData leaderDbData = LeaderDbMgr.Instance.GetLeaderDbData( leaderCvData._leaderId );
            AideDbData aideDbData = AideDbMgr.Instance.GetAideDataDb( leaderDbData.kaizinType );
            // expressionId is 1-based. Example: id 2 with three expressions uses entry index 1; id
            // 0, a negative id or any id above the count falls back to the aide's default
            // illustPath.
            if( 1 <= expressionId && expressionId <= aideDbData.expressionList.Count ) {
                portraitName = aideDbData.expressionList[expressionId - 1].illustSpName;
            } else {
                portraitName = aideDbData.illustPath;
            }
            break;

        case SpeakerType.Kaizin:
            KaizinCardDbData kaizinCardDbData = KaizinCardDbMgr.Instance.GetKaizinCardDbData( speakerId );
            portraitName = kaizinCardDbData.illustPath;
            break;

        case SpeakerType.Enemy:
            EnemyDbData enemyDbData = EnemyDbMgr.Instance.GetEnemyDbData( speakerId );
            portraitName = enemyDbData.illustPath;
            break;

        // Misc is the only case that checks for a missing record; it then returns an empty path
        // and a 0 offset.
        case SpeakerType.Misc:
            SpeakerDbData miscDbData = SpeakerDbMgr.Instance.GetSpeakerDataDb( speakerId );
            if( miscDbData != null ) {
                portraitName = miscDbData.illustSpPath;

                if( speakerSide == SpeakerSide.LEFT ) {
                    posOffset = miscDbData.leftPosOffset;
                } else if( speakerSide == SpeakerSide.RIGHT ) {
                    posOffset = miscDbData.rightPosOffset;
                }
            }

            break;
        }

        return portraitName;
    }

    // 名前だけを取り出すらしい
    public static string GetSpeakerName( SpeakerType speakerType, int speakerId, KaizinType leaderKaizinType, bool skipLeaderName=false ) {
        // Returns an empty name for unknown types, for a Misc speaker that is missing or has an
        // empty name caption id, and for Leader when skipLeaderName is true.
        string speakerName = string.Empty;

        switch( speakerType ) {
        case SpeakerType.Leader:
            if ( !skipLeaderName ) {
                // The name is written only from inside the response callback, so the returned
                // value reflects whatever the callback has assigned by the time this method
                // returns.
                CvEventMgr.SendReqPlayerNameEvent( null, ( eventArgs ) => {
                    CvEventMgr.ResPlayerNameEventArgs args = eventArgs as CvEventMgr.ResPlayerNameEventArgs;
                    speakerName = args._playerName;
                } );
            }
            break;

        case SpeakerType.Aide:
            AideDbData aideDbData = AideDbMgr.Instance.GetAideDataDb( leaderKaizinType );
            speakerName = CapDbMgr.GetCap( aideDbData.nameCapId );
            break;

        case SpeakerType.Kaizin:
            KaizinCardDbData kaizinCardDbData = KaizinCardDbMgr.Instance.GetKaizinCardDbData( speakerId );
            speakerName = CapDbMgr.GetCap( kaizinCardDbData.nameCapId );
            break;

        case SpeakerType.Enemy:
            EnemyDbData enemyDbData = EnemyDbMgr.Instance.GetEnemyDbData( speakerId );
            speakerName = CapDbMgr.GetCap( enemyDbData.nameCapId );
            break;

        case SpeakerType.Misc:
            SpeakerDbData miscDbData = SpeakerDbMgr.Instance.GetSpeakerDataDb( speakerId );
            if( miscDbData != null && miscDbData.nameCapId != string.Empty ) {
                speakerName = CapDbMgr.GetCap( miscDbData.nameCapId );
            }
            break;
        }

        return speakerName;
    }

    #endregion


    // UIのActiveイベント関連の発行
    #region // 発火箇所からのイベント関連の発行

    // UIアクティベートイベントの受け皿メソッド
    public void HandleActivateUiEvent( UiId uiId ) {
        // Titleシーンへの移動イベントが取れたかもしれないが
        // Titleシーンのイベントは今のところなし
        // Invalidは遷移先UI無しだが怒られないように
        if( uiId == UiId.TitleSceneUi || uiId == UiId.InvalidId ) {
            return;
        }

        // SceneEventの検証処理をはるぅ
        CheckStartSceneEvent( uiId );
    }


    /// <summary>
    /// Does nothing when debug mode disables scene events, when no setting is loaded or when the
    /// menu pop-up is open. The action data is still reset at the end when no event starts, but not
    /// on those early returns.
    /// </summary>
    private void CheckStartSceneEvent(UiId moveUiId, SceneEventTriggerCondition compareCondition = null) {
        if ( RbDebug._setting._isDebug && !RbDebug._setting._isEnableSceneEvent ) {
            return;
        }

        if( RbSceneEventMgr._setting == null ) {
            return;
        }

        // ポップアップメニュー開いてる最中はシーンイベント起動しないように
        if( IsMenuPopupActivated() ) {
            return;
        }


        // シーンイベント起動チェック
        int invokeEventId = -1;
        bool isEvtActive = false;

        int areaIndex = RbSceneEventMgr._setting._currentAreaIndex;
        int stageIndex = RbSceneEventMgr._setting._currentStageIndex;

        bool isSub = false;
        RbSceneEvent evt = null;
        // A new event is looked for only when the command UI is inactive, that is, when no event
        // is showing.
        if( !_cmdExecuteUiCtrl.gameObject.activeInHierarchy ) {
            // In debug test mode one chosen id replaces the normal scan, read from the main list
            // or, in the next branch, the sub list; cleared state and invoke UI are not checked
            // there.
            if ( RbDebug._setting._isDebug && RbDebug._setting._testSceneEvent ) {
                // 開始イベント指定
                evt = RbSceneEventMgr._setting.GetSceneEvent( RbDebug._setting._startSceneEventId, false );
                if( CanActivateSceneEvent( evt, moveUiId, compareCondition ) ) {
                    isEvtActive = true;
                    invokeEventId = RbDebug._setting._startSceneEventId;
                }


            } else if ( !isEvtActive && RbDebug._setting._isDebug && RbDebug._setting._testSubSceneEvent ) {
                // 開始イベント指定
                evt = RbSceneEventMgr._setting.GetSceneEvent( RbDebug._setting._startSceneEventId, true );
                if( CanActivateSceneEvent( evt, moveUiId, compareCondition ) ) {
                    isEvtActive = true;
                    invokeEventId = RbDebug._setting._startSceneEventId;
                    isSub = true;
                }
            } else {
                // 順繰りに
                // メインシーンイベント

                List<string> evtList = RbSceneEventMgr._setting.GetEventList();
                // Main events are tried in list order; the first one bound to this UI, not yet
                // cleared under the current area and stage, and passing CanActivateSceneEvent
                // wins, so earlier list entries take priority.
                for( int i = 0; i < evtList.Count; i++ ) {
                    string evtName = evtList[i];

                    // The list index doubles as the event id, so the clear key for index 2 in area
                    // 1, stage 0 is "scene_evt_1_0_2".
                    if( IsSatisfiedInvokeUi( evtName, moveUiId ) && !IsSceneEventCleared( areaIndex, stageIndex, i ) ) {
                        evt = RbSceneEventMgr._setting.GetSceneEvent( i, false );
                        if( CanActivateSceneEvent( evt, moveUiId, compareCondition ) ) {
                            isEvtActive = true;
                            invokeEventId = i;
                            break;
                        }
                    }
                }

                // サブ起動
                if( !isEvtActive ) {
                    // Sub events are tried only when no main event qualified, and their clear keys
                    // do not depend on area or stage.
                    evtList = RbSceneEventMgr._setting.GetSubEventList();
                    for( int i = 0; i < evtList.Count; i++ ) {
                        string evtName = evtList[i];
                        if( IsSatisfiedInvokeUi( evtName, moveUiId ) && !IsSubSceneEventCleared( i ) ) {
                            evt = RbSceneEventMgr._setting.GetSceneEvent( i, true );
                            if( evt != null && CanActivateSceneEvent( evt, moveUiId, compareCondition ) ) {
                                isEvtActive = true;
                                invokeEventId = i;
                                isSub = true;
                                break;
                            }
                        }
                    }
                }
            }
        }

        if( isEvtActive ) {
            StartCoroutine( StartSceneEvent( invokeEventId, evt, null, false, isSub ) );
        }

        // Any recorded measurement is dropped on every check that passes the early returns,
        // whether or not an event started.
        ResetSceneEventActionData();
    }

    // シーンイベント起動可能オブジェクトの検索用
    // 起動箇所で紐づいているニキだけ起動
    private bool IsSatisfiedInvokeUi( string eventResId, UiId moveUiId ) {
        // Looks up the resource record by name and compares its invokeUi with the target screen;
        // nothing else is checked here.
        SceneEventResDbData sceneEventResDb = SceneEventResDbMgr.Instance.GetSceneEventResDb( eventResId );

        bool isUiIdSatisfied = sceneEventResDb.invokeUi == moveUiId;
        if( !isUiIdSatisfied ) {
            return false;
        }

        return true;
    }


    // シーンイベント実行判定部分
    private bool CanActivateSceneEvent( RbSceneEvent evt, UiId moveUiId, SceneEventTriggerCondition compareCondition ) {
        // Events flagged donActivate never start; this is checked again in the final result.
        if( evt == null || evt.donActivate ) {
            return false;
        }

        // コンボ状態のオートコントロールでは実行しない
        SlotMachControlType controlType = ClCvCommonInterface.Instance._clCtrl.GetSlotMachControlType();
        // Events flagged donActivateInAutoControl are blocked while the slot machine control type
        // is Auto.
        if( evt.donActivateInAutoControl && controlType == SlotMachControlType.Auto ) {
            return false;
        }

        bool isSatisfiedCondition = false;
        bool isSatisfiedMoreCondition = true;
        bool isStageTypeContained = false;

        // Without a comparison condition the event's own trigger is checked directly; with one, as
        // the Notify_* methods supply, the trigger is matched against it.
        if( compareCondition == null ) {
            isSatisfiedCondition = _triggerChecker.CheckAdditionalCondition(evt.triggerCondition.additionalCondition, 
                evt.triggerCondition.argInteger, evt.triggerCondition.argString );

        } else {
            isSatisfiedCondition = _triggerChecker.CheckAdditionalConditionByComparison( evt.triggerCondition, compareCondition );
        }

        // チェック
        if( isSatisfiedCondition && evt.moreConditionList != null && evt.moreConditionList.Count > 0 ) {
            // Every extra condition must hold: the loop stops at the first failure. Whether any of
            // them is a STAGE_TYPE condition is recorded for the MissionSelectUi rule below.
            foreach( SceneEventMoreTriggerCondition moreCondition in evt.moreConditionList ) {
                if( moreCondition.additionalCondition == SceneEventAdditonalTriggerCondition.STAGE_TYPE ) {
                    isStageTypeContained = true;
                }

                isSatisfiedMoreCondition = _triggerChecker.CheckAdditionalCondition(moreCondition.additionalCondition,
                                                                                moreCondition.argInteger, moreCondition.argString);
                // 足し算じゃなく、掛け算
                if( !isSatisfiedMoreCondition ) {
                    break;
                }
            }
        }

        // ミッションセレクト画面起動時で
        // シーンイベント側の種別指定が無い時はバトルでの起動に限定する
        if( isSatisfiedCondition && isSatisfiedMoreCondition
            && !isStageTypeContained 
            && moveUiId == UiId.MissionSelectUi && !ClCvCommonInterface.Instance._clCtrl.IsStageType(0) ) {

            // On MissionSelectUi, an event with no STAGE_TYPE condition is refused unless the
            // current stage type is 0.
            isSatisfiedCondition = false;
        }


        bool isActive = isSatisfiedCondition && isSatisfiedMoreCondition
                        && !evt.donActivate;

        return isActive;
    }


    // すでにクリアされてるやつがキックされることがある対策
    public void CheckSceneEventClear( int sceneEventId, bool isSubEvent=false, bool isSkipped=false ) {
        RbSceneEvent evt = RbSceneEventMgr._setting.GetSceneEvent( sceneEventId, isSubEvent );
        // Events with notClearType set are never marked cleared, and neither are their preceding
        // events through this call.
        if( evt != null && !evt.notClearType ) {

            // デュアルチュートリアルの場合で、スキップ発生時は必要分をフラグ立てする
            if( isSkipped ) {
                bool isDualTuto = false;
                // Decides whether the skipped event belongs to the dual tutorial group by
                // comparing clear keys.
                foreach( string resId in _dualTutoResIdList ) {
                    SceneEventResDbData resData = SceneEventResDbMgr.Instance.GetSceneEventResDb( resId );
                    if( resData.sceneEventKey == evt.sceneEventKey ) {
                        isDualTuto = true;
                        break;
                    }
                }

                if( isDualTuto ) {
                    // Only the first uncleared key's callback receives the event. Example: with
                    // keys A, B and C where A is already cleared, B is cleared with the event and
                    // C with null, so CheckFollowingSceneEvent runs once and returns false for C.
                    bool followUpPending = true;
                    foreach( string resId in _dualTutoResIdList ) {
                        SceneEventResDbData resData = SceneEventResDbMgr.Instance.GetSceneEventResDb( resId );
                        if( !ClCvCommonInterface.Instance._clCtrl.IsClearedSceneEvent( resData.sceneEventKey ) ) {
                            // Each key is cleared with the skipped event passed along, but only
                            // the first key's reward callback receives it for the follow-up check.
                            bool runFollowUp = followUpPending;
                            followUpPending = false;
                            // runFollowUp is a fresh local on each pass, so every lambda keeps the
                            // value that was current when it was created.
                            ClCvCommonInterface.Instance._clCtrl.ClearSceneEvent( evt, resData.sceneEventKey,
                                ( rewardIdList, clearedEvent ) => HandleClearSceneEvent( rewardIdList, runFollowUp ? clearedEvent : null ) );
                        }
                    }
                    // For the dual tutorial group, normal clearing and preceding-event clearing
                    // are both skipped.
                    return;
                }
            }

            // Main events are keyed by the current area and stage, while sub events are keyed by
            // id alone.
            if( !isSubEvent ) {
                int areaIndex = RbSceneEventMgr._setting._currentAreaIndex;
                int stageIndex = RbSceneEventMgr._setting._currentStageIndex;
                ClearSceneEvent( areaIndex, stageIndex, sceneEventId, evt.name );
            } else {
                ClearSubSceneEvent( sceneEventId );
            }


            // 先行するシーンイベントがあれば連鎖的にクリア
            if( evt.precedingSceneEventList != null ) {
                int precEventId = -1;
                bool isSubPrecEvt = false;

                foreach( RbSceneEvent precEvt in evt.precedingSceneEventList ) {
                    precEventId = RbSceneEventMgr._setting.GetSceneEventId( precEvt, out isSubPrecEvt );
                    // Preceding events that resolve to a negative id are skipped. The recursive
                    // call uses isSkipped false, so the dual tutorial handling applies only to the
                    // event passed in from outside.
                    if( precEventId >= 0 ) {
                        // ひっくりかえる
                        CheckSceneEventClear( precEventId, isSubPrecEvt );
                    }
                }
            }
        }
    }

    // バトルに負けた時の発行
    public void NotifyLoseBossBattle() {
        // Runs the standard trigger scan for the battle result pop-up, with a MISC condition to
        // compare against each event's trigger.
        SceneEventTriggerCondition compareCondition = new SceneEventTriggerCondition();
        compareCondition.additionalCondition = SceneEventAdditonalTriggerCondition.MISC;
        compareCondition.argString = "boss_battle_lost";
        CheckStartSceneEvent( UiId.PopUpUi_BattleResult, compareCondition );
    }

    /// <summary>
    /// A message count takes priority over a gift count. When both are 0 the condition is still
    /// sent, with no argString set.
    /// </summary>
    public void NotifyCommunityUpdate( int msgCount, int giftCount ) {
        SceneEventTriggerCondition compareCondition = new SceneEventTriggerCondition();
        compareCondition.additionalCondition = SceneEventAdditonalTriggerCondition.MISC;

        if( msgCount > 0 ) {
            compareCondition.argString = "message_exists";
        } else if( giftCount > 0 ) {
            compareCondition.argString = "gift_exists";
        }

        CheckStartSceneEvent( UiId.HomeUi, compareCondition );
    }

    // シーンイベントの一時停止→再開用
    public void NotifyIndicateTargetClicked( SceneEventIndicatedTargetId targetId ) {
        RbCommand curCmd = _cmdExecuteUiCtrl.GetCurrentCommand();
        // The paused command resumes only when it is a UI_INDICATE command whose target id matches
        // the clicked target; other clicks are ignored.
        if( curCmd != null && curCmd.type == RbCmdType.UI_INDICATE ) {
            var indicitateInfo = curCmd.indicateInfo;
            if( indicitateInfo.targetId == targetId ) {
                _cmdExecuteUiCtrl.CompleteWaitCmdEndCondition_UiIndicate( true );
            }
        }
    }

    // スロットが回転し終えた際の発行
    public void NotifyAllSlotListStopped() {
        RbCommand curCmd = _cmdExecuteUiCtrl.GetCurrentCommand();
        // Advances the event only when the current command is MISSION_BATTLE.
        if( curCmd != null && curCmd.type == RbCmdType.MISSION_BATTLE ) {
            _cmdExecuteUiCtrl.ProgressCommand();
        }
    }


    public void NotifyAllSlotListStoppedAfterEffect() {
        // 一旦なし
    }


    public void NotifyHomeUiActivate_Post() {
    }


    #region // サインイベント起動・チュートリアル用サインなど

    /// <summary>
    /// This method and the next two differ only in the MISC string they send to the trigger scan
    /// for MissionUi.
    /// </summary>
    public void Notify_SignEvent() {
        SceneEventTriggerCondition compareCondition = new SceneEventTriggerCondition();
        compareCondition.additionalCondition = SceneEventAdditonalTriggerCondition.MISC;
        compareCondition.argString = "sign_event";
        CheckStartSceneEvent( UiId.MissionUi, compareCondition );
    }


    // マキシマムルーレット発生
    public void Notify_MaximumModeEvent() {
        SceneEventTriggerCondition compareCondition = new SceneEventTriggerCondition();
        compareCondition.additionalCondition = SceneEventAdditonalTriggerCondition.MISC;
        compareCondition.argString = "maximum_mode";
        CheckStartSceneEvent( UiId.MissionUi, compareCondition );
    }


    // 3リール目にしかかかっていないボーナスパネル発生
    public void Notify_ThirdReelEvent() {
        SceneEventTriggerCondition compareCondition = new SceneEventTriggerCondition();
        compareCondition.additionalCondition = SceneEventAdditonalTriggerCondition.MISC;
        compareCondition.argString = "third_reel";
        CheckStartSceneEvent( UiId.MissionUi, compareCondition );
    }

    #endregion

    #endregion



    #region // 他のUIから参照される系

    // チュートリアル中判定
    public bool IsDoingTutorial() {
        int sceneEventId = _cmdExecuteUiCtrl.GetCurrentSceneEventId();

        // True only while an event is running in area 0, stage 0, with the current event id inside
        // the inclusive tutorial range from the setting.
        return IsDoingSceneEvent() && RbSceneEventMgr._setting._currentAreaIndex == 0 && RbSceneEventMgr._setting._currentStageIndex == 0
            && RbSceneEventMgr._setting._tutorialStardSceneEvtId <= sceneEventId && sceneEventId <= RbSceneEventMgr._setting._tutorialLastSceneEvtId
            ;

    }


    // ボタンが外部から指定されていた場合のステージセレクト側のインジケータウィンドウを取る
    public SceneEventIndicatedTarget GetCurrentIndicateTarget( out bool isButton ) {
        isButton = false;

        RbCommand curCmd = _cmdExecuteUiCtrl.GetCurrentCommand();
        if( curCmd != null && curCmd.type == RbCmdType.UI_INDICATE ) {

            SceneEventIndicatedTarget ret =  RbSceneEventMgr._setting.GetIndicateTarget( curCmd.indicateInfo.targetId, curCmd.indicateInfo.hasItemId );
            // isButton is copied from the command only when the setting resolves a target;
            // otherwise it stays false.
            if( ret != null ) {
                isButton = curCmd.indicateInfo.isButton;
            }

            return ret;
        }

        return null;
    }

    // ミッションバトルで調整してるっぽいコマンド情報のゲッター
    public RbCmdMissionBattleInfo GetCmdMissionBattleInfo() {
        RbCommand curCmd = _cmdExecuteUiCtrl.GetCurrentCommand();
        // Returns the mission battle info of whatever command is current, or null when there is
        // none.
        if( curCmd != null ) {
            return curCmd.missionBattleInfo;
        }

        return null;
    }

    // スキップ管理
    public bool IsSkipButton( GameObject go ) {
        // Matches the given object against the child's skip button by reference.
        return _cmdExecuteUiCtrl._skipBt.gameObject == go;
    }

    // 次回スーパースロットタイムボーナスの兼ね合い
    // スーパースロットタイムボーナスチュートリアルがクリアされているか
    public bool IsAlloutTutorialCleared() {
        bool ret = false;
        // Cleared state is read from the player's data under the allout event's resource key.
        SceneEventResDbData resDb = SceneEventResDbMgr.Instance.GetSceneEventResDb( RbSceneEventMgr._setting._alloutSceneEventResId );
        ret = ClCvCommonInterface.Instance._clCtrl.IsClearedSceneEvent( resDb.sceneEventKey );

        return ret;
    }

    /// <summary>
    /// These two methods read and write a flag that is stored on the child UI.
    /// </summary>
    public bool LastButtonIndicatorTriggered() {
        return _cmdExecuteUiCtrl._lastButtonIndicatorTriggered;
    }

    public void SetLastButtonIndicatorTriggered( bool b ) {
        _cmdExecuteUiCtrl._lastButtonIndicatorTriggered = b;
    }


    // dnaチュートリアルでDNAPVP促すやつ用に
    public bool CanActivateAkuratsuTutorialInDnaPvpPageUi() {
        SceneEventResDbData dnaResDb = SceneEventResDbMgr.Instance.GetSceneEventResDb( _dnaPvpPageUiTutorialResId );

        // クリアされてなけりゃ起動するよ
        bool isCleared = ClCvCommonInterface.Instance._clCtrl.IsClearedSceneEvent( dnaResDb.sceneEventKey );
        if( !isCleared ) {
            // クリアされていないなら、見に行く
            RbSceneEvent sceneEvt = RbResources.Instance.Load( dnaResDb.fullPath, typeof( RbSceneEvent ) ) as RbSceneEvent;

            return CanActivateSceneEvent( sceneEvt, dnaResDb.invokeUi, null );
        }

        return false;
    }

    #endregion



    // プレイヤーデータから見る動的な処理
    #region // サーバー仕様・プレイヤーデータの向こうの情報

    // シーンイベント：メインシーンイベントから呼ばれるようにオーバーロードを用意
    public static string GetSceneEventKey( int areaIndex, int stageIndex, int sceneEventId ) {
        // Example: area 2, stage 5, event 3 gives "scene_evt_2_5_3".
        return sceneEventKey_prefix + areaIndex.ToString() + "_" + stageIndex.ToString() + "_" + sceneEventId.ToString();
    }

    // クリア判定
    public static bool IsSceneEventCleared( int areaIndex, int stageIndex, int sceneEventId ) {
        string key = GetSceneEventKey( areaIndex, stageIndex, sceneEventId );
        return ClCvCommonInterface.Instance._clCtrl.IsClearedSceneEvent( key );
    }

    // クリア情報の登録
    public void ClearSceneEvent( int areaIndex, int stageIndex, int sceneEventId, string sceneEventObjName ) {
        string key = GetSceneEventKey( areaIndex, stageIndex, sceneEventId );

        // 最初期のイベントは保存しない
        if( key == sceneEvent_Intro || key == sceneEvent_Intro_2 ) {
            return;
        }

        RbSceneEvent sceneEvent = RbSceneEventMgr._setting.GetSceneEvent( sceneEventId, false );
        // The event object is fetched from the main list by id, and the server result comes back
        // through HandleClearSceneEvent.
        ClCvCommonInterface.Instance._clCtrl.ClearSceneEvent( sceneEvent, key, HandleClearSceneEvent );
    }

    // サーバーから受け取るデータ
    private void HandleClearSceneEvent( List<int> rewardIdList, RbSceneEvent sceneEvent ) {
        // チュートリアル完了報酬があるかどうか
        if( rewardIdList != null && rewardIdList.Count > 0 ) {
            // Rewards are shown first, starting at index 0, and the following-event check is
            // deferred until the last reward pop-up closes.
            ProcessTutorialReward( 0, rewardIdList, sceneEvent );
        } else {
            // 次のシーンイベントチェック
            CheckFollowingSceneEvent( sceneEvent );

            // The reward flag on the child is cleared only after the following-event check.
            _cmdExecuteUiCtrl._isProcessingServerReward = false;
        }
    }

    /// <summary>
    /// Shows one confirmation pop-up per reward id. Each pop-up's callback advances to index i + 1,
    /// so two rewards give two pop-ups in order before the following event is checked.
    /// </summary>
    private void ProcessTutorialReward( int i, List<int> rewardIdList, RbSceneEvent sceneEvent ) {
        int rewardId = rewardIdList[i];
        string description = string.Empty;
        TutorialRewardDbData tutorialRewardDb = TutorialRewardDbMgr.Instance.GetTutorialDataDb( rewardId );
        // A null or empty message caption id leaves the description empty.
        if( tutorialRewardDb.resultMsgCapId != null && tutorialRewardDb.resultMsgCapId.Length > 0 ) {
            description = CapDbMgr.GetCap( tutorialRewardDb.resultMsgCapId );
        }

        PopUpUiData data = new TutorialRewardConfirmPopUpUiData( rewardId, description, () => {
            // パックに格納されている報酬の処理
            if( rewardIdList != null && rewardIdList.Count > (i + 1) ) {
                ProcessTutorialReward( (i + 1), rewardIdList, sceneEvent );
                return;
            } else {
                // 次のシーンイベントチェック
                CheckFollowingSceneEvent( sceneEvent );

                _cmdExecuteUiCtrl._isProcessingServerReward = false;
            }
        } );
        // The pop-up is queued through the event manager, so it waits behind any pop-ups already
        // queued.
        CvEventMgr.SendActivateQueuedPopUpUiEvent( new CvEventMgr.ActivateQueuedPopUpUiEventArgs( data, null ) );
    }


    #region // 枝分かれシーンイベント用

    /// <summary>
    /// Sub keys are the prefix plus the id, so id 4 gives "scene_evt_sub_4".
    /// </summary>
    public static bool IsSubSceneEventCleared( int sceneEventId ) {
        string key = sceneEvent_Sub + sceneEventId.ToString();
        return ClCvCommonInterface.Instance._clCtrl.IsClearedSceneEvent( key );
    }

    public void ClearSubSceneEvent( int sceneEventId ) {
        string key = sceneEvent_Sub + sceneEventId.ToString();

        RbSceneEvent sceneEvent = RbSceneEventMgr._setting.GetSceneEvent( sceneEventId, true );
        // As with main events, the server result returns through HandleClearSceneEvent.
        ClCvCommonInterface.Instance._clCtrl.ClearSceneEvent( sceneEvent, key, HandleClearSceneEvent );
    }

    #endregion

    #endregion


    #region // デバッグ・出力
    // デバッグ用出力
    public static void OutputSavedSceneEventList() {
    }


    // デバッグ用
    public static void ResetSceneEventSaveData() {
    }


    // デバッグ用
    public static void Reset_Sub_SceneEventSaveData() {
    }


    // デバッグ用
    public static void ResetSceneEventSaveData( int areaIndex, int stageIndex, int sceneEventId, bool isSubEvent=false ) {
    }

    #endregion


    #region // イベント計測用シーンイベント

    // 計測初期化
    public void StartSceneEventActionData( int missionId ) {
        // Prepares the recorder and starts a fresh data object, replacing any earlier one that was
        // not ended.
        ClientActionRecorder.PrepareRecord();

        _actionData = new SceneEventActionData();
        _actionData.SendInfo1( missionId );
    }

    // 計測情報
    public SceneEventActionData GetSceneEventActionData() {
        return _actionData;
    }

    // 計測終了
    public void EndSceneEventActionData( int argInterger, int currentMissionId ) {
        if ( _actionData != null ) {
            // Sends and records once, then drops the data, so a second end call or an end call
            // after a reset does nothing.
            _actionData.SendInfo2( argInterger, currentMissionId );
            ClientActionRecorder.RecordClientAction( _actionData );
            _actionData = null;
        }
    }
    // 計測リセット
    public void ResetSceneEventActionData() {
        _actionData = null;
    }

    #endregion


    protected override void InitForTest() {
        base.InitForTest();

        // イベント描画用のステートマシン（？）をセットアップ
        _cmdExecuteUiCtrl.gameObject.SetActive( true );

        int sceneEventId = 0;
        // Starts event 0 directly with an empty callback, without checking triggers or pop-ups.
        _cmdExecuteUiCtrl.UpdateAndActivate( sceneEventId, () => {} );
    }
}
