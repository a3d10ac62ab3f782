/*
 * Runs the slot machine screen: it sets up the three reels, the spin and stop buttons, the menu, a
 * state manager and a reel corrector, then moves the reels each frame while an animation or a stop
 * correction is running. Reel stops come in through per-reel clicks, a single button that stops
 * the next reel, or an auto-control coroutine that spins and stops all three reels at a fixed
 * interval. Each reel reports its visual stop to a shared counter that resets after the third
 * report. The screen then reads the five pay lines from the stopped reels. Control-mode changes
 * arrive as events and compare the previous mode with the current one. Init must run before
 * Update, because Update reads the state manager and corrector that Init creates.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Subclasses choose the machine type by overriding SetSmType. The base leaves it InvalidType, so
/// the corrector, reel sprites, slot names and exit captions, which only handle Conquest and
/// Tactics, skip their type-specific work.
/// </summary>
public class SlotMachUiCtrl : UiCtrl {

    // ここからメンバ変数定義
    // ==========================================================

    // -----------------------------------------------------
    // 定数
    // -----------------------------------------------------

    /** 停止ステート達成において、「注目してる」リールが止まっている回数 */
    private const int MaxStopCount = 3;

    // -----------------------------------------------------
    // インスペクタで設定するメンバ変数
    // -----------------------------------------------------

    // ミッションUI制御クラスの参照を保持するメンバ変数
    public MissionUiCtrl _missionUiCtrl = null;

    // ミッション進捗ラベル
    public GameObject missionProgressLb;

    // ミッション進捗ラベルの影
    public GameObject missionProgressLbShadow;

    // ミッション進捗スライダーのエフェクト（動く方）
    public GameObject _missionProgressSlAni;

    // コイン加算UI制御クラスの参照を保持するメンバ変数
    public AcquiredCoinUiCtrl _acquiredCoinUiCtrl = null;

    /** ミッションLv 表示ラベル */
    public UILabel _missionLvLb;

    /** 累計スピン回数 ラベル */
    public UILabel _accSpinCountLb;

    /** 平均スピン効率 ラベル */
    public UILabel _coinPerSpinLb;

    /** 停止リールに注目を促すUI制御クラスへの参照 */
    public SlotSwipeGuideUiCtrl _slotSwipeGuideUiCtrl;

    /** 単一リール停止ボタンUI表示のUI制御クラスへの参照 */
    private SlotSingleReelBtGuideUiCtrl _singleReelBtGuildeUiCtrl;

    /** リールUI制御クラスへの参照リスト */
    public GameObject[] _reelUiList;

    /** 停止リール数表示 画像 */
    public UISprite[] _stopReelSpList;

    /** 単一リール停止ボタンクラスへの参照 */
    public StopSingleReelBtCtrl _stopSingleReelBtCtrl;

    /** スピンボタンクラスへの参照 */
    public SmUi_SpinBtCtrl _spinBtCtrl;

    /** リール停止ボタンリストクラスへの参照 */
    public StopReelBtListCtrl _stopReelBtListCtrl;
    
    // スロットマシンメニューUIクラスへの参照
    public SmMenuUiCtrl _smMenuUiCtrl = null;

    /** 「俺の口から出た言葉じゃないね」がなった時のサウンド */
    public AudioClip _notMatchSlot;

    // -----------------------------------------------------
    // インスペクタで設定されない外部共通設定メンバ変数
    // -----------------------------------------------------
    /** すべり役が発生した時の停止スロットのIDを保持するリスト */
    public List<int> _noMatchSlotIdList = new List<int>();

    /// <summary>
    /// Holds one flag per reel index 0 to 2, set when that reel reports a visual stop and cleared
    /// for all three after the third report; the same array instance is handed to
    /// OnReelVisuallyStopped each time.
    /// </summary>
    private bool[] _reelStopped = new bool[3];

    // -----------------------------------------------------
    // インスペクタで制御しないメンバ変数
    // -----------------------------------------------------
    /** 図柄左右変化アニメーション執行フラグ */
    public bool _isPlayingAnim = false;

    /** スロットマシンタイプ */
    protected SlotMachType _smType = SlotMachType.InvalidType;
    /** スロットパターングループID */
    [HideInInspector]
    public int _slotPatternGroupId;

    /** ミッション進捗系データCV */
    [HideInInspector]
    public MissionDataCv _missionDataCv;

    /** ステート達成確認用の、停止済みリール数 */
    [HideInInspector]
    public int _stopCount = 0;

    /** リール捕正デバッグモード前回設定値 */
    protected bool _prevEnableReelCorrectionDebug = false;

    /// <summary>
    /// Only Init assigns this, and only for the Conquest or Tactics type; for any other type it
    /// stays null.
    /// </summary>
    [HideInInspector]
    public SlotMatchCorrector _slotMatchCorrector { get; private set; }

    /// <summary>
    /// Init creates this as a child component; UpdatePos reads its _isCorrectingReels every frame,
    /// so Update before Init would dereference null.
    /// </summary>
    [HideInInspector]
    public ReelCorrector _reelCorrector { get; private set; }

    /// <summary>
    /// 前回の動作モード
    /// 動作モードが変わったかどうかを変更で判定するする
    /// </summary>
    public SlotMachControlType _oldControlType { get; protected set; }

    /// <summary>
    /// 現在の動作モード
    /// 動作モードが変わったかどうかを変更で判定するする
    /// </summary>
    public SlotMachControlType _curControlType { get; protected set; }
    

    
    // ここからメソッド定義
    // ==========================================================    

    /// <summary>
    /// 初期化
    /// </summary>
    /// <param name="initData"></param>
    public override void Init( IUiInitData initData = null ) {
        base.Init(initData);
        // Each reel's ReelUiCtrl receives this controller and its list index, so reel i knows its
        // slot in _reelUiList and in the stop-button list.
        for (int i = 0; i < _reelUiList.Length; ++i) {
            GameObject reelGo = _reelUiList[i];

            // リールUI制御クラスを初期化する
            ReelUiInitData reelUiInitData = new ReelUiInitData(this, i);
            
            reelGo.GetComponent<ReelUiCtrl>().Init(reelUiInitData);
        }

        // 単一停止リール ボタンリストUIクラスを初期化する
        _stopReelBtListCtrl.Init( new StopReelBtListInitData(this) );

        // スロットマシンタイプをセットする
        SetSmType();
        
        // スロット図柄補正機能
        if( ( _smType == SlotMachType.ConquestMach ) || ( _smType == SlotMachType.TacticsMach ) ) {
            //通常は補正機能を有効にする。デバッグ時だけ切り替える
            _slotMatchCorrector = new SlotMatchCorrector(this, _reelUiList);
        }

        // This loop always touches the first three reels regardless of _reelUiList.Length, so the
        // list needs at least three entries; it sets each UIReel's id and routes its visual-stop
        // notice to ReelVisuallyStoppedCallback, whose flag array has exactly three slots.
        for( int i = 0; i < 3; ++i ) {
            UIReel _uiReel = _reelUiList[i].GetComponent<UIReel>();
            _uiReel.m_reelId = i;
            _uiReel.reelStopCallback2 = ReelVisuallyStoppedCallback;
        }

        _singleReelBtGuildeUiCtrl = new SlotSingleReelBtGuideUiCtrl();

        // The swipe sprite starts hidden; Update later starts and stops the guide effect by state.
        if (_slotSwipeGuideUiCtrl._swipeSp != null) {
            _slotSwipeGuideUiCtrl._swipeSp.enabled = false;

        }

        // master UI State
        GameObject uiStateMgrGo = new GameObject( "SmUiStateManager" );
        // Parenting the state manager to this object keeps it in this UI's hierarchy, and
        // Initialize gives it a back reference used for state handling.
        uiStateMgrGo.transform.parent = this.transform;
        _stateMgr = uiStateMgrGo.AddComponent<SmUiStateManager>();
        _stateMgr.Initialize( this );

        // The reel corrector is created after the state manager because its Initialize takes
        // _stateMgr.
        GameObject reelCorrectorGo = new GameObject( "ReelCorrector" );
        reelCorrectorGo.transform.parent = this.transform;
        _reelCorrector = reelCorrectorGo.AddComponent<ReelCorrector>();
        _reelCorrector.Initialize(this, _stateMgr);

        // スロットマシンメニューUIを初期化する
        _smMenuUiCtrl.Initialize(this);

    }

    /// <summary>
    /// イベントハンドラを登録する
    /// </summary>
    protected override void InitEventHandler() {
        base.InitEventHandler();
        // Both handlers are set by plain assignment, not by adding to a list of handlers.
        ClCvEventMgr.HandleResActivateAutoControlEvent = HandleResActivateAutoControlEvent;
        CvEventMgr.HandleChangeSlotMachineControlTypeEvent = HandleChangeSlotMachineControlTypeEvent;
    }

    /// <summary>
    /// 初期化解除
    /// </summary>
    public override void Uninit() {
        // リールUI制御クラスを初期化解除する
        for( int i = 0; i < _reelUiList.Length; ++i ) {
            GameObject reelGo = _reelUiList[i];

            reelGo.GetComponent<ReelUiCtrl>().Uninit();
        }

        // 単一停止リール ボタンリストUIクラスを初期化解除する
        _stopReelBtListCtrl.Uninit();

        base.Uninit();
    }

    /// <summary>
    /// スロットマシンタイプをセットする
    /// </summary>
    protected virtual void SetSmType() {
    }

    /// <summary>
    /// 更新処理
    /// </summary>
    public virtual void Update() {
        // Runs every frame, but UpdatePos only moves reels while an animation or a correction is
        // active.
        UpdatePos(Time.deltaTime);

        // Only in the Windows or macOS editor; the debug flag is compared with a cached copy, so
        // ChangeReelCorrectionTestMode fires once per change rather than every frame.
        if( Application.platform == RuntimePlatform.WindowsEditor || Application.platform == RuntimePlatform.OSXEditor ) {
            // デバッグ設定の設定値が変更されたら、リール補正デバッグモードを切り替える
            if( _prevEnableReelCorrectionDebug != RbDebug._setting._enableReelCorrectionDebug ) {
                _prevEnableReelCorrectionDebug = RbDebug._setting._enableReelCorrectionDebug;
                if( RbDebug._setting._enableReelCorrectionDebug == true ) {
                    ChangeReelCorrectionTestMode(true);
                } else {
                    ChangeReelCorrectionTestMode(false);
                }
            }
        }

        // Each guide's _isDoingEffect flag keeps its effect from being restarted every frame. The
        // swipe guide runs only in SPIN_READY and the single-reel button guide only in SPINNING,
        // and each is stopped as soon as the state leaves that value.
        if (ClientViewConst._setting._enableSwipeGuideUi) {
            if (_slotSwipeGuideUiCtrl != null) {
                if (_stateMgr.GetCurrentState() == SmUiState_Index.SPIN_READY && !_slotSwipeGuideUiCtrl._isDoingEffect) {
                    _slotSwipeGuideUiCtrl.StartEffect();
                }

                if (_stateMgr.GetCurrentState() != SmUiState_Index.SPIN_READY && _slotSwipeGuideUiCtrl._isDoingEffect) {
                    _slotSwipeGuideUiCtrl.StopEffect();
                }
            }

            if (_singleReelBtGuildeUiCtrl != null) {
                if (_stateMgr.GetCurrentState() == SmUiState_Index.SPINNING && !_singleReelBtGuildeUiCtrl._isDoingEffect) {
                    _singleReelBtGuildeUiCtrl.StartEffect();
                }

                if (_stateMgr.GetCurrentState() != SmUiState_Index.SPINNING && _singleReelBtGuildeUiCtrl._isDoingEffect) {
                    _singleReelBtGuildeUiCtrl.StopEffect();
                }
            }
        }
    }

    public override void ActivateAndUpdateAfterMove(IUiData uiData) {
        base.ActivateAndUpdateAfterMove(uiData);

        // The data is cast with as, so anything other than SlotMachUiData becomes null and reading
        // _controlType would throw; callers must pass SlotMachUiData.
        SlotMachUiData slotMachUiData = uiData as SlotMachUiData;
        ChangeSlotMachineControlType(slotMachUiData._controlType);
        
    }

    /// <summary>
    /// 表示処理
    /// </summary>
    public override void Activate() {
        base.Activate();

        // Reels are activated first. The single-stop button is then put in its SPIN_REEL state,
        // the spin button component is enabled before being activated, and the menu starts hidden.
        foreach( var reelUi in _reelUiList ) {
            reelUi.GetComponent<ReelUiCtrl>().Activate();
        }
        _stopSingleReelBtCtrl.Activate();
        _stopSingleReelBtCtrl.ChangeState(StopSingleReelBtCtrl.State.SPIN_REEL);

        _spinBtCtrl.enabled = true;
        _spinBtCtrl.Activate();
        
        _stopReelBtListCtrl.Activate();

        // メニュー画面を非アクティブにする
        _smMenuUiCtrl.Deactivate();
    }

    /// <summary>
    /// 非表示処理
    /// </summary>
    public override void Deactivate() {
        // メニュー画面を非アクティブにする
        _smMenuUiCtrl.Deactivate();

        // Buttons are deactivated before the reels, and base.Deactivate runs last, mirroring
        // Activate.
        _stopSingleReelBtCtrl.Deactivate();
        _stopReelBtListCtrl.Deactivate();
        _spinBtCtrl.Deactivate();

        foreach( var reelUi in _reelUiList ) {
            reelUi.GetComponent<ReelUiCtrl>().Deactivate();
        }
        base.Deactivate();
    }

    /// <summary>
    /// 回転する図柄のスプライトの初期化
    /// </summary>
    /// <param name="slotPatternGroupId"></param>
    public virtual void InitSlotIconSprites(int slotPatternGroupId) {
        // The group id is stored even for a machine type that returns early below, so it always
        // reflects the last request.
        this._slotPatternGroupId = slotPatternGroupId;

        // Each reel data row holds the slot ids for the three reels at one strip position; the row
        // order becomes the sprite order on every reel.
        List<ReelDbData> reelDbDataList = new List<ReelDbData>();
        if( _smType == SlotMachType.ConquestMach ) {
            ReelDbMgr.Instance.GetCmReelDbDataList(reelDbDataList);
        } else if( _smType == SlotMachType.TacticsMach ) {
            ReelDbMgr.Instance.GetTmReelDbDataList(reelDbDataList);
        } else {
            return;
        }

        // init
        for( int i = 0; i < _reelUiList.Length; ++i ) {
            GameObject reelGo = _reelUiList[i];
            UIReel uiReel = reelGo.GetComponent<UIReel>();
            ReelUiCtrl reelUiCtrl = reelGo.GetComponent<ReelUiCtrl>();
            uiReel.spriteNames.Clear();
            reelUiCtrl._mappedSlotIdInfo = null;

            List<string> spriteNames = new List<string>();
            List<int> mappedSlotIdInfoList = new List<int>();
            foreach( var reelDbData in reelDbDataList ) {
                // Only reel indices 0 to 2 have a column in a data row.
                int slotId = -1;
                if(i == 0) {
                    slotId = reelDbData.reel0;
                }
                if( i == 1 ) {
                    slotId = reelDbData.reel1;
                }
                if( i == 2 ) {
                    slotId = reelDbData.reel2;
                }
                SlotDataDb slotDataDb = null;
                if( _smType == SlotMachType.ConquestMach ) {
                    slotDataDb = CmSlotDbMgr.Instance.GetSlotDataDb(slotId);
                } else if( _smType == SlotMachType.TacticsMach ) {
                    slotDataDb = TmSlotDbMgr.Instance.GetSlotDataDb(slotId);
                }
                spriteNames.Add(slotDataDb.iconAtlasSpName);
                mappedSlotIdInfoList.Add(slotId);
            }
            
            // The built lists replace the cleared ones, and RebuildSprites then redraws the reel
            // from the new names.
            uiReel.spriteNames = spriteNames;
            reelUiCtrl._mappedSlotIdInfo = mappedSlotIdInfoList.ToArray();

            uiReel.RebuildSprites();
        }
    }

    /// <summary>
    /// ミッションデータ、ボーナスデータを表示データからリセットする
    /// </summary>
    public override void Reset() {
        // Clearing _isPlayingAnim stops UpdatePos from moving reels unless a correction is still
        // marked as running.
        base.Reset();

        // アニメーション状態初期化
        _isPlayingAnim = false;
    }

    /// <summary>
    /// Each visual stop increments the counter and calls the hook with the running count and flags.
    /// For example, stops of reel 2 then reel 0 give count 1 with [F,F,T], then count 2 with
    /// [T,F,T]. A repeated report from an already stopped reel still counts. After the hook sees
    /// count 3, all flags and the counter are cleared for the next spin.
    /// </summary>
    protected void ReelVisuallyStoppedCallback( int reelId ) {
        _reelStopped[reelId] = true;
        _reelStopCount++;
        OnReelVisuallyStopped( _reelStopCount, _reelStopped );
        if( _reelStopCount == 3 ) {
            for( int i = 0; i < 3; ++i ) {
                _reelStopped[i] = false;
            }
            _reelStopCount = 0;
        }
    }

    /// <summary>
    /// Does nothing in the base class. stoppedReel is the shared array that is cleared after the
    /// third call returns, so an override that keeps it must copy it.
    /// </summary>
    protected virtual void OnReelVisuallyStopped(int stopCount, bool[] stoppedReel) {

    }

    /// <summary>
    /// 表示を更新します。
    /// </summary>
    public virtual void UpdateUi( MissionDataCv missionDataCv ) {
    }

    /// <summary>
    /// POS更新．
    /// </summary>
    /// <remarks>
    /// UpdateはEnbaleでしか実行できないので別に用意した。
    /// </remarks>
    public void UpdatePos( float deltaTime ) {
        // Reels advance only while the left-right animation or a stop correction is running;
        // otherwise this does nothing.
        if( _isPlayingAnim || _reelCorrector._isCorrectingReels ) {
            foreach( var reelUi in _reelUiList ) {
                reelUi.GetComponent<ReelUiCtrl>().UpdatePos(deltaTime);
            }
        }
    }

    /// <summary>
    /// 図柄左右変化アニメーションの実行処理.
    /// </summary>
    public void PlayAnimImmediately( float reelSpeed, int reelBlurAmount) {
        foreach( var reelUi in _reelUiList ) {
            // 回転停止位置をランダムに決める
            UIReel uiReel = reelUi.GetComponent<UIReel>();
            // The random stop target is drawn from a range based on the reel's sprite count. A
            // target is drawn for every reel, but only reels marked available start animating.
            int maxReelSetCount = uiReel.spriteNames.Count;
            int rand = ClientCommonFunc.GetRandomInt(1, maxReelSetCount + 1);
            if( reelUi.GetComponent<ReelUiCtrl>()._isAvailable ) {
                reelUi.GetComponent<ReelUiCtrl>().StartAni(rand, reelSpeed, reelBlurAmount);
            }
        }
        // The flag is set after the reels start, so UpdatePos begins moving them on the next
        // frame. The single-stop button switches to STOP_REEL until all reels are clicked.
        _isPlayingAnim = true;
        _stopSingleReelBtCtrl.ChangeState(StopSingleReelBtCtrl.State.STOP_REEL);

        HandleActivateSlotMatchEffectIcnEvent();
    }

    /// <summary>
    /// リールUIリストを取得する
    /// </summary>
    /// <param name="reelUiList"></param>
    public void GetReelUiList(List<GameObject> reelUiList) {
        // Appends to the caller's list without clearing it, in reel index order.
        for( int i = 0; i < _reelUiList.Length; ++i ) {
            GameObject reelGo = _reelUiList[i];
            reelUiList.Add(reelGo);
        }
    }

    /// <summary>
    /// スロットマシンタイプを取得します。
    /// </summary>
    /// <returns></returns>
    public SlotMachType GetSmType() {
        return _smType;
    }

    public SmModeType GetSmModeType() {
        // _missionDataCv is assigned from outside this class, so this needs it set first.
        return _missionDataCv._smModeType;
    }

    /// <summary>
    /// アクティベート時のイベント処理
    /// </summary>
    public void HandleActivateEvent() {
        // Re-enables the spin button. The state moves to SPIN_READY unless it is already END, and
        // SetSpinReadyState also starts the auto sequence when the mode is Auto.
        _spinBtCtrl.enabled = true;
        _spinBtCtrl.Activate();
        _stopReelBtListCtrl.HandleActivateEvent();

        // stateを再アクティブ時は次へ進まない
        if (_stateMgr.GetCurrentState() != SmUiState_Index.END) {
            SetSpinReadyState();
        }

        // 停止Viewオブジェクトにスロットマシン画面が表示されたことを通知する
        CvEventMgr.SendSlotMachActivatedEvent(new CvEventMgr.SlotMachActivatedEventArgs(true));
    }

    public virtual void HandleDeactivateEvent() {
        // Only disables the spin button component; reels and state are left as they are.
        _spinBtCtrl.enabled = false;
    }

    /// <summary>
    /// 「し」ボタンクリック時のイベント処理
    /// </summary>
    public virtual void HandleClickStopSingleReelBtEvent() {
        // Each press stops the first reel in list order that is not yet clicked, passing no daub
        // object. Three presses stop reels 0, 1 and 2, and the third press finds all clicked and
        // returns the button to SPIN_REEL.
        for( int i = 0; i < _reelUiList.Length; ++i ) {
            GameObject reelGo = _reelUiList[i];
            if( reelGo.GetComponent<ReelUiCtrl>().IsClicked() == false ) {
                // クリックされていなければクリックさせる
                reelGo.GetComponent<ReelUiCtrl>().Click(null);
                break;
            }
        }
        bool isAllClicked = true;
        foreach( var reelUi in _reelUiList ) {
            if( reelUi.GetComponent<ReelUiCtrl>().IsClicked() == false ) {
                isAllClicked = false;
                break;
            }
        }

        // すべてクリックされたら
        if( isAllClicked == true ) {
            _stopSingleReelBtCtrl.ChangeState(StopSingleReelBtCtrl.State.SPIN_REEL);
        }
    }

    /// <summary>
    /// 「停止」リールボタンクリック時のイベント処理
    /// </summary>
    /// <param name="index">ボタン番号(0:左、1:中、2:右)</param>
    public void HandleClickReelBtEvent(int index) {
        _stopReelBtListCtrl.HandleClickReelBtEvent(index);
    }

    /// <summary>
    /// 「停止」リールボタンクリック時のイベント処理
    /// </summary>
    /// <param name="index">ボタン番号(0:左、1:中、2:右)</param>
    public virtual void HandleClickStopReelBtEvent(int index) {
        // Index must be valid in both the stop-button list and _reelUiList. The button's first
        // UISprite found by GetComponentInChildren, which also checks the button's own object, is
        // passed to the reel's Click; if none exists, null is passed.
        StopReelBtCtrl stopReelBtCtrl = _stopReelBtListCtrl._GoList[ index ].GetComponent<StopReelBtCtrl>();
        UISprite daubSp = stopReelBtCtrl.GetComponentInChildren<UISprite>();
        GameObject daubObj = null;
        if( daubSp != null ) {
            daubObj = daubSp.gameObject;
        }
        GameObject reelGo = _reelUiList[index];
        reelGo.GetComponent<ReelUiCtrl>().Click(daubObj);

    }

    /// <summary>
    /// リールの減速停止が完了したかを確かめ、完了した場合にステートを進める
    /// </summary>
    public void CheckAllSlotListCorrectionStopped() {
        // Once every available reel has finished correcting, both the correction flag and the
        // animation flag are cleared so UpdatePos stops moving reels, and the state advances to
        // ALL_REEL_STOPPED.
        if( IsAllSlotListCorrectionStopped() ) {
            _reelCorrector._isCorrectingReels = false;
            Reset();
            _stateMgr.SetState(SmUiState_Index.ALL_REEL_STOPPED);
        }
    }

    /// <summary>
    /// リールの停止補正が完了したかを確認する
    /// </summary>
    /// <returns>停止が完了しているとき ture</returns>
    protected bool IsAllSlotListCorrectionStopped() {
        // Reels not marked available are ignored, so with no available reels this returns true;
        // otherwise one available reel still correcting makes it false.
        bool isAllCorrectionStopped = true;
        foreach( var reelUi in _reelUiList) {
            ReelUiCtrl reelUiCtrl = reelUi.GetComponent<ReelUiCtrl>();
            if( reelUiCtrl._isAvailable == true && reelUiCtrl._isCorrectingReelStopped == false ) {
                isAllCorrectionStopped = false;
                break;
            }
        }

        return isAllCorrectionStopped;
    }

    /// <summary>
    /// スロット図柄辞書を返却する。
    /// </summary>
    /// <returns></returns>
    public Dictionary<SlotMatchLineType, List<int>> GetSlotListDict() {
        // Builds five lines, each listing one slot id per reel in reel order: centre, upper,
        // lower, and two diagonals.
        Dictionary<SlotMatchLineType, List<int>> slotListDict = new Dictionary<SlotMatchLineType, List<int>>();

        // センターリストを作成する
        slotListDict[SlotMatchLineType.Center] = new List<int>();
        foreach( var reelUi in _reelUiList ) {
            var centerMappedSlotId = reelUi.GetComponent<ReelUiCtrl>().GetCenterMappedSlotId(false);
            slotListDict[SlotMatchLineType.Center].Add(centerMappedSlotId);
        }

        // 上段リストを作成する
        slotListDict[SlotMatchLineType.Upper] = new List<int>();
        foreach( var reelUi in _reelUiList ) {
            var upperMappedSlotId = reelUi.GetComponent<ReelUiCtrl>().GetUpperMappedSlotId(false);
            slotListDict[SlotMatchLineType.Upper].Add(upperMappedSlotId);
        }

        // 下段リストを作成する
        slotListDict[SlotMatchLineType.Lower] = new List<int>();
        foreach( var reelUi in _reelUiList ) {
            var lowerMappedSlotId = reelUi.GetComponent<ReelUiCtrl>().GetLowerMappedSlotId(false);
            slotListDict[ SlotMatchLineType.Lower ].Add( lowerMappedSlotId );
        }

        // 右斜めリストを作成する
        slotListDict[SlotMatchLineType.DiagonalAsc] = new List<int>();
        for( int idx = 0; idx < _reelUiList.Length; ++idx ) {
            // DiagonalAsc reads reel 0's lower, reel 1's centre and reel 2's upper position,
            // rising left to right. DiagonalDsc below does the reverse; an index past 2 would add
            // -1.
            int diagonalAscMappedSlotId = -1;
            GameObject reelUi = _reelUiList[idx];
            if( idx == 0 ) {
                diagonalAscMappedSlotId = reelUi.GetComponent<ReelUiCtrl>().GetLowerMappedSlotId(false);
            } else if( idx == 1 ) {
                diagonalAscMappedSlotId = reelUi.GetComponent<ReelUiCtrl>().GetCenterMappedSlotId(false);
            } else if( idx == 2 ) {
                diagonalAscMappedSlotId = reelUi.GetComponent<ReelUiCtrl>().GetUpperMappedSlotId(false);
            }
            slotListDict[SlotMatchLineType.DiagonalAsc].Add(diagonalAscMappedSlotId);
        }

        // 左斜めリストを作成する
        slotListDict[SlotMatchLineType.DiagonalDsc] = new List<int>();
        for( int idx = 0; idx < _reelUiList.Length; ++idx ) {
            int diagonalDscMappedSlotId = -1;
            GameObject reelUi = _reelUiList[idx];
            if( idx == 0 ) {
                diagonalDscMappedSlotId = reelUi.GetComponent<ReelUiCtrl>().GetUpperMappedSlotId(false);
            } else if( idx == 1 ) {
                diagonalDscMappedSlotId = reelUi.GetComponent<ReelUiCtrl>().GetCenterMappedSlotId(false);
            } else if( idx == 2 ) {
                diagonalDscMappedSlotId = reelUi.GetComponent<ReelUiCtrl>().GetLowerMappedSlotId(false);
            }
            slotListDict[SlotMatchLineType.DiagonalDsc].Add(diagonalDscMappedSlotId);
        }

        // Each line is logged as the line name followed by name(id) for every reel, then a
        // separator line; the string is rebuilt by concatenation on every call.
        foreach( var kvp in slotListDict ) {
            string output = kvp.Key.ToString() + ": ";
            foreach( var slotId in kvp.Value ) {
                output += GetSlotName(_smType, slotId) + "(" + slotId.ToString() + ") ";
            }
            RbDebug.DumpLog(output);
        }
        RbDebug.DumpLog("-----------------------------");

        return slotListDict;
    }

    private string GetSlotName(SlotMachType slotMachType, int id) {
        string name = string.Empty;
        // Names come from the Conquest or Tactics slot database by _smType; any other type yields
        // an empty string.
        if( _smType == SlotMachType.ConquestMach ) {
            name = CmSlotDbMgr.Instance.GetSlotName(id);
        } else if( _smType == SlotMachType.TacticsMach ) {
            name = TmSlotDbMgr.Instance.GetSlotName(id);
        }

        return name;
    }

    /// <summary>
    /// 停止リールカウントのカウントアップ
    /// </summary>
    public void ProcessStopCount() {
        // ここに来るときには前回処理が終わっているはずだが、恐る恐るカウンタをリセット
        if (_stopCount >= MaxStopCount) {
            // The counter cycles 1, 2, 3: a call made when it is already 3 resets it to 0 before
            // the increment, so successive calls give 1, 2, 3, 1, 2.
            _stopCount = 0;
        }

        // 停止カウントを更新する
        _stopCount++;

    }

    /// <summary>
    /// リール捕正デバッグモードを変更する
    /// </summary>
    /// <param name="testMode">true:有効 false:無効</param>
    protected virtual void ChangeReelCorrectionTestMode(bool testMode) {

    }

    public SmUiStateManager GetStateMgr() {
        return _stateMgr;
    }

    public SmUiState_Index GetState() {
        return _stateMgr.GetCurrentState();
    }

    /// <summary>
    /// スロットマシンをスピン可能な状態に遷移させる
    /// </summary>
    public void SetSpinReadyState() {
        // The state is set before the auto coroutine starts, so its spin click happens in
        // SPIN_READY.
        _stateMgr.SetState(SmUiState_Index.SPIN_READY);

        if( _curControlType == SlotMachControlType.Auto ) {
            StartCoroutine(StartAndStopReelSequentially());
        }
    }

    /// <summary>
    /// インサートスロットタップ時のイベント処理
    /// </summary>
    public void HandleClickMenuBtEvent() {
        // メニュー画面の表示を切り替える
        if( _smMenuUiCtrl.IsActive() ) {
            _smMenuUiCtrl.Deactivate();
        } else {
            _smMenuUiCtrl.Activate();
        }
    }

    /// <summary>
    /// スロットマシンメニュー画面のメニュー画面へ戻るボタンクリック時のイベント処理
    /// </summary>
    public void HandleClickMenuUiExitBtEvent() {

        // 確認ポップアップを表示する
        List<BtData> btDataList = new List<BtData>();
        // Confirm calls HandleClickExitConfirmBtEvent, and cancel has no callback. The caption
        // depends on the machine type, and any other type shows empty text.
        btDataList.Add(new BtData("confirm", HandleClickExitConfirmBtEvent, true));
        btDataList.Add(new BtData("cancel", null, true));
        string lbTxt = string.Empty;
        if( _smType == SlotMachType.ConquestMach ) {
            lbTxt = CapDbMgr.GetCap("warning_exit_mission");
        }else if( _smType == SlotMachType.TacticsMach ) {
            lbTxt = CapDbMgr.GetCap("warning_exit_battle");
        }
        PopUpUiData popUpUiData = new MsgPopUpUiData( UiId.PopUpUi_Msg, lbTxt,btDataList, MsgPopUpUiType.CloseByTouch );
        CvEventMgr.SendActivateQueuedPopUpUiEvent( new CvEventMgr.ActivateQueuedPopUpUiEventArgs(popUpUiData) );
    }

    /// <summary>
    /// スロットマシンメニュー画面のメニュー画面へ戻るボタンクリック時のOKボタンイベント処理
    /// </summary>
    public void HandleClickExitConfirmBtEvent() {

        // Conquest leaves through the mission-fail confirm event and Tactics through the menu-exit
        // event; the menu is hidden in both cases.
        if( _smType == SlotMachType.ConquestMach ) {
            CvEventMgr.SendClickMissionFailUiConfirmBtEvent( null );
        } else if( _smType == SlotMachType.TacticsMach ) {
            CvEventMgr.SendClickMenuUiExitBtEvent( null );
        }

        _smMenuUiCtrl.Deactivate();
    }

    /// <summary>
    /// スロットマシンメニュー画面の設定ボタンクリック時のイベント処理
    /// </summary>
    public void HandleClickMenuUiSetupBtEvent() {
        // 設定画面を表示する
        PopUpUiData popUpUiData = new SetupPopUpUiData();
        CvEventMgr.SendActivateQueuedPopUpUiEvent( new CvEventMgr.ActivateQueuedPopUpUiEventArgs(popUpUiData) );
    }

    /// <summary>
    /// 自動操作開始
    /// </summary>
    public void StartAutoControl() {
        // Auto control only starts from SPIN_READY; a call in any other state is ignored.
        if (GetState() == SmUiState_Index.SPIN_READY) {
            StartCoroutine(StartAndStopReelSequentially());
        }
    }

    /// <summary>
    /// スピンと各リールの停止を、設定された間隔ごとに順に行う
    /// </summary>
    /// <returns></returns>
    private IEnumerator StartAndStopReelSequentially() {

        // スピンボタンクリック
        GetStateMgr().HandleClickSpinBtEvent();
        // All waits use the same setting. With an interval of 0.5 seconds, reel 0 stops 0.5
        // seconds after the spin, reel 1 at 1.0 and reel 2 at 1.5.
        yield return new WaitForSeconds(ClientViewConst._setting._StopReelTimeAutoControl);

        HandleClickStopReelBtEvent(0);
        yield return new WaitForSeconds(ClientViewConst._setting._StopReelTimeAutoControl);
        HandleClickStopReelBtEvent(1);
        yield return new WaitForSeconds(ClientViewConst._setting._StopReelTimeAutoControl);
        HandleClickStopReelBtEvent(2);
    }

    /// <summary>
    /// 動作モードを切り替える
    /// </summary>
    /// <param name="controlType"></param>
    private void ChangeSlotMachineControlType(SlotMachControlType controlType) {
        // The previous mode is saved before the new one overwrites it, so callers can compare the
        // two right after this returns. The accel and sleep-mode events are sent only on a real
        // change: true for Auto, false for any other mode.
        _oldControlType = _curControlType;
        _curControlType = controlType;

        if( _oldControlType != _curControlType ) {
            if( _curControlType == SlotMachControlType.Auto ) {
                // オートモード変更時はオートスキップモードに変更する
                CvEventMgr.SendAutoControlAccelTimeEvent(new CvEventMgr.AutoControlAccelTimeEventArgs(true));
                CvEventMgr.SendSleepModeOffEvent(new CvEventMgr.SleepModeOffEventArgs(true));
            } else {
                CvEventMgr.SendAutoControlAccelTimeEvent(new CvEventMgr.AutoControlAccelTimeEventArgs(false));
                CvEventMgr.SendSleepModeOffEvent(new CvEventMgr.SleepModeOffEventArgs(false));
            }
        }
    }

    /// <summary>
    /// 動作モード変更時のイベントハンドラ
    /// </summary>
    /// <param name="eventArgs"></param>
    private void HandleResActivateAutoControlEvent( System.EventArgs eventArgs ) {
        // The args are cast with as, so a different argument type becomes null and would throw on
        // _controlType.
        ClCvEventMgr.ResActivateAutoControlEventArgs text = eventArgs as ClCvEventMgr.ResActivateAutoControlEventArgs;

        ChangeSlotMachineControlType(text._controlType);

        // Relies on ChangeSlotMachineControlType having just set both modes. With a message, a
        // popup is shown, and for Auto its callback starts auto control; without one, Auto starts
        // at once.
        if( _oldControlType != _curControlType ) {
            if(text._isMsg) {
                ActivateControlTypeInfoPopUp(_curControlType);
            } else {
                if( _curControlType == SlotMachControlType.Auto ) {
                    StartAutoControl();
                }

            }
        }
    }

    /// <summary>
    /// 動作モード変更時のお知らせポップアップを表示する
    /// </summary>
    /// <param name="controlType"></param>
    private void ActivateControlTypeInfoPopUp(SlotMachControlType controlType) {
        PopUpUiData popUpUiData = null;
        string txt = string.Empty;
        CallbackType cb = null;
        // Entering Auto attaches StartAutoControl to the popup, so auto play begins when the
        // popup's callback runs; leaving Auto attaches no callback.
        if( controlType == SlotMachControlType.Auto ) {
            txt = CapDbMgr.GetCap("start_auto_control");
            cb = StartAutoControl;
        } else {
            txt = CapDbMgr.GetCap("stop_auto_control");
            cb = null;
        }
        popUpUiData = new MsgPopUpUiData(UiId.PopUpUi_Msg, txt, true, cb);

        CvEventMgr.SendActivateQueuedPopUpUiEvent(new CvEventMgr.ActivateQueuedPopUpUiEventArgs(popUpUiData));
    }

    /// <summary>
    /// 動作モードを変更するイベントハンドラ
    /// </summary>
    /// <param name="eventArgs"></param>
    private void HandleChangeSlotMachineControlTypeEvent( System.EventArgs eventArgs ) {
        // Unlike the response handler above, this only switches the mode and sends its events; it
        // shows no popup and never starts auto control.
        CvEventMgr.ChangeSlotMachineControlTypeEventArgs text = eventArgs as CvEventMgr.ChangeSlotMachineControlTypeEventArgs;
        ChangeSlotMachineControlType(text._slotMachControlType);
    }

    /// <summary>
    /// メニュー表示非表示制御部分
    /// </summary>
    /// <param name="stateIdx"></param>
    public virtual void HandleChangeState(SmUiState_Index stateIdx) {
        // The menu button is usable only in SPIN_READY and is disabled in every other state.
        if (stateIdx != SmUiState_Index.SPIN_READY) {
            _SlotMachMenuBtCtrl.Disable();
        } else {
            _SlotMachMenuBtCtrl.Enable();
        }
    }

    /// <summary>
    /// 図柄エフェクトをだす。主にCMで使う
    /// </summary>
    protected virtual void HandleActivateSlotMatchEffectIcnEvent() {

    }

    /// <summary>
    /// 図柄エフェクトを落とす。主にCMで使う
    /// </summary>
    public virtual void HandleDeactivateSlotMatchEffectIcnEvent() {

    }

    /// <summary>
    /// ボーナス予告の役を設定します。
    /// </summary>
    /// <param name="tacticsMachSlotPattern"></param>
    public virtual void HandleSetNextTmSlotPatternEvent(TacticsMachSlotPattern tacticsMachSlotPattern) {

    }


    /** スロットマシン画面メニューUIクラスへの参照 */
    public SmUi_MenuBtCtrl _SlotMachMenuBtCtrl;

    /// <summary>
    /// ステートマネージャ 
    /// </summary>
    protected SmUiStateManager _stateMgr;

    /// <summary>
    /// Counts the reels that have reported a visual stop in the current spin, from 0 to 3, and
    /// returns to 0 after the third report.
    /// </summary>
    private int _reelStopCount = 0;
}
