/*
 * Drives the boss battle screen on top of BattleUiCtrl, using a single boss deck UI for the
 * opponent. On entry it activates the opponent deck from BossBattleUiData, may queue the boss
 * intro animation, prepares the battle and loads the stage illustration as the background. At
 * battle start the slot machine is activated immediately. At the end, the result animation, event
 * points, result popup and a command popup are queued in that order. Exiting through the menu
 * records a Lose and sends the same exit request as a finished battle, and its response moves to
 * mission select for the mission's stage.
 */
using UnityEngine;

//----------------------------------------------------------------------
// @brief	BossBattle用のBattleUiCtrl
//----------------------------------------------------------------------
public class BossBattleUiCtrl : BattleUiCtrl {
  /// <summary>
  /// Prefab slots from which InitUiCtrl takes the TacticsMachUiCtrl and the user deck controller.
  /// </summary>
  public PrefabSlot						_TacticsMachUiPs;
  public PrefabSlot						_BattlerKaizinCardDeckUiPs;
  /// <summary>
  /// Only Init and Uninit use this field directly; activation and stolen coins go through
  /// _opponentKaizinCardDeckUiCtrl.
  /// </summary>
  public BossKaizinCardDeckUiCtrl			_bossKaizinCardDeckUiCtrl;

  /// <summary>
  /// Set in ActivateAndUpdateAfterMove and read again by the exit response to find the stage.
  /// </summary>
  private BossBattleUiData			_bossBattleUiData;

  //========================================
  // @brief	MonoBehaviourメソッド
  //----------------------------------------
  private void Awake() {
    AwakeUi(UiId.Battle_BossBattleUi);
  }
  //========================================
  // @brief 初期化
  // @param[in]	initData	初期化用データ
  //----------------------------------------
  public override void Init(IUiInitData initData = null) {
    base.Init(initData);
    _bossKaizinCardDeckUiCtrl.Init();
  }
  //========================================
  // @brief 	全てのコンポーネント参照のセット
  //----------------------------------------
  protected override void InitUiCtrl() {
    // ユーザーのUiの関連付け
    _tmUiCtrl = _TacticsMachUiPs._go.GetComponent<TacticsMachUiCtrl>();
    _tmUiCtrl.Init(new TacticsMachUiInitData(this));
    _userKaizinCardDeckUiCtrl = _BattlerKaizinCardDeckUiPs._go.GetComponent<BattlerKaizinCardDeckUiCtrl>();
    _userKaizinCardDeckUiCtrl.Init(new UserKaizinCardDeckUiInitData(this));
  }
  //========================================
  // @brief 各イベントハンドラのセット
  //----------------------------------------
  protected override void InitEventHandler() {
    base.InitEventHandler();
    // Plain assignment, so it replaces any handler previously set on HandleBossDieEvent.
    CvEventMgr.HandleBossDieEvent = HandleBossDieEvent;
  }
  //========================================
  // @brief 終了処理
  //----------------------------------------
  public override void Uninit() {
    _bossKaizinCardDeckUiCtrl.Uninit();
    base.Uninit();
  }
  //========================================
  // @brief アクティベート
  //----------------------------------------
  public override void Activate() {
    base.Activate();
  }
  //========================================
  // @brief 画面遷移後のUiData更新とアクティベート（アクティベートはUiDataを基に行う）
  // @param[in]	uiData	更新対象のUiData
  //----------------------------------------
  public override void ActivateAndUpdateAfterMove(IUiData uiData) {
    base.ActivateAndUpdateAfterMove(uiData);

    _bossBattleUiData = uiData as BossBattleUiData;
    // The UiData must be a BossBattleUiData, because its opponent deck is read straight from the
    // cast result.
    _opponentKaizinCardDeckUiCtrl.ActivateAndUpdateUi(_bossBattleUiData._opponentBattleKaizinCardDeckData);

    // The intro is skipped only when debug mode and the skip-intro flag are both on; with debug
    // off, the flag has no effect.
    if (false == RbDebug._setting._isDebug || false == RbDebug._setting._SkipBossIntro) { // デバッグ中でボイスおよび演出非表示フラグがオンのときは演出しない
      // リゼルの来訪の演出
      _aniMgr.Add(new BossHeroIntroAni(_bossBattleUiData._missionId));
    }

    StartBattlePrepareAction();

    // 背景の更新
    int stageDbId = MissionDbMgr.GetStageDbId(_bossBattleUiData._missionId);
    // The background is the stage illustration, found through the mission's stage id, and is
    // loaded with no colour tint.
    StageDbData stageDbData = StageDbMgr.Instance.GetStageDbData(stageDbId);
    SpriteLoader.LoadSprite(_bgTx, stageDbData.illustPath);
  }
  //========================================
  // @brief UI更新
  // @param[in]	uiData	更新するUiのデータ
  //----------------------------------------
  public override void UpdateUi(IUiData uiData) {
    base.UpdateUi(uiData);
  }
  //========================================
  // @brief 非アクティベート
  //----------------------------------------
  public override void Deactivate() {
    // Both looping effect sounds are stopped before the base deactivation runs.
    ClientViewConst._soundMgrCtrl.StopLoopEffectSound();
    ClientViewConst._soundMgrCtrl.StopLoopEffectSound2();
    base.Deactivate();
  }
  //========================================
  // @brief リセット
  //----------------------------------------
  public override void Reset() {
    base.Reset();
  }
  //========================================
  // @brief バトル開始
  //----------------------------------------
  protected override void StartBattle() {
    // Runs the base start first, then activates the slot machine directly, with no start effect
    // popup in between.
    base.StartBattle();

    // 戦いの開始合図は常に、プレイヤー操作と同じような形にしたいので、Auto、Manual関係なくスロットの起動を行う
    _tmUiCtrl.HandleActivateEvent();
  }
  //========================================
  // @brief バトル終了時のUiActivate
  // @param[in]	battleResultData	バトルの結果
  //----------------------------------------
  protected override void ActivateBattleEndUi(BattleResultData battleResultData) {
    base.ActivateBattleEndUi(battleResultData);

    ActivateBattleResultAni();

    ActivateCollectionEventPoint();

    ActivateBattleResultPopUpUi();

    // コマンドUiにデータを送信
    CommandUiData commandUiData = new CommandUiData(CommondUi_DeactivateCb, null);
    // Queued after the result popup, with CommondUi_DeactivateCb and no args; the result popup
    // itself gets no callback.
    CvEventMgr.SendActivateQueuedPopUpUiEvent(new CvEventMgr.ActivateQueuedPopUpUiEventArgs(commandUiData));
  }
  //========================================
  // @brief バトルの結果ポップアップのActivate
  //----------------------------------------
  protected override void ActivateBattleResultPopUpUi() {
    // No callback and a fixed false auto flag.
    BattleResultUiData battleResultUiData = new BattleResultUiData(_battleResultData, null, false);
    CvEventMgr.SendActivateQueuedPopUpUiEvent(new CvEventMgr.ActivateQueuedPopUpUiEventArgs(battleResultUiData));
  }
  //========================================
  // @brief バトルタイプの取得
  // @return	取得したバトルタイプ
  //----------------------------------------
  protected override Entity.ContentType GetContentType() {
    BossBattleUiData battleUiData = _battleUiData as BossBattleUiData;
    Entity.ContentType contentType = ClientCommonFunc.GetContentTypeByMissionDbId(battleUiData._missionId);
    return contentType;
  }
  //========================================
  // @brief バトル終了時の動作
  //----------------------------------------
  protected override void SendReqExitBattleEvent() {
    // サーバにバトル終了のリクエスト
    ClCvEventMgr.SendReqExitBossBattleEvent(new ClCvEventMgr.ReqExitBossBattleEventArgs(_battleResultData._battleType, _battleResultData._resultType), HandleResExitBossBattleEvent);
  }
  //========================================
  // @brief ボスバトル退出リクエストのレスポンスイベントハンドラ
  // @param[in]	eventArgs	中継データ
  //----------------------------------------
  protected void HandleResExitBossBattleEvent(System.EventArgs eventArgs) {
    // Uses the mission id kept from ActivateAndUpdateAfterMove to return to mission selection for
    // that mission's stage.
    int stageDbId = MissionDbMgr.GetStageDbId(_bossBattleUiData._missionId);
    MissionSelectSceneUiData missionSelectSceneUiData = new MissionSelectSceneUiData(UiId.MissionSelectUi, stageDbId);
    CvEventMgr.MoveUiEventArgs moveUiEventArgs = new CvEventMgr.MoveUiEventArgs(UiId.MissionSelectSceneUi, missionSelectSceneUiData);
    CvEventMgr.SendMoveUiEvent(this, moveUiEventArgs);
  }
  //========================================
  // @brief ボスの撃破
  // @param[in]	eventArgs	メッセージ引数
  //----------------------------------------
  private void HandleBossDieEvent(System.EventArgs eventArgs) {
    // Stops this object's AudioSource when the boss is defeated.
    gameObject.audio.Stop();
  }
  //========================================
  // @brief バトル放棄メニューで、退出ボタンクリック時のイベントハンドラ
  // @param[in]	eventArgs	中継データ
  //----------------------------------------
  protected override void HandleClickMenuUiExitBtEvent(System.EventArgs eventArgs) {
    // 敗北扱いでこの場所からいなくなる
    _battleResultData = new BattleResultData(BattleType.BossBattle, BattleResultType.Lose, 0, null);
    // Sends the Lose result built just above, with 0 and no reward data, through the normal exit
    // request.
    SendReqExitBattleEvent(); // サーバにバトル終了のリクエスト
  }

  //========================================
  // @brief スティールコインの表示状態更新
  // @param[in]	coin	盗んだコインの量
  //----------------------------------------
  public override void UpdateStealedCoin(long coin) {
    _opponentKaizinCardDeckUiCtrl.UpdateStealedCoin(coin);
  }
  //========================================
  // @brief デバッグ時のUIの初期化
  //----------------------------------------
  protected override void InitForTest() {
    base.InitForTest();
    // Runs the regular Init and then activation with null UiData on the debug path.
    Init();
    ActivateAndUpdateAfterMove(null);
  }
}
