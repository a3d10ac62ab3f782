/*
 * Drives the player-versus-player battle screen on top of the shared battle controller, for both
 * the DNA and the ranking variants chosen by PvpBattleUiData._pvpBattleType. Initialisation takes
 * the tactics slot machine, the user card deck and the top slot-machine lamps from prefab slots.
 * On activation it either follows the trap path, which stops the reels and builds a loss result
 * locally, or starts the battle preparation. At battle end it queues result popups in a fixed
 * order. The exit request differs per variant: DNA battles get a direct callback that returns to
 * the DNA page, while ranking battles are answered through a handler set in InitEventHandler that
 * returns to the ranking page.
 */
using System;
using UnityEngine;

public class PvpBattleUiCtrl : BattleUiCtrl 
{
	// Prefabのポインタ
	public PrefabSlot		_TacticsMachUiPs;
	/// <summary>
	/// Its game object must carry a BattlerKaizinCardDeckUiCtrl, since InitUiCtrl fetches that type
	/// and stores it as the user deck.
	/// </summary>
	public PrefabSlot       _BattlerKaizinCardDeckUiPs;
	public PrefabSlot		_SlotMachTopUiPs;
    /// <summary>
    /// Set in InitUiCtrl and dereferenced by InitGimmickFacility for the eye lamp sprites, so
    /// InitUiCtrl must have run first.
    /// </summary>
    SlotMachTopUiCtrl _SlotMachTopUiCtrl;

	// UIデータ
	private PvpBattleUiData	_pvpBattleUiData = null;

	//--------------------------------------------------
	// MonoBehaviourメソッド
	//--------------------------------------------------		
	private void Awake() 
	{
		AwakeUi(UiId.Battle_PvpBattleUi);
	}

	public override void Init(IUiInitData initData = null)
	{
		base.Init(initData);
        // Only the opponent deck is initialised here, without init data; the user deck gets its
        // init data in InitUiCtrl.
        _opponentKaizinCardDeckUiCtrl.Init();
	}

	protected override void InitUiCtrl()
    {
        // Each controller is taken from its prefab slot's game object; GetComponent returns null
        // when the component is absent, and the Init call that follows would then throw.
        _tmUiCtrl = _TacticsMachUiPs._go.GetComponent<TacticsMachUiCtrl>();
        _tmUiCtrl.Init( new TacticsMachUiInitData(this) );
        _userKaizinCardDeckUiCtrl = _BattlerKaizinCardDeckUiPs._go.GetComponent<BattlerKaizinCardDeckUiCtrl>();
        _userKaizinCardDeckUiCtrl.Init(new UserKaizinCardDeckUiInitData(this));
        _SlotMachTopUiCtrl = _SlotMachTopUiPs._go.GetComponent<SlotMachTopUiCtrl>();
	}

    protected override void InitGimmickFacility()
    {
        base.InitGimmickFacility();

        GimmickFacility gimmickFacility = GetComponent<GimmickFacility>();
        // Hands the top slot machine's left and right eye lamp sprites to the gimmick facility,
        // one per EyeLampAni layer, using the enum value as the array index.
        gimmickFacility.topEyeLampL[(int)EyeLampAni.BACK] = _SlotMachTopUiCtrl._EyeLampLBack;
        gimmickFacility.topEyeLampL[(int)EyeLampAni.FORE] = _SlotMachTopUiCtrl._EyeLampLFore;
        gimmickFacility.topEyeLampR[(int)EyeLampAni.BACK] = _SlotMachTopUiCtrl._EyeLampRBack;
        gimmickFacility.topEyeLampR[(int)EyeLampAni.FORE] = _SlotMachTopUiCtrl._EyeLampRFore;
        gimmickFacility.slotAtlasHoverAsset = GetComponent<GimmickFacility>().slotAtlasHoverAsset;
    }

    protected override void InitEventHandler()
    {
        base.InitEventHandler();

        // Assigned with = rather than +=, so it replaces any handler set before; ranking exit
        // replies arrive only here, because SendReqExitBattleEvent passes no callback for that
        // variant.
        ClCvEventMgr.HandleResExitRankingPvpBattleEvent = new EventHandlerWithArgs( HandleResExitRankingPvpBattleEvent );
    }

    public override void Uninit()
    {
        base.Uninit();
    }

	public override void Activate() 
	{
		base.Activate();
	}

	public override void ActivateAndUpdateAfterMove( IUiData uiData )
	{
		// The base runs first and the data is cast afterwards; anything other than PvpBattleUiData
		// leaves _pvpBattleUiData null, and the agit lookup and trap check below would throw.
		base.ActivateAndUpdateAfterMove( uiData );

		// UIデータ取得
		_pvpBattleUiData = (uiData as PvpBattleUiData);
 
		// カード山の更新
		_opponentKaizinCardDeckUiCtrl.ActivateAndUpdateUi( _battleUiData._opponentBattleKaizinCardDeckData );

        // 強奪コインの表示
        UpdateStealedCoin(0);

		// UIデータ取得
		AgitDbData agitDbData = AgitDbMgr.Instance.GetAgitDataDb( _pvpBattleUiData._pvpTargetDetailData._agitDbId );

		// 画像の設定
		SpriteLoader.LoadSprite( _bgTx, agitDbData.illustPath, null );

		// 敵に設置されている罠に引っかかってしまった場合、即負け
		if( _pvpBattleUiData._isTrap )
		{
			// リーダーカードの種族タイプ
			KaizinType leaderKaizinType = ClCvCommonInterface.Instance._clCtrl.GetLeaderKaizinType();

			// ポップアップUIイベントの送信
            // 捕縛完了ポップアップ
			AideFullPopUpUiData aideFullPopUpUiData = new AideFullPopUpUiData( leaderKaizinType, CapDbMgr.GetCap("trap_was_set"), ActivateBattleLoseUi );
            // The popup's close callback is ActivateBattleLoseUi, so the loss result is built only
            // when this popup calls back; the preparation action and sound in the else branch
            // never run on this path.
            ClientViewFunc.ActivatePopUpEvent( aideFullPopUpUiData );

			// スロットマシンを停止させる
			for( int reelIdx=0; reelIdx<3; ++reelIdx )
			{
				// Sends a deactivate event to reels 0, 1 and 2, so the slot machine cannot be
				// played while the trap loss runs.
				CvEventMgr.SendActivateReelEvent( new CvEventMgr.ActivateReelEventArgs(reelIdx, false) );
			}
		}
		// 戦闘準備演出の開始	
		else 
		{
			// 戦闘準備演出の開始
			StartBattlePrepareAction();

			// サウンド鳴らす
			this.gameObject.audio.Play();		
		}
	}

	//========================================
	// UIデータ適用処理
	//========================================
	public override void UpdateUi( IUiData uiData )
	{
		base.UpdateUi( uiData );
	}

    //========================================
    // コイン登録
    //========================================
    public override void UpdateStealedCoin(long coin)
    {
        // Stolen coins are shown on the opponent deck; activation calls this with 0 so each battle
        // starts the display from zero.
        _opponentKaizinCardDeckUiCtrl.UpdateStealedCoin(coin);
    }

	public override void Deactivate() 
	{
		base.Deactivate();
	}

	public override void Reset() 
	{
		base.Reset();	
	}

    protected override void ActivateBattleEndUi(BattleResultData battleResultData)
    {
        // After the base, queues in this order the stamp animation, the collection event point
        // step, the result popups, and a command popup whose callback is CommondUi_DeactivateCb.
        base.ActivateBattleEndUi(battleResultData);

        // 戦闘結果UIデータの取得
        PvpBattleResultData pvpBattleResultData = (battleResultData as PvpBattleResultData);
        // 戦闘後演出の開始
        ActivatePvpBattleResultAni(pvpBattleResultData._resultType, pvpBattleResultData._straightWinCount);

        // 収集箇所領域のポイント演出を行うかの確認
        ActivateCollectionEventPoint();

        // 戦闘結果ポップアップUIイベントの送信
        ActivateBattleResultPopUpUi();

        // タツジンへの戦闘終了の連絡
        CommandUiData commandUiData = new CommandUiData(CommondUi_DeactivateCb);
        CvEventMgr.SendActivateQueuedPopUpUiEvent(new CvEventMgr.ActivateQueuedPopUpUiEventArgs(commandUiData, null));
    }

	//========================================
	// 戦闘後演出関係処理
	//========================================
	protected void ActivatePvpBattleResultAni( BattleResultType battleResultType, int straightWinCount )
	{
		// スタンプ演出UIデータの取得
		PvpBattleResultSfxPopUpUiData pvpBattleResultSfxPopUpUiData = new PvpBattleResultSfxPopUpUiData(battleResultType, straightWinCount);
		// ポップアップUIイベントの送信
		CvEventMgr.SendActivateQueuedPopUpUiEvent( new CvEventMgr.ActivateQueuedPopUpUiEventArgs(pvpBattleResultSfxPopUpUiData, null) );
	}

	protected override void ActivateBattleResultPopUpUi()
	{
		// ランキング戦闘の場合
		PvpBattleResultData prBattleResult = _battleResultData as PvpBattleResultData;
		// The ranking popup is chosen only for ranking battles whose result carries next-step
		// rewards; ranking results without them, and every DNA result, get the
		// PopUpUi_PvpBattleResult popup.
		if( _pvpBattleUiData._pvpBattleType == PvpBattleType.RankingPvpBattle && prBattleResult._nextStepRewards != null )
		{
			// 戦闘結果ポップアップUIデータの取得
			PvpRankingBattleResultUiData pvpRankingBattleResultUiData = new PvpRankingBattleResultUiData(_pvpBattleUiData._pvpBattleType, prBattleResult);
			// ポップアップUIイベントの送信
			CvEventMgr.SendActivateQueuedPopUpUiEvent( new CvEventMgr.ActivateQueuedPopUpUiEventArgs(pvpRankingBattleResultUiData, null) );
		}
		// 上記以外
		else
		{	
			// 戦闘結果ポップアップUIデータの取得
			PvpBattleResultUiData pvpBattleResultUiData = new PvpBattleResultUiData(UiId.PopUpUi_PvpBattleResult, _pvpBattleUiData._pvpBattleType, prBattleResult);
			// ポップアップUIイベントの送信
			CvEventMgr.SendActivateQueuedPopUpUiEvent( new CvEventMgr.ActivateQueuedPopUpUiEventArgs(pvpBattleResultUiData, null) );
		}

		// キャンペーンイベントポイント（報酬を貰ったら有効になるケース）
		if( prBattleResult._stepReward != null )
		{
            // Reflects the slot machine's control mode at the moment the reward popup is queued.
            bool isAuto = false;
            if (_tmUiCtrl._curControlType == SlotMachControlType.Auto)
            {
                isAuto = true;
            }
            RewardConfirmPopUpUiData stepRewardPopUpUiData = new RewardConfirmPopUpUiData(RewardConfirmPopUpType.EventPointReward, prBattleResult._stepReward, isAuto);
			CvEventMgr.SendActivateQueuedPopUpUiEvent( new CvEventMgr.ActivateQueuedPopUpUiEventArgs(stepRewardPopUpUiData, null) );
		}
	}

	//========================================
	// 内部処理
	//======================================== 
	protected override Entity.ContentType GetContentType()
	{
		// Starts from DNABattle, so DNA battles and any type other than ranking map to DNABattle;
		// only RankingPvpBattle yields RankingBattle.
		PvpBattleUiData BattleUiData = _battleUiData as PvpBattleUiData;
		Entity.ContentType entityContentType = Entity.ContentType.DNABattle;
		if( BattleUiData._pvpBattleType == PvpBattleType.DnaPvpBattle )
		{	entityContentType = Entity.ContentType.DNABattle;		}
		else if( BattleUiData._pvpBattleType == PvpBattleType.RankingPvpBattle )
		{	entityContentType = Entity.ContentType.RankingBattle;	}
		return entityContentType;
	}

    // カードマッチバフ終了コールバック
	protected override void EndCardMatchBuffCb()
	{
		base.EndCardMatchBuffCb();
	}

    protected override void StartBattle()
    {
        // After the base, queues the start_strike effect; the tactics machine is activated from
        // the effect's callback, so play begins only when that popup calls back.
        base.StartBattle();

        // START演出
        SfxPopUpUiData sfxPopUpUiData = new SfxPopUpUiData("start_strike",
            () => {
                _tmUiCtrl.HandleActivateEvent();
            }
        );
        CvEventMgr.SendActivateQueuedPopUpUiEvent(new CvEventMgr.ActivateQueuedPopUpUiEventArgs(sfxPopUpUiData, null));
    }

    //========================================
    // その他
    //========================================
    private void ActivateBattleLoseUi()
    {
        // Builds a loss result locally for the trap path: only the target's name and the acquired
        // experience come from the UI data, the other counts are zero and the remaining parts
        // null.
        DnaPvpBattleResultDataCv dnaPvpBattleResultDataCv = new DnaPvpBattleResultDataCv(
            BattleResultType.Lose,
            0,
            0,
            _pvpBattleUiData._pvpTargetDetailData._name,
            null, false);

        PvpBattleResultData pvpBattleResultData = new PvpBattleResultData(
            BattleResultType.Lose,
            0,
            null, // Costのダメージ
            dnaPvpBattleResultDataCv,
            _pvpBattleUiData._acquiredExp,
            0,
            0,
            0,
            null,
            0,
            null);
        // Sends the locally built result through the same end-of-battle queue a normal result
        // takes.
        this.ActivateBattleEndUi(pvpBattleResultData);
    }

    /// <summary>
    /// Only the DNA and ranking types send anything; the DNA request names
    /// HandleResExitStrikeBattleEvent as its callback, while the ranking request has none and is
    /// answered by the handler set in InitEventHandler.
    /// </summary>
    protected override void SendReqExitBattleEvent()
    {
        // DNAPvp
        if (_pvpBattleUiData._pvpBattleType == PvpBattleType.DnaPvpBattle)
        {
            // 戦闘終了要求イベントの送信
            ClCvEventMgr.SendReqExitStrikeBattleEvent(
                new ClCvEventMgr.ReqExitStrikeBattleEventArgs(
                    _battleResultData._battleType,
                    _battleResultData._resultType),
                HandleResExitStrikeBattleEvent);
        }
            // ランキングPvp
        else if (_pvpBattleUiData._pvpBattleType == PvpBattleType.RankingPvpBattle)
        {
            // 戦闘終了要求イベントの送信
            ClCvEventMgr.SendReqExitRankingPvpBattleEvent(
                new ClCvEventMgr.ReqExitRankingPvpBattleEventArgs(
                    _battleResultData._battleType,
                    _battleResultData._resultType));
        }
    }

    protected void HandleResExitStrikeBattleEvent(System.EventArgs eventArgs)
    {
        // Branches on the stored battle result; both branches first request the recent DNA set and
        // move to the DNA page only inside that reply's callback.
        PvpBattleResultData pvpBattleResultData = _battleResultData as PvpBattleResultData;
        switch (pvpBattleResultData._resultType)
        {
            // 勝利の場合
            case BattleResultType.Win:
                {
                    // 最近組んだDNAセット（通信）発行の送信
                    ClCvEventMgr.SendReqRecentDnaSetEvent(null,
                        (System.EventArgs resEventArgs) =>
                        {
                            ClCvEventMgr.ResRecentDnaSetEventArgs resArgs = resEventArgs as ClCvEventMgr.ResRecentDnaSetEventArgs;

                            // DNAPvpページUIイベントの送信
                            StrikeUiData strikeUiData = new StrikeUiData(resArgs._dnaSetCvData, -1, null, pvpBattleResultData._resultType, pvpBattleResultData._dnaPvpBattleResultDataCv);
                            CvEventMgr.SendMoveUiEvent(this, new CvEventMgr.MoveUiEventArgs(UiId.Pvp_DnaPvpPageUi, strikeUiData, null));
                        });
                }
                break;
            // 敗戦、引き分けの場合
            case BattleResultType.Lose:
            // Losses and draws pass null instead of the DNA result data, so only a win carries it
            // to the DNA page; any other result type sends nothing.
            case BattleResultType.Draw:
                {
                    // 最近組んだDNAセット（通信）発行の送信
                    ClCvEventMgr.SendReqRecentDnaSetEvent(null,
                        (System.EventArgs resEventArgs) =>
                        {
                            ClCvEventMgr.ResRecentDnaSetEventArgs resArgs = resEventArgs as ClCvEventMgr.ResRecentDnaSetEventArgs;
                            // DNAPvpページUIイベントの送信
                            StrikeUiData strikeUiData = new StrikeUiData(resArgs._dnaSetCvData, -1, null, pvpBattleResultData._resultType, null);
                            CvEventMgr.SendMoveUiEvent(this, new CvEventMgr.MoveUiEventArgs(UiId.Pvp_DnaPvpPageUi, strikeUiData, null));
                        });
                }
                break;
        }
    }

    private void HandleResExitRankingPvpBattleEvent(System.EventArgs eventArgs)
    {
        // Returns to the PVP scene with the ranking my-page as the screen to show.
        PvpSceneUiData sceneUiData = new PvpSceneUiData(UiId.Pvp_RankingMyPageUi);
        CvEventMgr.SendMoveUiEvent(this, new CvEventMgr.MoveUiEventArgs(UiId.PvpSceneUi, sceneUiData, null));
    }

    protected override void HandleClickMenuUiExitBtEvent(System.EventArgs eventArgs)
    {
        // The menu exit first requests the battle result with the flag set to true, then hands the
        // returned data to HandleBattleResult.
        ClCvEventMgr.SendReqBattleResultEvent(
            new ClCvEventMgr.ReqBattleResultEventArgs(true,
            (resultEventArgs) =>
            {
                // 通信結果を取得
                ClCvEventMgr.ResBattleResultEventArgs resArgs = resultEventArgs as ClCvEventMgr.ResBattleResultEventArgs;
                HandleBattleResult(resArgs._battleResultData);
            })
        );
    }
}
