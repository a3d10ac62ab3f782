/*
 * Drives the raid battle screen on top of the shared battle controller. Initialisation wires the
 * same tactics machine, user deck and top lamps as the PVP screen, plus a hero deck that takes
 * over as the opponent deck once data arrives and stays inactive until StartBattle. At battle end
 * it queues result, card and item popups. The exit reply then returns to the screen recorded in
 * RaidBattleUiData._prevUiId: the mission screen gets a MissionUiData, and the raid scene is
 * entered through RaidSceneUiCtrl.MoveUi. Retreating from the menu uses a separate request whose
 * reply is reported to the mission as a loss, and raid push events that arrive in the meantime are
 * recorded on mission-sourced data.
 */
using UnityEngine;
using System.Collections.Generic;

public class RaidBattleUiCtrl : BattleUiCtrl
{
    // Prefabのポインタ
    public PrefabSlot _TacticsMachUiPs;
    public PrefabSlot _BattlerKaizinCardDeckUiPs;
    public PrefabSlot _SlotMachTopUiPs;
    SlotMachTopUiCtrl _SlotMachTopUiCtrl;

    // 初期化時カイジン持ち主設定
    public HeroKaizinCardDeckUiCtrl  _HeroKaizinCardDeckUiCtrl;

    // リーダー・盛るアイコン用差し込み部分
    public GameObject _TopDecoUi;

    // UIデータ
    private RaidBattleUiData _raidBattleUiData = null;

    //--------------------------------------------------
    // MonoBehaviourメソッド
    //--------------------------------------------------		
    private void Awake()
    {
        // Registers under Battle_RaidBattleUi, the same id the mission return data below names
        // as the source.
        AwakeUi(UiId.Battle_RaidBattleUi);
    }

    public override void Init(IUiInitData initData = null)
    {
        base.Init(initData);
        // The hero deck gets its own Init here; InitUiCtrl does not touch it.
        _HeroKaizinCardDeckUiCtrl.Init();
    }

    protected override void InitUiCtrl()
    {
        _tmUiCtrl = _TacticsMachUiPs._go.GetComponent<TacticsMachUiCtrl>();
        _tmUiCtrl.Init(new TacticsMachUiInitData(this));
        _userKaizinCardDeckUiCtrl = _BattlerKaizinCardDeckUiPs._go.GetComponent<BattlerKaizinCardDeckUiCtrl>();
        _userKaizinCardDeckUiCtrl.Init(new UserKaizinCardDeckUiInitData(this));
        _SlotMachTopUiCtrl = _SlotMachTopUiPs._go.GetComponent<SlotMachTopUiCtrl>();
    }

    protected override void InitGimmickFacility()
    {
        base.InitGimmickFacility();

        GimmickFacility gimmickFacility = GetComponent<GimmickFacility>();
        gimmickFacility.topEyeLampL[(int)EyeLampAni.BACK] = _SlotMachTopUiCtrl._EyeLampLBack;
        gimmickFacility.topEyeLampL[(int)EyeLampAni.FORE] = _SlotMachTopUiCtrl._EyeLampLFore;
        gimmickFacility.topEyeLampR[(int)EyeLampAni.BACK] = _SlotMachTopUiCtrl._EyeLampRBack;
        gimmickFacility.topEyeLampR[(int)EyeLampAni.FORE] = _SlotMachTopUiCtrl._EyeLampRFore;
        gimmickFacility.slotAtlasHoverAsset = GetComponent<GimmickFacility>().slotAtlasHoverAsset;
    }

    protected override void InitEventHandler()
    {
        base.InitEventHandler();
        // Added with += and removed in UninitEventHandler, so init and uninit must pair up, or the
        // handler runs once per extra registration.
        CvEventMgr.HandlePushEvent += HandlePushEvent;
    }

    public override void Uninit()
    {
        // The hero deck is uninitialised before the base, the reverse of the order in Init.
        _HeroKaizinCardDeckUiCtrl.Uninit();
        base.Uninit();
    }

    protected override void UninitEventHandler()
    {
        base.UninitEventHandler();

        CvEventMgr.HandlePushEvent -= HandlePushEvent;
        CvEventMgr.HandleSlotMachActivatedEvent = null; // リセット仕切れないので命令を送れる可能性があるなら製造時に命令を送った場所で最後に消してください
    }

    public override void Activate()
    {
        base.Activate();

        // Keeps the hero deck inactive after activation; it is shown only when StartBattle
        // activates it.
        _HeroKaizinCardDeckUiCtrl.Deactivate();
    }

    public override void ActivateAndUpdateAfterMove(IUiData uiData)
    {
        base.ActivateAndUpdateAfterMove(uiData);

        // UIデータ取得
        _raidBattleUiData = (uiData as RaidBattleUiData);
 
        // カード山の更新
        _opponentKaizinCardDeckUiCtrl = _HeroKaizinCardDeckUiCtrl;
        NGUITools.SetActive(_TopDecoUi, false);
        // The opponent field was just pointed at the hero deck, so this call and the stolen-coin
        // reset below reach the hero deck; here it only takes the data, and StartBattle activates
        // it with the same data.
        _opponentKaizinCardDeckUiCtrl.UpdateData(_battleUiData._opponentBattleKaizinCardDeckData);
        this.gameObject.audio.Play();

        // 強奪コインの表示
        UpdateStealedCoin(0);

        // RAIL演出Dbの設定
        RailBattleDbData railBattleDbData = RailBattleDbMgr.Instance.GetRailBattleDbData(_raidBattleUiData._railBattleDbId);
        // The background comes from the rail battle record looked up by the data's
        // _railBattleDbId.
        SpriteLoader.LoadSprite(_bgTx, railBattleDbData._bgPath, null);

        // スロットマシンを起動させる
        _tmUiCtrl.ActivateAndUpdateAfterMove(new SlotMachUiData(SlotMachControlType.Manual));

        // 戦闘準備演出の開始
        StartBattlePrepareAction();
    }

    //========================================
    // UIデータ適用処理
    //========================================
    public override void UpdateUi(IUiData uiData)
    {
        base.UpdateUi(uiData);
    }

    //========================================
    // コイン登録
    //========================================
    public override void UpdateStealedCoin(long coin)
    {
        // Goes to whatever _opponentKaizinCardDeckUiCtrl points at, which after activation is the
        // hero deck.
        _opponentKaizinCardDeckUiCtrl.UpdateStealedCoin(coin);
    }

    public override void Deactivate()
    {
        base.Deactivate();
        // カイジンのEventを受け取らないようにします
        _HeroKaizinCardDeckUiCtrl.Deactivate();
    }

    public override void Reset()
    {
        base.Reset();
    }

    protected override void ActivateBattleEndUi(BattleResultData battleResultData)
    {
        // After the base, queues in this order the result animation, acquired cards and items, the
        // collection event point step, the result popups, and the command popup whose callback is
        // CommondUi_DeactivateCb.
        base.ActivateBattleEndUi(battleResultData);

        // 戦闘後演出の開始
        ActivateBattleResultAni();

        // カード獲得演出のON・OFF
        ActivateAcquiredCard();

        // 収集箇所領域のポイント演出を行うかの確認
        ActivateCollectionEventPoint();

        // 戦闘結果ポップアップUIイベントの送信
        ActivateBattleResultPopUpUi();

        // タツジンへの戦闘終了の連絡
        CommandUiData commandUiData = new CommandUiData(CommondUi_DeactivateCb);
        CvEventMgr.SendActivateQueuedPopUpUiEvent(new CvEventMgr.ActivateQueuedPopUpUiEventArgs(commandUiData, null));
    }

    //========================================
    // カード獲得演出関連
    //========================================
    private void ActivateAcquiredCard()
    {
        // Nothing is queued unless the battle was won and reward data exists; the reward data is
        // then cast to RaidBattleRewardData.
        if (_battleResultData._resultType != BattleResultType.Win || _battleResultData._battleRewardData == null)
        {
            return;
        }

        // カードリストを取得
        RaidBattleRewardData raidBattleRewardData = _battleResultData._battleRewardData as RaidBattleRewardData;
        List<int> cardIdList;

        // カイジンカードがドロップに含まれていた場合
        raidBattleRewardData.GetAcquiredKaizinCardIdList(out cardIdList);
        // Queues one popup per id, kaizin cards first, then parts cards, then items; a win that
        // drops two kaizin cards and one parts card queues three card popups in that order. The
        // display setting picks either the reward popup, which takes the auto flag, or the grade
        // popup, which does not.
        foreach (int kaizinCardId in cardIdList)
        {
            // AUTO中か？キャッシュしている理由は途中でAUTO止めた場合対策
            bool isAuto = (_tmUiCtrl._curControlType == SlotMachControlType.Auto);

            CardDataCv cardDataCv = new CardDataCv(CardType.KaizinCard, kaizinCardId);

            // カイジンカード獲得結果ポップアップUIイベントの送信
            PopUpUiData popUpUi = null;
            if (ClientViewConst._setting._acquiredCardDispUiType == AcquiredCardDisplayUiType.CardRewardUiType)
            {
                popUpUi = new KaizinCardRewardUiData(UiId.PopUpUi_KaizinCardReward, cardDataCv, isAuto);
            }
            else
            {
                popUpUi = new CardGradeUiData(UiId.PopUpUi_CardGrade, cardDataCv);
            }
            CvEventMgr.SendActivateQueuedPopUpUiEvent(new CvEventMgr.ActivateQueuedPopUpUiEventArgs(popUpUi, null));
        }

        // パーツカードがドロップに含まれていた場合
        raidBattleRewardData.GetAcquiredPartsCardIdList(out cardIdList);
        foreach (int partsCardId in cardIdList)
        {
            // AUTO中か？キャッシュしている理由は途中でAUTO止めた場合対策
            bool isAuto = (_tmUiCtrl._curControlType == SlotMachControlType.Auto);

            CardDataCv cardDataCv = new CardDataCv(CardType.PartsCard, partsCardId);

            PopUpUiData popUpUi = null;
            if (ClientViewConst._setting._acquiredCardDispUiType == AcquiredCardDisplayUiType.CardRewardUiType)
            {
                popUpUi = new PartsCardRewardUiData(UiId.PopUpUi_PartsCardReward, cardDataCv, isAuto);
            }
            else
            {
                popUpUi = new CardGradeUiData(UiId.PopUpUi_CardGrade, cardDataCv);
            }
            CvEventMgr.SendActivateQueuedPopUpUiEvent(new CvEventMgr.ActivateQueuedPopUpUiEventArgs(popUpUi, null));
        }

        // 入手アイテム
        List<Entity.ItemStackChanged> normalItemList;
        raidBattleRewardData.GetAcquiredNormalItemIdList(out normalItemList);
        // Queues one popup per acquired item stack, after all card popups.
        foreach (Entity.ItemStackChanged normalItem in normalItemList)
        {
            // AUTO中か？キャッシュしている理由は途中でAUTO止めた場合対策
            bool isAuto = false;
            if (_tmUiCtrl._curControlType == SlotMachControlType.Auto)
            {
                isAuto = true;
            }
            PopUpUiData popUpUi = null;
            if (ClientViewConst._setting._acquiredCardDispUiType == AcquiredCardDisplayUiType.CardRewardUiType)
            {
                popUpUi = new NormalItemRewardUiData(UiId.PopUpUi_NormalItemReward, normalItem, isAuto);
            }
            else
            {
                popUpUi = new NormalItemRewardUiData(UiId.PopUpUi_NormalItemReward, normalItem, isAuto);
            }
            CvEventMgr.SendActivateQueuedPopUpUiEvent(new CvEventMgr.ActivateQueuedPopUpUiEventArgs(popUpUi, null));
        }
    }

    protected override void ActivateBattleResultPopUpUi()
    {
        // AUTO中か？キャッシュしている理由は途中でAUTO止めた場合対策
        bool isAuto = false;
        // Read once, then shared by the result popup and the event-point reward popup.
        if (_tmUiCtrl._curControlType == SlotMachControlType.Auto)
        {
            isAuto = true;
        }

        // 戦闘結果ポップアップUIデータの取得
        RaidBattleResultData cfBattleResult = _battleResultData as RaidBattleResultData;
        RaidBattleResultUiData battleResultUiData = new RaidBattleResultUiData(cfBattleResult, isAuto);
        // ポップアップUIイベントの送信
        CvEventMgr.SendActivateQueuedPopUpUiEvent(new CvEventMgr.ActivateQueuedPopUpUiEventArgs(battleResultUiData, null));

        // キャンペーンイベントポイント（報酬を貰ったら有効になるケース）
        if (cfBattleResult._stepReward != null)
        {
            RewardConfirmPopUpUiData stepRewardPopUpUiData = new RewardConfirmPopUpUiData(RewardConfirmPopUpType.EventPointReward, cfBattleResult._stepReward, isAuto);
            CvEventMgr.SendActivateQueuedPopUpUiEvent(new CvEventMgr.ActivateQueuedPopUpUiEventArgs(stepRewardPopUpUiData, null));
        }
    }

    //========================================
    // 内部処理
    //========================================
    protected override Entity.ContentType GetContentType()
    {
        // Raid battles always report the Raid content type.
        return Entity.ContentType.Raid;
    }

    protected override void EndCardMatchBuffCb()
    {
        base.EndCardMatchBuffCb();
    }

    protected override void StartBattle()
    {
        // After the base, the hero deck is activated with the opponent deck data and the
        // start_battle effect is queued; the tactics machine is activated from that effect's
        // callback.
        base.StartBattle();

        // 敵(ヒーロー)の表示をしたいので初戦だけ
        _opponentKaizinCardDeckUiCtrl = _HeroKaizinCardDeckUiCtrl;
        _opponentKaizinCardDeckUiCtrl.ActivateAndUpdateUi(_battleUiData._opponentBattleKaizinCardDeckData);
        // START演出
        SfxPopUpUiData sfxPopUpUiData = new SfxPopUpUiData("start_battle",
            () => {
                _tmUiCtrl.HandleActivateEvent();
            });
        CvEventMgr.SendActivateQueuedPopUpUiEvent(new CvEventMgr.ActivateQueuedPopUpUiEventArgs(sfxPopUpUiData, null));
    }

    /// <summary>
    /// Sends the whole result object with the exit request; the reply is handled by
    /// HandleResRaidExitBattleEvent.
    /// </summary>
    protected override void SendReqExitBattleEvent()
    {
        // 戦闘終了要求イベントの送信
        ClCvEventMgr.SendReqExitRaidBattleEvent(
            new ClCvEventMgr.ReqExitRaidBattleEventArgs(
                _battleResultData._battleType,
                _battleResultData),
            HandleResRaidExitBattleEvent);
    }

    /// <summary>
    /// Sends no arguments; the reply is handled by HandleResRaidRetreatBattleEvent.
    /// </summary>
    private void SendReqRetreatBattleEvent()
    {
        // 戦闘撤退要求イベントの送信
        ClCvEventMgr.SendReqRetreatRaidBattleEvent(
            null, HandleResRaidRetreatBattleEvent);
    }

    protected void HandleResRaidExitBattleEvent(System.EventArgs eventArgs)
    {
        // 戦闘終了要求の完了通知イベントのデータを取得
        ClCvEventMgr.ResExitRaidBattleEventArgs args = eventArgs as ClCvEventMgr.ResExitRaidBattleEventArgs;

        // 呼び出しもとがミッションの場合
        if (_raidBattleUiData._prevUiId == UiId.MissionUi)
        {
            // 戦闘ページUIデータの取得
            RaidBattleUiDataFromMission raidBattleUiDataFromMission = (_raidBattleUiData as RaidBattleUiDataFromMission);
            // Returns to the mission screen naming this screen as the source, with the reply's
            // result type and coin change and the stored push flag; the push-sent flag and the
            // current control mode are set after construction. When _prevUiId is neither the
            // mission nor the raid scene, no move happens.
            MissionUiData missionUiData = new MissionUiData(
                raidBattleUiDataFromMission._missionId,
                UiId.Battle_RaidBattleUi,
                args._battleResultType, 
                args._changedCoin,
				_raidBattleUiData._receivedRaidPush,
				false,
                0);
            missionUiData._pushSent = args._pushSent;
            missionUiData._controlType = _tmUiCtrl._curControlType;

            // 戦闘ページUIイベントの送信
            CvEventMgr.SendMoveUiEvent(this, new CvEventMgr.MoveUiEventArgs(UiId.MissionUi, missionUiData, null));
        }
        // 呼び出しもとがレイドの場合
        else if (_raidBattleUiData._prevUiId == UiId.RaidSceneUi)
        {
            RaidSceneUiCtrl.MoveUi( this );
        }
    }

    protected void HandleResRaidRetreatBattleEvent(System.EventArgs eventArgs)
    {
        // 継続要求の完了通知イベントのデータを取得]
        ClCvEventMgr.ResRetreatRaidBattleEventArgs args = eventArgs as ClCvEventMgr.ResRetreatRaidBattleEventArgs;

        // タツジンへの戦闘終了の連絡
        AcdBattleCommandUiArgs commandUiArgs = new AcdBattleCommandUiArgs(args._changedCoin);
        // The changed coin travels in the command args to CommandUi_DeactivateCb, which runs when
        // the command popup calls back.
        CommandUiData commandUiData = new CommandUiData(CommandUi_DeactivateCb, commandUiArgs);
        CvEventMgr.SendActivateQueuedPopUpUiEvent(new CvEventMgr.ActivateQueuedPopUpUiEventArgs(commandUiData, null));
    }

    private void CommandUi_DeactivateCb(CommandUiArgs commandUiArgs)
    {
        AcdBattleCommandUiArgs cmdArgs = commandUiArgs as AcdBattleCommandUiArgs;

        // 呼び出しもとがミッションの場合
        if (_raidBattleUiData._prevUiId == UiId.MissionUi)
        {
            // 戦闘ページUIデータの取得
            RaidBattleUiDataFromMission raidBattleUiDataFromMission = (_raidBattleUiData as RaidBattleUiDataFromMission);
            // A retreat is reported to the mission as a loss, with the coin change from the
            // retreat reply and the last recorded push flag; unlike the exit path, the push-sent
            // flag and control mode are left unset.
            MissionUiData missionUiData = new MissionUiData(
                raidBattleUiDataFromMission._missionId,
                UiId.Battle_RaidBattleUi,
                BattleResultType.Lose,
				cmdArgs._changedCoin,
                _raidBattleUiData._receivedRaidPush,
                false,
                0
			);
            MissionUiData data = missionUiData;

            // 移動元UI（敵選択UI）への遷移、及び受け渡し情報入力
            CvEventMgr.MoveUiEventArgs args = new CvEventMgr.MoveUiEventArgs(UiId.MissionUi, data, null);
            CvEventMgr.SendMoveUiEvent(this, args);
        }
        // 呼び出しもとがレイドの場合
        else if (_raidBattleUiData._prevUiId == UiId.RaidSceneUi)
        {
            RaidSceneUiCtrl.MoveUi(this);
        }
    }

    protected override void HandleClickMenuUiExitBtEvent(System.EventArgs eventArgs)
    {
        // The menu exit button retreats instead of requesting a battle result.
        SendReqRetreatBattleEvent();
    }

    private void HandlePushEvent(object eventSender, System.EventArgs eventArgs)
    {
        // 呼び出しもとがミッションの場合
        if (_raidBattleUiData._prevUiId == UiId.MissionUi)
        {
            // 戦闘ページUIデータの取得
            RaidBattleUiDataFromMission raidBattleUiDataFromMission = (_raidBattleUiData as RaidBattleUiDataFromMission);
            // Only mission-sourced data records the push; the same object's flag is read when the
            // MissionUiData is built on exit or retreat.
            raidBattleUiDataFromMission.UpdateReceivedRaidPush( true );
        }
    }

    //レバーを押した結果を取りに行く
    public override void HandleClickLeverBtEvent()
    {
        // Overrides the lever press to send a tactics machine result request with null args and no
        // callback.
        ClCvEventMgr.SendReqTmResultDataCvEvent(new ClCvEventMgr.ReqTmResultDataCvEventArgs(null), null);
    }

}
