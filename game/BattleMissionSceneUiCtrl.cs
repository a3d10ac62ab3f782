/*
 * Drives the battle-mission screen. Each move into the screen picks one of three opponent deck
 * views from the races in the opponent's current card set, loads the background and slot machine,
 * and then starts a battle or enters the reward phase according to the mission state in the UI
 * data. Battle results pass through HandleBattleResult: the losing deck plays its die action, and
 * then the screen moves to reward, advances to the next round's opponent deck, or offers a paid
 * continue. Reward-again and continue requests go out through ClCvEventMgr with callbacks that
 * check the returned error code. _opponentKaizinCardDeckUiCtrl and
 * _opponentBattleKaizinCardDeckData are shared state that several of these paths reassign.
 */
using System;
using System.Collections.Generic;
using static Entity;

/// <summary>
/// Battle screen for missions, with hero, boss and plain-enemy opponent layouts plus a reward phase
/// run on the same slot machine.
/// </summary>
public class BattleMissionSceneUiCtrl : BattleUiCtrl
{
    /// <summary>
    /// InitUiCtrl fetches the matching controller component from each slot's _go.
    /// </summary>
    public PrefabSlot _TacticsMachUiPs;
    public PrefabSlot _BattlerKaizinCardDeckUiPs;
    public PrefabSlot _SlotMachTopUiPs;
    /// <summary>
    /// Assigned in InitUiCtrl and read by InitGimmickFacility for the eye lamps, so it must be set
    /// before that runs.
    /// </summary>
    SlotMachTopUiCtrl _SlotMachTopUiCtrl;

    /// <summary>
    /// Only one of these three views serves as _opponentKaizinCardDeckUiCtrl at a time; the others
    /// are kept deactivated.
    /// </summary>
    public EnemyKaizinCardDeckUiCtrl _EnemyKaizinCardDeckUiCtrl;
    public HeroKaizinCardDeckUiCtrl _HeroKaizinCardDeckUiCtrl;
    public BossKaizinCardDeckUiCtrl _BossKaizinCardDeckUiCtrl;

    /// <summary>
    /// Shown for plain-enemy opponents and during the reward phase, hidden for hero and boss
    /// opponents.
    /// </summary>
    public UnityEngine.GameObject _TopDecoUi;
    public UILabel _missionNameLb;
    public UnityEngine.GameObject _RewardDecoUi;

    /// <summary>
    /// Taken from the last move's data; _missionId reads through it, so it is only usable after
    /// ActivateAndUpdateAfterMove.
    /// </summary>
    BattleMissionBattleUiData _uiData;
    /// <summary>
    /// Opponent deck of the current round; HandleBattleResult swaps it for the next round's entry
    /// from the UI data's deck list.
    /// </summary>
    BattleKaizinCardDeckData _opponentBattleKaizinCardDeckData;

    public int _missionId
    {
        get
        {
            return _uiData._missionId;
        }
    }

    public int itemId
    {
        get;
        set;
    }

    public BattleMissionRewardInfoUiCtrl _RewardInfoUiCtrl;

    /// <summary>
    /// Starts as Battle and is overwritten from the UI data on each move and when a win leads into
    /// the reward phase.
    /// </summary>
    public BattleMissionState _battleMissionState = BattleMissionState.Battle;

    /// <summary>
    /// Loaded in StartReward and unloaded in Deactivate.
    /// </summary>
    SfxContainer _rewardBgStx;

    void Awake()
    {
        AwakeUi(UiId.BattleMissionSceneUi);
    }

    /// <summary>
    /// All three opponent deck views are initialized up front with no data, because which one is
    /// used is only decided per move.
    /// </summary>
    public override void Init(IUiInitData initData = null)
    {
        base.Init(initData);
        _EnemyKaizinCardDeckUiCtrl.Init(null);
        _HeroKaizinCardDeckUiCtrl.Init(null);
        _BossKaizinCardDeckUiCtrl.Init(null);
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
        var gf = GetComponent<GimmickFacility>();
        // Index 0 takes the back lamp sprite and index 1 the fore lamp sprite of each side.
        gf.topEyeLampL[0] = _SlotMachTopUiCtrl._EyeLampLBack;
        gf.topEyeLampL[1] = _SlotMachTopUiCtrl._EyeLampLFore;
        gf.topEyeLampR[0] = _SlotMachTopUiCtrl._EyeLampRBack;
        gf.topEyeLampR[1] = _SlotMachTopUiCtrl._EyeLampRFore;
        gf.slotAtlasHoverAsset = GetComponent<GimmickFacility>().slotAtlasHoverAsset;
    }

    protected override void InitEventHandler()
    {
        base.InitEventHandler();
        // Paired with the removal in UninitEventHandler so the handler is not added twice across
        // init cycles.
        CvEventMgr.HandlePushEvent += HandlePushEvent;
    }

    public override void Uninit()
    {
        // The deck views are uninitialized before base.Uninit runs.
        _BossKaizinCardDeckUiCtrl.Uninit();
        _HeroKaizinCardDeckUiCtrl.Uninit();
        _EnemyKaizinCardDeckUiCtrl.Uninit();
        base.Uninit();
    }

    protected override void UninitEventHandler()
    {
        base.UninitEventHandler();
        CvEventMgr.HandlePushEvent -= HandlePushEvent;
        // Assigning null drops whatever handler is currently set, not only one added by this
        // class.
        CvEventMgr.HandleSlotMachActivatedEvent = null;
    }

    public override void Activate()
    {
        base.Activate();
        // Every opponent view and the reward info start hidden; ActivateAndUpdateAfterMove or
        // StartBattle then shows the chosen one.
        _EnemyKaizinCardDeckUiCtrl.Deactivate();
        _HeroKaizinCardDeckUiCtrl.Deactivate();
        _BossKaizinCardDeckUiCtrl.Deactivate();
        _RewardInfoUiCtrl.Deactivate();

    }

    /// <summary>
    /// Sets up the screen for new UI data: chooses the opponent view, sets the decorations,
    /// background and slot machine, and then branches on the mission state.
    /// </summary>
    public override void ActivateAndUpdateAfterMove(IUiData uiData)
    {
        base.ActivateAndUpdateAfterMove(uiData);
        _uiData = uiData as BattleMissionBattleUiData;
        _opponentBattleKaizinCardDeckData = _battleUiData._opponentBattleKaizinCardDeckData;

        //相手のレアリティによって画面を変化させる
        var mdd = MissionDbMgr.Instance.GetMissionDbData(_uiData._missionId);
        // The hero check runs first, so a set that matches both checks uses the hero view.
        if (IsExistHero(_opponentBattleKaizinCardDeckData))
        {
            _opponentKaizinCardDeckUiCtrl = _HeroKaizinCardDeckUiCtrl;
            NGUITools.SetActive(_TopDecoUi, false);
            NGUITools.SetActive(_missionNameLb.gameObject, false);
        }
        else if (IsExistBoss(_opponentBattleKaizinCardDeckData))
        {
            _opponentKaizinCardDeckUiCtrl = _BossKaizinCardDeckUiCtrl;
            NGUITools.SetActive(_TopDecoUi, false);
            NGUITools.SetActive(_missionNameLb.gameObject, false);
        }
        else
        {
            _opponentKaizinCardDeckUiCtrl = _EnemyKaizinCardDeckUiCtrl;
            NGUITools.SetActive(_TopDecoUi, true);
            NGUITools.SetActive(_missionNameLb.gameObject, true);
            // Only the plain-enemy layout shows the mission name, taken from the mission's caption
            // id.
            _missionNameLb.text = CapDbMgr.GetCap(mdd.nameCapId);
        }
        // The chosen view must be assigned before this point; UpdateStealedCoin below also goes
        // through it.
        _opponentKaizinCardDeckUiCtrl.UpdateData(_opponentBattleKaizinCardDeckData);
        // Hidden here and shown again only by StartReward.
        _RewardDecoUi.SetActive(false);

        // Play Source
        gameObject.audio.Play();

        // Update Coin
        UpdateStealedCoin(0);

        // Set Background Image
        var bgPathColorData = MissionBgDbMgr.Instance.GetMissionBgPathColorData(mdd.missionBgId, _uiData._missionLv);
        // The background color is built from the r, g and b values that the mission background
        // table gives for this mission level.
        SpriteLoader.LoadSprite(_bgTx, bgPathColorData._path, new UnityEngine.Color(bgPathColorData._r, bgPathColorData._g, bgPathColorData._b));

        // The slot machine is updated before the state branch, which reads its current control
        // type.
        _tmUiCtrl.ActivateAndUpdateAfterMove(new SlotMachUiData(_battleUiData._controlType));

        _battleMissionState = _uiData._battleMissionState;
        if (_battleMissionState == BattleMissionState.Battle)
        {
            // Saved battles and auto control skip the prepare action and start the battle
            // directly.
            if (_uiData._isSavedBattle || _tmUiCtrl._curControlType == SlotMachControlType.Auto)
            {
                StartBattle();
            }
            else
            {
                StartBattlePrepareAction();
            }

            // With zero guts on entry the continue popup is queued straight away.
            if (_uiData._userBattleKaizinCardDeckData._curGuts == 0)
            {
                ActivateConfirmContinuePopUpUi();
            }


        }
        else if (_battleMissionState == BattleMissionState.Reward)
        {
            //次のレディスロットの設定
        	
        	var tmPattern=ClCvCommonInterface.Instance._clCtrl.GetBattleMissionRewardTmSlotPattern(); 


            
// In the reward state, the controller's reward slot pattern is mapped to a pattern id and set as
// the next predicted result before the reward UI starts.
var tmSlotPatternId=TacticsMachSlotPatternDbMgr.GetTmSlotPatternId(tmPattern); 
_tmUiCtrl.SetNextSlotPatternIdPredicted(tmSlotPatternId); 
// Clears any match effect icons left over from the battle.
_tmUiCtrl.DeactivateAllMatchEffectIcon();
            StartReward();
        }
        else
        {
        }
    }

    public override void UpdateUi(IUiData uiData)
    {
        base.UpdateUi(uiData);
    }

    #region 強奪コイン
    /// <summary>
    /// Goes to whichever opponent view is current, so it must follow the view selection.
    /// </summary>
    public override void UpdateStealedCoin(long coin)
    {
        _opponentKaizinCardDeckUiCtrl.UpdateStealedCoin(coin);
    }
    #endregion

    public override void Deactivate()
    {
        base.Deactivate();
        _EnemyKaizinCardDeckUiCtrl.Deactivate();
        _HeroKaizinCardDeckUiCtrl.Deactivate();
        _BossKaizinCardDeckUiCtrl.Deactivate();


        // Unloads the reward background sound handle set in StartReward.
        SfxManager.instance.UnloadSfx(_rewardBgStx);
    }

    public override void Reset()
    {
        base.Reset();
    }

    #region カードバトル

    /// <summary>
    /// The no-argument turn start handles the end of the reward phase: if IsRewardAgain is true,
    /// the acquired rewards are shown and the mission ends; otherwise a reward-again offer is
    /// queued.
    /// </summary>
    public override void StartBattleTurn()
    {
        if (ClCvCommonInterface.Instance._clCtrl.IsRewardAgain())
        {
            ActivateAcquiredCard();
            EndBattleMission();
        }
        else
        {
            // 再入手確認ポップアップ
            var confirmCancelButtons = new List<BtData>();
            // はい
            confirmCancelButtons.Add(new BtData("confirm", ReceiveRewardAgain));
            // いいえ
            confirmCancelButtons.Add(new BtData("cancel", EndBattleMission));

            // The reward-again price from the controller is inserted into the confirm caption.
            int ec = ClCvCommonInterface.Instance._clCtrl.GetBattleMissionRewardAgainEc();
            string desc = CapDbMgr.GetCap("reward_again_confirm", ec);

            List<RewardQuantity> rewardQuantity;
            ClCvCommonInterface.Instance._clCtrl.GetBattleMissionRewardList(out rewardQuantity);
            if (rewardQuantity != null)
            {
                // One popup is queued for each reward entry, and each carries the current auto
                // flag.
                foreach (var rq in rewardQuantity)
                {
                    bool isAutoMode = _tmUiCtrl._curControlType == SlotMachControlType.Auto;

                    // ポップアップを出現
                    BattleMissionRewardAgainPopUpUiData data = new BattleMissionRewardAgainPopUpUiData(rq, confirmCancelButtons, desc, isAutoMode);
                    CvEventMgr.SendActivateQueuedPopUpUiEvent(new CvEventMgr.ActivateQueuedPopUpUiEventArgs(data));
                }
            }

        }
    }

    public override void StartBattleTurn(List<ActionCvData> actionCvDataList)
    {
        base.StartBattleTurn(actionCvDataList);
    }

    void ReceiveRewardAgain()
    {
        // Sends an accept request; on NotEnoughCash a message is shown whose confirm button exits
        // the mission as cleared, and otherwise the returned slot pattern becomes the next
        // predicted result and the slot machine is reactivated for another reward spin.
        ClCvEventMgr.SendReqReceiveRewardAgainEvent(new ClCvEventMgr.ReqReceiveRewardAgainEventArgs(true), (System.EventArgs eventArgs) =>
        {
            var rarArgs = eventArgs as ClCvEventMgr.ResReceiveRewardAgainEventArgs;

            if (rarArgs._clientErrorCode == ClientErrorCode.NotEnoughCash)
            {
                var confirmButtons = new List<BtData>();
                confirmButtons.Add(new BtData("confirm", ClickConfirmBtCb));
                var data = new MsgPopUpUiData(UiId.PopUpUi_Msg, CapDbMgr.GetCap("not_enough_ec"), confirmButtons);
                CvEventMgr.SendActivateQueuedPopUpUiEvent(new CvEventMgr.ActivateQueuedPopUpUiEventArgs(data));

                return;
            }

            var tmSlotPatternId=TacticsMachSlotPatternDbMgr.GetTmSlotPatternId(rarArgs._rewardTmSlotPattern);
            _tmUiCtrl.SetNextSlotPatternIdPredicted(tmSlotPatternId);
            _tmUiCtrl.HandleActivateEvent();

        });
    }

    void ClickConfirmBtCb()
    {
        // Runs after the not-enough-cash message and exits the mission as cleared.
        ExitBattleMission(true);
    }

    void EndBattleMission()
    {
        // Both declining the reward-again offer and the accepted-reward path end in the result
        // popup.
        ActivateBattleResultPopUpUi();
    }

    void HandleDeactivateBattleResultPopUpUi()
    {
        // Once the result popup closes, a decline request (false) is sent, and only its response
        // exits the mission as cleared.
        ClCvEventMgr.SendReqReceiveRewardAgainEvent(new ClCvEventMgr.ReqReceiveRewardAgainEventArgs(false), (System.EventArgs eventArgs) =>
        {
            ExitBattleMission(true);
        });
    }

    /// <summary>
    /// A null result only ends the turn and resets. Otherwise the losing side's deck plays its die
    /// action, and its callback decides what comes next.
    /// </summary>
    protected override void HandleBattleResult(BattleResultData battleResultData)
    {
        if (battleResultData != null)
        {
            BattleMissionBattleResultData resultData = battleResultData as BattleMissionBattleResultData;
            KaizinCardDeckUiCtrl deck = null;
            // The opponent deck dies when the user wins; for any other result type the user's deck
            // dies.
            if (battleResultData._resultType == BattleResultType.UserWin)
            {
                deck = _opponentKaizinCardDeckUiCtrl;
            }
            else
            {
                deck = _userKaizinCardDeckUiCtrl;
            }
            deck.StartDieAction(() =>
            {
                if (battleResultData._resultType == BattleResultType.UserWin)
                {
                    if (resultData._battleMissionState == BattleMissionState.Reward)
                    {
                        //報酬獲得画面へ遷移
                        SfxManager.instance.LoadSfxBySfxId("battle_mission_bonus_time", (cont, eventType, slotName) =>
                        {

                            _battleMissionState = resultData._battleMissionState;
                            ActivateBattleEndUi(battleResultData);
                            EndBattleTurn();
                            Reset();
							_tmUiCtrl.DeactivateAllMatchEffectIcon ();
                            StartReward();

                        });
                    }
                    else
                    {
                        // For example, _curRoundIndex 1 with _maxRoundCount 3 takes element 1 of
                        // the UI data's opponent deck list as the next opponent and rebuilds the
                        // deck view through UpdateDeck.
                        if (resultData._curRoundIndex < resultData._maxRoundCount)
                        {
                            //次の展開に行く
                            var opponentDeck = _uiData._opponentBattleKaizinCardDeckDataList[resultData._curRoundIndex];

                            _opponentBattleKaizinCardDeckData = opponentDeck;
                            UpdateDeck();
                        }

                    }
                }
                else
                {
                    // Any non-win result offers a paid continue.
                    ActivateConfirmContinuePopUpUi();
                }
            });

        }
        else
        {
            EndBattleTurn();
            Reset();
        }
    }

    /// <summary>
    /// Queues a yes/no popup whose caption includes the continue price from the controller; yes
    /// requests a continue, and no leads to the mission-fail path.
    /// </summary>
    void ActivateConfirmContinuePopUpUi()
    {
        var buttons = new List<BtData>();
        buttons.Add(new BtData("confirm", ConfirmContinueBattleMission));
        buttons.Add(new BtData("cancel", CancelContinueBattleMission));


        int ec = ClCvCommonInterface.Instance._clCtrl.GetBattleMissionContinueEc();
        string desc = CapDbMgr.GetCap("continue_battle_mission", ec);
        var data = new MsgPopUpUiData(UiId.PopUpUi_Msg, desc, buttons);
        CvEventMgr.SendActivateQueuedPopUpUiEvent(new CvEventMgr.ActivateQueuedPopUpUiEventArgs(data));
    }

    void StartReward()
    {
        // Reads the mission id through _battleUiData, cast to the mission UI data type.
        var bmbui = _battleUiData as BattleMissionBattleUiData;

        //報酬獲得のUi
        _RewardInfoUiCtrl.ActivateAndUpdateUi(bmbui._missionId);

        // Both deck views are hidden while the reward panel is shown.
        _opponentKaizinCardDeckUiCtrl.Deactivate();
        _userKaizinCardDeckUiCtrl.Deactivate();


        // 背景流れるSE
        _rewardBgStx = SfxManager.instance.LoadSfxBySfxId("battle_mission_reward_bg");

        //SE・音楽
        ClientViewConst._soundMgrCtrl.BgmPlay(UiId.PopUpUi_BattleResult);
        // Reactivates the slot machine so it can be spun for the reward.
        _tmUiCtrl.HandleActivateEvent();

        NGUITools.SetActive(_ScreenPanelUi, false);

        // The BattleEnd gimmick action brings the lever up, so Default follows it to return the
        // gimmicks to their resting state.
        GimmickManager.instance.DoAction(GimmickAction.BattleEnd);
        // レバーが出現するのでデフォルト状態に戻す
        GimmickManager.instance.DoAction(GimmickAction.Default);

        NGUITools.SetActive(_TopDecoUi, true);

        _RewardDecoUi.SetActive(true);
    }

    void ConfirmContinueBattleMission()
    {
        // On NotEnoughCash a message is queued and the mission-fail path follows; otherwise the
        // returned guts are applied to the user's deck and the slot machine is reactivated.
        ClCvEventMgr.SendReqContinueBattleMissionEvent(null, (System.EventArgs eventArgs) =>
        {
            var cbmArgs = eventArgs as ClCvEventMgr.ResContinueBattleMissionEventArgs;

            if (cbmArgs._clientErrorCode == ClientErrorCode.NotEnoughCash)
            {
                var data = new MsgPopUpUiData(UiId.PopUpUi_Msg, CapDbMgr.GetCap("not_enough_ec"));
                CvEventMgr.SendActivateQueuedPopUpUiEvent(new CvEventMgr.ActivateQueuedPopUpUiEventArgs(data));

                CancelContinueBattleMission();
                return;
            }

            _userKaizinCardDeckUiCtrl.UpdateCurGutsAndGutsUi(cbmArgs._curGuts);
            _tmUiCtrl.HandleActivateEvent();
        });
    }

    void CancelContinueBattleMission()
    {
        // When the fail sound popup closes, the mission is exited as not cleared, while the fail
        // voice plays alongside it.
        PopUpUiData popupData = new SfxPopUpUiData("mission_fail", MissionFailSfx_DeactivateCb);
        CvEventMgr.SendActivateQueuedPopUpUiEvent(new CvEventMgr.ActivateQueuedPopUpUiEventArgs(popupData));
        ClientViewConst._soundMgrCtrl.SfxVoicePlay("mission_fail");
    }

    void MissionFailSfx_DeactivateCb()
    {
        ExitBattleMission(false);
    }

    void ExitBattleMission(bool isCleared)
    {
        // HandleResExitBattleMissionEvent handles the response and moves to mission select.
        ClCvEventMgr.SendReqExitBattleMissionEvent(new ClCvEventMgr.ReqExitBattleMissionEventArgs(isCleared), HandleResExitBattleMissionEvent);
    }

    #endregion

    /// <summary>
    /// Used between rounds. It uses the same hero, boss or enemy selection as
    /// ActivateAndUpdateAfterMove but leaves the mission name text unchanged, and it plays an intro
    /// animation for hero or boss opponents before StartBattle.
    /// </summary>
    void UpdateDeck()
    {
        if (IsExistHero(_opponentBattleKaizinCardDeckData))
        {
            _opponentKaizinCardDeckUiCtrl = _HeroKaizinCardDeckUiCtrl;
            NGUITools.SetActive(_TopDecoUi, false);
            NGUITools.SetActive(_missionNameLb.gameObject, false);
        }
        else if (IsExistBoss(_opponentBattleKaizinCardDeckData))
        {
            _opponentKaizinCardDeckUiCtrl = _BossKaizinCardDeckUiCtrl;
            NGUITools.SetActive(_TopDecoUi, false);
            NGUITools.SetActive(_missionNameLb.gameObject, false);
        }
        else
        {
            _opponentKaizinCardDeckUiCtrl = _EnemyKaizinCardDeckUiCtrl;
            NGUITools.SetActive(_TopDecoUi, true);
            NGUITools.SetActive(_missionNameLb.gameObject, true);
        }
        _opponentKaizinCardDeckUiCtrl.UpdateData(_opponentBattleKaizinCardDeckData);

        if (IsExistHero(_opponentBattleKaizinCardDeckData) || IsExistBoss(_opponentBattleKaizinCardDeckData))
        {
            var bmbui = _battleUiData as BattleMissionBattleUiData;
            _aniMgr.Add(new BossHeroIntroAni(bmbui._missionId));
            _aniMgr.StartAni(StartBattle);
        }
        else
        {
            StartBattle();
        }
    }

    protected override void ActivateBattleEndUi(BattleResultData battleResultData)
    {
        base.ActivateBattleEndUi(battleResultData);

    }

    /// <summary>
    /// Queues one reward confirm popup for each reward entry the controller returns; nothing is
    /// queued if the list is null.
    /// </summary>
    void ActivateAcquiredCard()
    {
        List<RewardQuantity> rewardQuantity;
        ClCvCommonInterface.Instance._clCtrl.GetBattleMissionRewardList(out rewardQuantity);
        if (rewardQuantity != null)
        {
            foreach (var rq in rewardQuantity)
            {
                bool isAutoMode = _tmUiCtrl._curControlType == SlotMachControlType.Auto;

                // ポップアップを出現
                RewardConfirmPopUpUiData data = new RewardConfirmPopUpUiData(RewardConfirmPopUpType.BattleMissionReward, rq, isAutoMode);
                CvEventMgr.SendActivateQueuedPopUpUiEvent(new CvEventMgr.ActivateQueuedPopUpUiEventArgs(data));
            }
        }
    }

    protected override void ActivateBattleResultPopUpUi()
    {
        // The result popup gets the auto flag, and its close callback starts the decline-and-exit
        // request.
        bool isAutoMode = false;
        if (_tmUiCtrl._curControlType == SlotMachControlType.Auto)
        {
            isAutoMode = true;
        }

        BattleResultUiData data = new BattleResultUiData(_battleResultData, HandleDeactivateBattleResultPopUpUi, isAutoMode);
        CvEventMgr.SendActivateQueuedPopUpUiEvent(new CvEventMgr.ActivateQueuedPopUpUiEventArgs(data));
    }

    protected override void EndCardMatchBuffCb()
    {
        base.EndCardMatchBuffCb();
    }

    /// <summary>
    /// Hides every opponent view, then picks and shows the one matching the current opponent deck,
    /// since the deck may have changed between rounds.
    /// </summary>
    protected override void StartBattle()
    {
        base.StartBattle();

        _HeroKaizinCardDeckUiCtrl.Deactivate();
        _BossKaizinCardDeckUiCtrl.Deactivate();
        _EnemyKaizinCardDeckUiCtrl.Deactivate();
        if (IsExistHero(_opponentBattleKaizinCardDeckData))
        {
            _opponentKaizinCardDeckUiCtrl = _HeroKaizinCardDeckUiCtrl;
        }
        else if (IsExistBoss(_opponentBattleKaizinCardDeckData))
        {
            _opponentKaizinCardDeckUiCtrl = _BossKaizinCardDeckUiCtrl;
        }
        else
        {
            _opponentKaizinCardDeckUiCtrl = _EnemyKaizinCardDeckUiCtrl;
        }
        _opponentKaizinCardDeckUiCtrl.ActivateAndUpdateUi(_opponentBattleKaizinCardDeckData);

        // バトルスタートを表示
        int curIndex = ClCvCommonInterface.Instance._clCtrl.GetCurRoundIndex();
        int maxCount = ClCvCommonInterface.Instance._clCtrl.GetMaxRoundCount();
        // With maxCount 3, index 0 queues "round1_start" and index 1 queues "round2_start", each
        // ending the battle turn when the popup closes; on index 2, the last round, the slot
        // machine is activated directly.
        if (curIndex < maxCount - 1)
        {
            string voiceName = string.Format("round{0}_start", curIndex + 1);
            var data = new SfxPopUpUiData(voiceName, () =>
            {
                EndBattleTurn();
            });
            CvEventMgr.SendActivateQueuedPopUpUiEvent(new CvEventMgr.ActivateQueuedPopUpUiEventArgs(data));
        }
        else
        {
            _tmUiCtrl.HandleActivateEvent();
        }
        _AllOutAttackUiCtrl.Deactivate();
    }

    /// <summary>
    /// Returns true as soon as any card in the deck's current set has race type UniversalCop; an
    /// empty set gives false.
    /// </summary>
    private bool IsExistHero(BattleKaizinCardDeckData deckData)
    {
        var flag = false;
        //カイジン勝ちゲームのみ
        BattleKaizinCardSetCvData cardSetCvData = deckData.GetCurKaizinCardSetCvData();
        foreach (var card in cardSetCvData._battleKaizinCardCvDataList)
        {
            var enemyDbDate = EnemyDbMgr.Instance.GetEnemyDbData(card._battlekaizinCardData._id);
            RaceType rt = EnemyDbMgr.GetRaceType(enemyDbDate.race);
            if (rt == RaceType.UniversalCop)
            {
                flag = true;
                break;
            }
        }
        return flag;
    }

    /// <summary>
    /// Returns true as soon as any card in the deck's current set has race type Hero; an empty set
    /// gives false.
    /// </summary>
    private bool IsExistBoss(BattleKaizinCardDeckData deckData)
    {
        var flag = false;
        //カイジン勝ちゲームのみ
        BattleKaizinCardSetCvData cardSetCvData = deckData.GetCurKaizinCardSetCvData();
        foreach (var card in cardSetCvData._battleKaizinCardCvDataList)
        {
            var enemyDbDate = EnemyDbMgr.Instance.GetEnemyDbData(card._battlekaizinCardData._id);
            RaceType rt = EnemyDbMgr.GetRaceType(enemyDbDate.race);
            if (rt == RaceType.Hero)
            {
                flag = true;
                break;
            }
        }
        return flag;
    }

    protected override Entity.ContentType GetContentType()
    {
        var battleMissionUiData = _battleUiData as BattleMissionBattleUiData;
        // The content type is looked up from the mission id.
        Entity.ContentType contentType = ClientCommonFunc.GetContentTypeByMissionDbId(battleMissionUiData._missionId);
        return contentType;
    }

    //ミッション終了
    protected void HandleResExitBattleMissionEvent(EventArgs eventArgs)
    {
        // Returns to the mission select list of the stage that owns the current mission.
        int areaSelectSceneUiDataStageDbId = MissionDbMgr.GetStageDbId(_uiData._missionId);
        CvEventMgr.MoveUiEventArgs _args = new CvEventMgr.MoveUiEventArgs(UiId.MissionSelectSceneUi, new MissionSelectSceneUiData(UiId.MissionSelectUi, areaSelectSceneUiDataStageDbId));
        CvEventMgr.SendMoveUiEvent(this, _args);
    }



    //ミッション途中で帰還
    protected void HandleResBattleMissionRetreatBattleEvent(EventArgs eventArgs)
    {
        // Queues a command popup with argument 0; when it closes, CommandUi_DeactivateCb moves
        // back to mission select.
        AcdBattleCommandUiArgs _args = new AcdBattleCommandUiArgs(0);
        CommandUiData _commUiData = new CommandUiData(CommandUi_DeactivateCb, _args);
        CvEventMgr.SendActivateQueuedPopUpUiEvent(new CvEventMgr.ActivateQueuedPopUpUiEventArgs(_commUiData));
    }

    void CommandUi_DeactivateCb(CommandUiArgs commandUiArgs)
    {
        int areaSelectSceneUiDataStageDbId = MissionDbMgr.GetStageDbId(_uiData._missionId);
        CvEventMgr.MoveUiEventArgs _args = new CvEventMgr.MoveUiEventArgs(UiId.MissionSelectSceneUi, new MissionSelectSceneUiData(UiId.MissionSelectUi, areaSelectSceneUiDataStageDbId));
        CvEventMgr.SendMoveUiEvent(this, _args);
    }

    #region event handler

    protected override void HandleClickMenuUiExitBtEvent(System.EventArgs eventArgs)
    {
        // The menu exit button counts as giving up: it plays the fail popup and voice, and then
        // exits as not cleared.
        CancelContinueBattleMission();
    }

    void HandlePushEvent(System.Object eventSender, System.EventArgs eventArgs)
    {
        // Only marks that a push arrived; the event's arguments are ignored.
        _uiData.UpdateRecivedRaidPush(true);
    }

    public override void HandleClickLeverBtEvent()
    {
        // Pulling the lever asks for the slot machine's result data.
        ClCvEventMgr.SendReqTmResultDataCvEvent(new ClCvEventMgr.ReqTmResultDataCvEventArgs());
    }

    #endregion
}
/// <summary>
/// Carries the mission id and level, the round counters, the mission state, a saved-battle flag and
/// the opponent deck for each round.
/// </summary>
public class BattleMissionBattleUiData : BattleUiData
{
    public int _missionId;
    public int _missionLv;

    public bool _receivedRaidPush { get; private set; }
    public List<BattleKaizinCardDeckData> _opponentBattleKaizinCardDeckDataList { get; private set; }
    public int _curRoundIndex { get; private set; }
    public int _maxRoundCount { get; private set; }
    public BattleMissionState _battleMissionState { get; private set; }
    public bool _isSavedBattle;

    public BattleMissionBattleUiData(BattleKaizinCardDeckData userBattleKaizinCardDeckData, BattleKaizinCardDeckData opponentBattleKaizinCardDeckData,
    List<ActionCvData> buffCvDataList, int missionId, int missionLv, float allOutAttackValue, bool receivedRaidPush,
    List<BattleKaizinCardDeckData> opponentDeckDataList, int curRoundIndex, int maxRoundCount, BattleMissionState battleMissionState, bool isSavedBattle = false)
        : base(BattleType.BattleMissionBattle, userBattleKaizinCardDeckData, opponentBattleKaizinCardDeckData, buffCvDataList, allOutAttackValue)
    {
        _missionId = missionId;
        _missionLv = missionLv;
        _receivedRaidPush = receivedRaidPush;
        _curRoundIndex = curRoundIndex;
        _maxRoundCount = maxRoundCount;
        _battleMissionState = battleMissionState;
        // The opponent list is copied into a new list, so later changes to the caller's list do
        // not reach this data; a null argument makes AddRange throw.
        _opponentBattleKaizinCardDeckDataList = new List<BattleKaizinCardDeckData>();
        _opponentBattleKaizinCardDeckDataList.AddRange(opponentDeckDataList);
        _isSavedBattle = isSavedBattle;

        // The control type comes from the saved auto-mode setting, not from any constructor
        // argument.
        _controlType = SaveMgr.LoadAutoMode();
    }

    public void UpdateRecivedRaidPush(bool receivedRaidPush)
    {
        _receivedRaidPush = receivedRaidPush;
    }

}
