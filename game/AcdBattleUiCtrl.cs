/*
 * Drives the Acd battle screen on top of BattleUiCtrl. It wires up the slot machine and user deck
 * controllers, then picks one of three opponent deck controllers (hero, boss or enemy) from the
 * races in the opponent's current card set. That choice is made both on entry and again when the
 * battle starts. At the end of a battle it queues the result animation, won-card popups, event
 * points and the result popup, and the exit response moves to MissionUi. A retreat uses its own
 * server request and a command popup that carries the coin change before leaving with a Lose
 * result, and a raid push received mid-battle is stored in the shared AcdBattleUiData and passed
 * on to MissionUi.
 */
using System.Collections.Generic;
using UnityEngine;

//----------------------------------------------------------------------
// @brief AcdBattle用のBattleUiCtrl
//----------------------------------------------------------------------
public class AcdBattleUiCtrl : BattleUiCtrl {
  /// <summary>
  /// Prefab slots whose instantiated objects (_go) supply the TacticsMachUiCtrl, the user deck
  /// controller and the SlotMachTopUiCtrl in InitUiCtrl.
  /// </summary>
  public PrefabSlot						_TacticsMachUiPs;
  public PrefabSlot						_BattlerKaizinCardDeckUiPs;
  public PrefabSlot						_SlotMachTopUiPs;
  /// <summary>
  /// Set in InitUiCtrl and read in InitGimmickFacility for the eye lamp widgets, so it must be
  /// assigned before that read.
  /// </summary>
  private SlotMachTopUiCtrl 	_SlotMachTopUiCtrl;
  /// <summary>
  /// Three opponent deck controllers. Per battle, one of them becomes _opponentKaizinCardDeckUiCtrl
  /// through IsExistHero and IsExistBoss, while all three are initialised, deactivated and
  /// uninitialised together.
  /// </summary>
  public EnemyKaizinCardDeckUiCtrl	_EnemyKaizinCardDeckUiCtrl;
  public HeroKaizinCardDeckUiCtrl		_HeroKaizinCardDeckUiCtrl;
  public BossKaizinCardDeckUiCtrl		_BossKaizinCardDeckUiCtrl;
  /// <summary>
  /// Shown together with the mission name only in the ordinary enemy case, and hidden when a hero
  /// or boss opponent is found.
  /// </summary>
  public GameObject						_TopDecoUi;
  public UILabel							_missionNameLb;

  /// <summary>
  /// Cast from the incoming UiData in ActivateAndUpdateAfterMove. StartBattle, both exit handlers
  /// and HandlePushEvent read the mission id, the level or the raid-push flag from it, so they
  /// depend on that call having run.
  /// </summary>
  private AcdBattleUiData			_acdBattleUiData;

  //========================================
  // @brief MonoBehaviourメソッド
  //----------------------------------------
  private void Awake() {
    AwakeUi(UiId.Battle_AcdBattleUi);
  }
  //========================================
  // @brief 初期化
  // @param[in]	initData	初期化用データ
  //----------------------------------------
  public override void Init(IUiInitData initData = null) {
    base.Init(initData);
    // Every opponent deck controller is initialised, because which one is used is only decided
    // later from the battle data.
    _EnemyKaizinCardDeckUiCtrl.Init();
    _HeroKaizinCardDeckUiCtrl.Init();
    _BossKaizinCardDeckUiCtrl.Init();
  }
  //========================================
  // @brief 	全てのコンポーネント参照のセット
  //----------------------------------------
  protected override void InitUiCtrl() {
    // ユーザーのUiの関連付け
    _tmUiCtrl = _TacticsMachUiPs._go.GetComponent<TacticsMachUiCtrl>();
    // Both init data objects receive this controller, giving the child controllers a reference
    // back to the battle UI.
    _tmUiCtrl.Init(new TacticsMachUiInitData(this));
    _userKaizinCardDeckUiCtrl = _BattlerKaizinCardDeckUiPs._go.GetComponent<BattlerKaizinCardDeckUiCtrl>();
    _userKaizinCardDeckUiCtrl.Init(new UserKaizinCardDeckUiInitData(this));

    // コンポーネントを参照
    _SlotMachTopUiCtrl = _SlotMachTopUiPs._go.GetComponent<SlotMachTopUiCtrl>();
  }
  //========================================
  // @brief 	ギミック施設にコンポーネントのセット
  //----------------------------------------
  protected override void InitGimmickFacility() {
    base.InitGimmickFacility();

    GimmickFacility gimmickFacility = GetComponent<GimmickFacility>();

    // ギミック施設にコンポーネントを渡す
    gimmickFacility.topEyeLampL[0] = _SlotMachTopUiCtrl._EyeLampLBack;
    gimmickFacility.topEyeLampL[1] = _SlotMachTopUiCtrl._EyeLampLFore;
    gimmickFacility.topEyeLampR[0] = _SlotMachTopUiCtrl._EyeLampRBack;
    gimmickFacility.topEyeLampR[1] = _SlotMachTopUiCtrl._EyeLampRFore;
    gimmickFacility.slotAtlasHoverAsset = (GetComponent<GimmickFacility>().slotAtlasHoverAsset);
  }
  //========================================
  // @brief 	イベントの開始
  //----------------------------------------
  protected override void InitEventHandler() {
    base.InitEventHandler();

    // Subscribes with += so other listeners stay attached; UninitEventHandler removes the same
    // handler with -=.
    CvEventMgr.HandlePushEvent 			+= HandlePushEvent;
  }
  //========================================
  // @brief 終了処理
  //----------------------------------------
  public override void Uninit() {
    // The deck controllers are uninitialised in the reverse order of Init, before the base
    // teardown.
    _BossKaizinCardDeckUiCtrl.Uninit();
    _HeroKaizinCardDeckUiCtrl.Uninit();
    _EnemyKaizinCardDeckUiCtrl.Uninit();
    base.Uninit();
  }
  //========================================
  // @brief イベントの終了
  //----------------------------------------
  protected override void UninitEventHandler() {
    base.UninitEventHandler();

    CvEventMgr.HandlePushEvent 			-= HandlePushEvent;
    // Cleared by assignment rather than by -=, which drops every handler attached to
    // HandleSlotMachActivatedEvent.
    CvEventMgr.HandleSlotMachActivatedEvent = null;
  }
  //========================================
  // @brief アクティベート
  //----------------------------------------
  public override void Activate() {
    base.Activate();
    // All three opponent deck UIs start hidden; StartBattle later activates only the chosen one.
    _EnemyKaizinCardDeckUiCtrl.Deactivate();
    _HeroKaizinCardDeckUiCtrl.Deactivate();
    _BossKaizinCardDeckUiCtrl.Deactivate();
  }
  //========================================
  // @brief 画面遷移後のUiData更新とアクティベート（アクティベートはUiDataを基に行う）
  // @param[in]	uiData	更新対象のUiData
  //----------------------------------------
  public override void ActivateAndUpdateAfterMove(IUiData uiData) {
    base.ActivateAndUpdateAfterMove(uiData);

    // The UiData must be an AcdBattleUiData. The cast result is kept for StartBattle, the exit and
    // retreat handlers and HandlePushEvent.
    _acdBattleUiData = uiData as AcdBattleUiData;
    MissionDbData missinDbData = MissionDbMgr.Instance.GetMissionDbData(_acdBattleUiData._missionId);

    // A card with race UniversalCop selects the hero deck UI; failing that, a card with race Hero
    // selects the boss deck UI; otherwise the enemy deck UI is used. Only the enemy case shows the
    // top decoration and the mission name. Example: a set of only ordinary enemies falls to the
    // else branch and shows the mission's caption.
    if (IsExistHero(_acdBattleUiData._opponentBattleKaizinCardDeckData)) {
      _opponentKaizinCardDeckUiCtrl = _HeroKaizinCardDeckUiCtrl;
      NGUITools.SetActive(_TopDecoUi, false);
      NGUITools.SetActive(_missionNameLb.gameObject, false);
    }
    else if (IsExistBoss(_acdBattleUiData._opponentBattleKaizinCardDeckData)) {
      _opponentKaizinCardDeckUiCtrl = _BossKaizinCardDeckUiCtrl;
      NGUITools.SetActive(_TopDecoUi, false);
      NGUITools.SetActive(_missionNameLb.gameObject, false);
    }
    else {
      _opponentKaizinCardDeckUiCtrl = _EnemyKaizinCardDeckUiCtrl;
      NGUITools.SetActive(_TopDecoUi, true);
      NGUITools.SetActive(_missionNameLb.gameObject, true);
      _missionNameLb.text = CapDbMgr.GetCap(missinDbData.nameCapId);
    }

    // Runs after the branch above, so the opponent data goes to whichever controller was just
    // chosen.
    _opponentKaizinCardDeckUiCtrl.UpdateData(_battleUiData._opponentBattleKaizinCardDeckData);
    // Plays the AudioSource attached to this GameObject.
    gameObject.audio.Play();

    // Resets the stolen-coin display of the newly selected opponent deck to zero on each entry.
    UpdateStealedCoin(0);

    // 背景の更新
    BgPathColorData bgPathColorData = MissionBgDbMgr.Instance.GetMissionBgPathColorData(missinDbData.missionBgId, _acdBattleUiData._missionLv);
    // The sprite path and tint come from the mission's background id combined with the mission
    // level, so one mission can use different backgrounds per level.
    SpriteLoader.LoadSprite(_bgTx, bgPathColorData._path, new Color(bgPathColorData._r, bgPathColorData._g, bgPathColorData._b));

    // TM用UiDataの作成
    _tmUiCtrl.ActivateAndUpdateAfterMove(new SlotMachUiData(SlotMachControlType.Manual));

    // Called last, once the opponent UI, background and slot machine are set up.
    StartBattlePrepareAction();
  }
  //========================================
  // @brief UI更新
  // @param[in]	uiData	更新するUiのデータ
  //----------------------------------------
  public override void UpdateUi(IUiData uiData) {
    base.UpdateUi(uiData);
  }
  //========================================
  // @brief スティールコインの表示状態更新
  // @param[in]	coin	盗んだコインの量
  //----------------------------------------
  public override void UpdateStealedCoin(long coin) {
    // Forwards to the current opponent deck controller, so it reaches only the UI chosen in
    // ActivateAndUpdateAfterMove or StartBattle.
    _opponentKaizinCardDeckUiCtrl.UpdateStealedCoin(coin);
  }
  //========================================
  // @brief 非アクティベート
  //----------------------------------------
  public override void Deactivate() {
    base.Deactivate();
    _EnemyKaizinCardDeckUiCtrl.Deactivate();
    _HeroKaizinCardDeckUiCtrl.Deactivate();
    _BossKaizinCardDeckUiCtrl.Deactivate();
  }
  //========================================
  // @brief リセット
  //----------------------------------------
  public override void Reset() {
    base.Reset();
  }
  //========================================
  // @brief バトル終了時のUiActivate
  // @param[in]	battleResultData	バトルの結果
  //----------------------------------------
  protected override void ActivateBattleEndUi(BattleResultData battleResultData) {
    base.ActivateBattleEndUi(battleResultData);

    // The won-card popups are queued ahead of the event points and the result popup.
    ActivateBattleResultAni();

    // 獲得カードUiを全てActivateしてキューに突っ込む
    ActivateAcquiredCard();

    ActivateCollectionEventPoint();

    ActivateBattleResultPopUpUi();
  }
  //========================================
  // @brief 獲得カードのActivate
  //----------------------------------------
  private void ActivateAcquiredCard() {
    // Nothing is queued unless the result is a win and reward data exists.
    if (BattleResultType.Win != _battleResultData._resultType) {
      return;
    }
    if (null == _battleResultData._battleRewardData) {
      return;
    }

    BattleRewardData battleRewardData = _battleResultData._battleRewardData;

    // 海神カードの演出
    List<int> kaizinCardIdList = new List<int>();
    // The reward data fills the list; if the list is empty, the loop is skipped.
    battleRewardData.GetKaizinCardIdList(kaizinCardIdList);
    foreach (int cardDbId in kaizinCardIdList) {
      // Read for each card, so the popup gets the Auto or Manual state at the moment it is queued.
      bool isAuto = _tmUiCtrl._curControlType == SlotMachControlType.Auto;
      CardDataCv cardDataCv = new CardDataCv(CardType.KaizinCard, cardDbId);
      PopUpUiData popUpUiData = null;
      // A client setting picks the popup style: the reward popup carries the auto flag, while the
      // grade popup does not.
      if (ClientViewConst._setting._acquiredCardDispUiType == AcquiredCardDisplayUiType.CardRewardUiType) {
        popUpUiData = new KaizinCardRewardUiData(UiId.PopUpUi_KaizinCardReward, cardDataCv, isAuto);
      }
      else {
        popUpUiData = new CardGradeUiData(UiId.PopUpUi_CardGrade, cardDataCv);
      }
      CvEventMgr.SendActivateQueuedPopUpUiEvent(new CvEventMgr.ActivateQueuedPopUpUiEventArgs(popUpUiData));
    }

    // アイテムカードの演出
    List<int> partsCardIdList = new List<int>();
    // Parts cards follow the same pattern as kaizin cards but use the parts reward popup id.
    battleRewardData.GetPartsCardIdList(partsCardIdList);
    foreach (int cardDbId in partsCardIdList) {
      bool isAuto = _tmUiCtrl._curControlType == SlotMachControlType.Auto;
      CardDataCv cardDataCv = new CardDataCv(CardType.PartsCard, cardDbId);
      PopUpUiData popUpUiData = null;
      if (ClientViewConst._setting._acquiredCardDispUiType == AcquiredCardDisplayUiType.CardRewardUiType) {
        popUpUiData = new PartsCardRewardUiData(UiId.PopUpUi_PartsCardReward, cardDataCv, isAuto);
      }
      else {
        popUpUiData = new CardGradeUiData(UiId.PopUpUi_CardGrade, cardDataCv);
      }
      CvEventMgr.SendActivateQueuedPopUpUiEvent(new CvEventMgr.ActivateQueuedPopUpUiEventArgs(popUpUiData));
    }
  }
  //========================================
  // @brief バトルの結果ポップアップのActivate
  //----------------------------------------
  protected override void ActivateBattleResultPopUpUi() {
    bool isAuto = false;
    if (_tmUiCtrl._curControlType == SlotMachControlType.Auto) {
      isAuto = true;
    }

    // Captured by the callback, so CommondUi_DeactivateCb runs only on the first call, however
    // often the callback fires.
    bool isSended = false;
    var battleResultUiData = new BattleResultUiData(_battleResultData, () => {
      if (false == isSended) {
        isSended = true;
        CommondUi_DeactivateCb(null); // ここでデータ送信開始
      }
    }, isAuto);
    CvEventMgr.SendActivateQueuedPopUpUiEvent(new CvEventMgr.ActivateQueuedPopUpUiEventArgs(battleResultUiData));
  }
  //========================================
  // @brief カードマッチバフ終了時のコールバックメソッド
  //----------------------------------------
  protected override void EndCardMatchBuffCb() {
    base.EndCardMatchBuffCb();
  }
  //========================================
  // @brief バトル開始
  //----------------------------------------
  protected override void StartBattle() {
    base.StartBattle();

    // Repeats the opponent selection from ActivateAndUpdateAfterMove, then activates the chosen
    // controller with the opponent deck.
    if (IsExistHero(_acdBattleUiData._opponentBattleKaizinCardDeckData)) {
      _opponentKaizinCardDeckUiCtrl = _HeroKaizinCardDeckUiCtrl;
    }
    else if (IsExistBoss(_acdBattleUiData._opponentBattleKaizinCardDeckData)) {
      _opponentKaizinCardDeckUiCtrl = _BossKaizinCardDeckUiCtrl;
    }
    else {
      _opponentKaizinCardDeckUiCtrl = _EnemyKaizinCardDeckUiCtrl;
    }
    _opponentKaizinCardDeckUiCtrl.ActivateAndUpdateUi(_battleUiData._opponentBattleKaizinCardDeckData);

    // The slot machine is activated only from this queued start_battle effect's callback, not
    // right away as in the boss battle.
    var sfxPopUpUiData = new SfxPopUpUiData("start_battle", () => {
      _tmUiCtrl.HandleActivateEvent();
    });
    CvEventMgr.SendActivateQueuedPopUpUiEvent(new CvEventMgr.ActivateQueuedPopUpUiEventArgs(sfxPopUpUiData));
  }
  //========================================
  // @brief 味方キャラクターがそんざいするかどうか
  // @param[in]	deckData	判定対象となる敵　
  //----------------------------------------
  private bool IsExistHero(BattleKaizinCardDeckData deckData) {
    bool isExistHero = false;

    // Only the deck's current card set is inspected.
    BattleKaizinCardSetCvData battleKaizinCardSetCvData = deckData.GetCurKaizinCardSetCvData();
    foreach (BattleKaizinCardCvData battleKaizinCardCvData in battleKaizinCardSetCvData._battleKaizinCardCvDataList) {
      // Each card id is looked up as an enemy DB entry. The first UniversalCop race stops the scan
      // and returns true, and an empty set returns false.
      EnemyDbData enemyDbData = EnemyDbMgr.Instance.GetEnemyDbData(battleKaizinCardCvData._battlekaizinCardData._id);
      RaceType raceType = EnemyDbMgr.GetRaceType(enemyDbData.race);
      if (raceType == RaceType.UniversalCop) {
        isExistHero = true;
        break;
      }
    }

    return isExistHero;
  }
  //========================================
  // @brief ボスキャラクターがそんざいするかどうか
  // @param[in]	deckData	判定対象となる敵　
  //----------------------------------------
  private bool IsExistBoss(BattleKaizinCardDeckData deckData) {
    bool isExistBoss = false;

    BattleKaizinCardSetCvData battleKaizinCardSetCvData = deckData.GetCurKaizinCardSetCvData();
    foreach (BattleKaizinCardCvData battleKaizinCardCvData in battleKaizinCardSetCvData._battleKaizinCardCvDataList) {
      // Same scan as IsExistHero but matching RaceType.Hero. Because IsExistHero is checked first,
      // a set containing both races is treated as the hero case.
      EnemyDbData enemyDbData = EnemyDbMgr.Instance.GetEnemyDbData(battleKaizinCardCvData._battlekaizinCardData._id);
      RaceType raceType = EnemyDbMgr.GetRaceType(enemyDbData.race);
      if (raceType == RaceType.Hero) {
        isExistBoss = true;
        break;
      }
    }

    return isExistBoss;
  }
  //========================================
  // @brief バトルタイプの取得
  // @return	取得したバトルタイプ
  //----------------------------------------
  protected override Entity.ContentType GetContentType() {
    // The content type is derived from the mission id of the Acd UiData.
    AcdBattleUiData battleUiData = _battleUiData as AcdBattleUiData;
    Entity.ContentType contentType = ClientCommonFunc.GetContentTypeByMissionDbId(battleUiData._missionId);
    return contentType;
  }
  //========================================
  // @brief バトル終了時の動作
  //----------------------------------------
  protected override void SendReqExitBattleEvent() {
    // サーバにバトル終了のリクエスト
    ClCvEventMgr.SendReqExitAcdBattleEvent(new ClCvEventMgr.ReqExitAcdBattleEventArgs(_battleResultData._battleType, _battleResultData), HandleResAcdExitBattleEvent);
  }
  //========================================
  // @brief バトル放棄時の動作
  //----------------------------------------
  private void SendReqRetreatBattleEvent() {
    // サーバにバトル終了のリクエスト
    ClCvEventMgr.SendReqRetreatAcdBattleEvent(null, HandleResAcdRetreatBattleEvent);
  }
  //========================================
  // @brief アドベンチャードバトル退出リクエストのレスポンスイベントハンドラ
  // @param[in]	eventArgs	中継データ
  //----------------------------------------
  protected void HandleResAcdExitBattleEvent(System.EventArgs eventArgs) {
    // 座標関連付けUiへ戻る
    ClCvEventMgr.ResExitAcdBattleEventArgs resExitBattleEventArgs = eventArgs as ClCvEventMgr.ResExitAcdBattleEventArgs;
    // The result type and coin change come from the server response, and the raid-push flag, which
    // HandlePushEvent may have set during battle, is passed along.
    MissionUiData missionUiData = new MissionUiData(_acdBattleUiData._missionId, UiId.BattleSceneUi, resExitBattleEventArgs._battleResultType, resExitBattleEventArgs._changedCoin, _acdBattleUiData._receivedRaidPush);
    // Carries the slot machine's Auto or Manual mode over to the mission screen.
    missionUiData._controlType = _tmUiCtrl._curControlType;
    CvEventMgr.MoveUiEventArgs moveUiEventArgs = new CvEventMgr.MoveUiEventArgs(UiId.MissionUi, missionUiData);
    CvEventMgr.SendMoveUiEvent(this, moveUiEventArgs);
  }
  //========================================
  // @brief アドベンチャードバトル放棄リクエストのレスポンスイベントハンドラ
  // @param[in]	eventArgs	中継データ
  //----------------------------------------
  protected void HandleResAcdRetreatBattleEvent(System.EventArgs eventArgs) {
    // 座標関連付けUiへ戻る
    ClCvEventMgr.ResRetreatAcdBattleEventArgs resRetreatAcdBattleEventArgs = eventArgs as ClCvEventMgr.ResRetreatAcdBattleEventArgs;

    // Wraps the coin change from the retreat response for the command popup, which hands it back
    // to CommandUi_DeactivateCb.
    AcdBattleCommandUiArgs commandUiArgs = new AcdBattleCommandUiArgs(resRetreatAcdBattleEventArgs._changedCoin);
    CommandUiData commandUiData = new CommandUiData(CommandUi_DeactivateCb, commandUiArgs);
    CvEventMgr.SendActivateQueuedPopUpUiEvent(new CvEventMgr.ActivateQueuedPopUpUiEventArgs(commandUiData));
  }
  //========================================
  // @brief AcdBattleCommandUi非アクティベートコールバック
  // @param[in]	commandUiArgs	CommandUiで受け取るAcdBattle用のレスポンスデータ
  //----------------------------------------
  private void CommandUi_DeactivateCb(CommandUiArgs commandUiArgs) {
    AcdBattleCommandUiArgs acdBattleCommandUiArgs = commandUiArgs as AcdBattleCommandUiArgs;
    // A retreat always returns to MissionUi as a Lose, with the coin change taken from the args,
    // so the args must be an AcdBattleCommandUiArgs.
    MissionUiData missionUiData = new MissionUiData(_acdBattleUiData._missionId, UiId.BattleSceneUi, BattleResultType.Lose, acdBattleCommandUiArgs._changedCoin, _acdBattleUiData._receivedRaidPush);
    CvEventMgr.MoveUiEventArgs moveUiEventArgs = new CvEventMgr.MoveUiEventArgs(UiId.MissionUi, missionUiData);
    CvEventMgr.SendMoveUiEvent(this, moveUiEventArgs);
  }
  //========================================
  // @brief バトル退出メニューで、退出ボタンクリック時のイベントハンドラ
  // @param[in]	eventArgs	中継データ
  //----------------------------------------
  protected override void HandleClickMenuUiExitBtEvent(System.EventArgs eventArgs) {
    // サーバにバトル終了のリクエスト
    SendReqRetreatBattleEvent();
  }
  //========================================
  // @brief プッシュイベント発生時のイベントハンドラ
  // @param[in]	eventSender	イベント送信者
  // @param[in]	eventArgs	イベント引数
  //----------------------------------------
  private void HandlePushEvent(object eventSender, System.EventArgs eventArgs) {
    // Any push event marks the raid push as received; nothing here resets the flag, and it is
    // passed to MissionUi on exit.
    _acdBattleUiData.UpdateRecivedRaidPush(true); // レイドプッシュが届いた
  }
  //========================================
  // @brief クリックレバーボタンイベントハンドラ
  //----------------------------------------
  public override void HandleClickLeverBtEvent() {
    // Does not call the base; it sends a request for the slot machine result with no arguments.
    ClCvEventMgr.SendReqTmResultDataCvEvent(new ClCvEventMgr.ReqTmResultDataCvEventArgs(null));
  }
}
