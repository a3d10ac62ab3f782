/*
 * Runs a multi-round battle mission on top of BattleScene. A mission is entered either fresh,
 * after an entry-count check and a server begin call, or resumed from BattleMissionSaveData. Enter
 * then builds one opponent deck per round up front and swaps the active one as rounds are won.
 * After the last round the state flips to Reward, and tactics-machine results are forced to the
 * server-chosen reward pattern. Damage and friend-attack requests are scaled by mission DB
 * settings. Most steps finish with SaveBattle, so a resume restores round index, per-round guts,
 * rewards and state.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using static Entity;
using JsonFx.Json;

public class BattleMissionScene : BattleScene
{
    /// <summary>
    /// Zero-based index of the round being fought; the last round is _maxRoundCount - 1. It
    /// advances only in HandleReqBattleResultEvent and is reset to 0 by ExitBattleMission.
    /// </summary>
    public int _curRoundIndex { get; private set; }
    /// <summary>
    /// Number of rounds, one per enemy event list. Enter sets it from the enemy data table, and a
    /// resume first copies the saved value.
    /// </summary>
    public int _maxRoundCount { get; private set; }
    /// <summary>
    /// Rewards returned by the server on mission begin or on a reward-again request. The list is
    /// replaced wholesale and copied into the save.
    /// </summary>
    public List<RewardQuantity> _battleMissionRewardList { get; private set; }

    /// <summary>
    /// -1 means no mission is active. SendEnterMissionEvent sets it before Enter, because Enter and
    /// the DB lookups in the damage handlers read it.
    /// </summary>
    private int _missionId = -1;
    /// <summary>
    /// One deck per round, in round order; _opponentKaizinCardDeck always points at the entry for
    /// _curRoundIndex. ExitBattleMission clears it, and Enter appends to it.
    /// </summary>
    private List<OpponentKaizinCardDeck> _opponentKaizinCardDeckList = new List<OpponentKaizinCardDeck>();
    /// <summary>
    /// Pattern the final round and the reward phase are forced to. It is derived from the server's
    /// reward index by GetRewardTmSlotPattern.
    /// </summary>
    public TacticsMachSlotPattern _rewardTmSlotPattern;
    public MissionAcquiredItemData _missionAcquiredItemData = new MissionAcquiredItemData();
    /// <summary>
    /// Battle uses normal tactics-machine results. Reward makes HandleReqTmResultDataCvEvent return
    /// the fixed reward pattern instead.
    /// </summary>
    public BattleMissionState _battleMissionState = BattleMissionState.Battle;
    /// <summary>
    /// Becomes true after the first reward response and is saved, so a resumed mission keeps it.
    /// </summary>
    public bool _isRewardAgain = false;

    public BattleMissionScene(ClientLogic clientLogic)
        : base(clientLogic, SceneId.BattleMissionScene)
    {
        _curRoundIndex = 0;
        _maxRoundCount = 0;
        // Replaces the base reward data with the mission-specific subtype.
        // HandleReqExitBattleMissionEvent reads _coin from it and writes the collection event
        // point into it.
        _battleRewardData = new BattleMissionBattleRewardData();
        _missionId = -1;
        _battleMissionRewardList = new List<RewardQuantity>();
    }

    public override void Init()
    {
        base.Init();
    }

    public override void InitHandler()
    {
        base.InitHandler();

        // Each assignment overwrites whatever handler is held in the static slot, so the most
        // recently initialised scene receives these requests. Enter calls this again on the resume
        // path.
        ClCvEventMgr.HandleReqEnterBattleMissionEvent = new EventHandlerWithArgs(HandleReqEnterBattleMissionEvent);
        ClCvEventMgr.HandleReqExitBattleMissionEvent = new EventHandlerWithArgs(HandleReqExitBattleMissionEvent);
        ClCvEventMgr.HandleReqRetreatBattleMissionEvent = new EventHandlerWithArgs(HandleReqRetreatBattleMissionEvent);
        ClCvEventMgr.HandleReqTmResultDataCvEvent = new EventHandlerWithArgs(HandleReqTmResultDataCvEvent);

        ClCvEventMgr.HandleReqContinueBattleMissionEvent = new EventHandlerWithArgs(HandleReqContinueBattleMissionEvent);
        ClCvEventMgr.HandleReqReceiveRewardAgainEvent = new EventHandlerWithArgs(HandleReqReceiveRewardAgainEvent);
    }

    // 自動でのSave、手動でのSave
    protected override void SaveBattle()
    {
        // The base scene saves first, then the mission-specific fields are stored in a separate
        // record via SaveBattleMission. Both are flushed together by the SaveToDisk call at the
        // end.
        base.SaveBattle();

        BattleMissionSaveData saveData = new BattleMissionSaveData();
        saveData._userCurGuts = _userKaizinCardDeck._curGuts;
        saveData._userKaizinCardSetIndex = _userKaizinCardDeck._curKzCardSetIndex;
        // This is the guts of the current round's deck. The per-round list below also holds every
        // other round's guts, which Enter uses to rebuild each deck.
        saveData._opponentCurGuts = _opponentKaizinCardDeck._curGuts;
        saveData._isActiveBattleBuffItem = _clientLogic._normalItemMgr._isActiveBattleBuffItem;
        saveData._curRoundIndex = _curRoundIndex;
        saveData._maxRoundCount = _maxRoundCount;
        saveData._battleMissionState = _battleMissionState;
        saveData._isRewardAgain = _isRewardAgain;

        saveData._opponentDeckCurGutsList = new List<int>();
        foreach(OpponentKaizinCardDeck opponentKaizinCardDeckData in _opponentKaizinCardDeckList)
        {
            saveData._opponentDeckCurGutsList.Add(opponentKaizinCardDeckData._curGuts);
        }

        saveData._rewardTmSlotPattern = _rewardTmSlotPattern;
        saveData._battleMissionRewardList = new List<RewardQuantity>();
        // The list is copied rather than referenced, so a later Clear on _battleMissionRewardList
        // does not empty the saved data.
        saveData._battleMissionRewardList.AddRange(_battleMissionRewardList);
        // _friendInfoList may be null here; in that case the saved friend list is left unset, and
        // a resume then keeps the scene's current list.
        if(_friendInfoList != null)
        {
            saveData._friendInfoList = new List<BattlePlayer>(_friendInfoList);
        }

        SaveMgr.SaveBattleMission(saveData);
        SaveMgr.SaveToDisk();
    }

    public override void ClearBattleSaveData()
    {
        SaveMgr.ClearBattleSaveData();
    }


    /// <summary>
    /// Returns true as soon as any card's enemy DB entry has the Hero race. An empty list returns
    /// false. Enter uses the result to give that round a BossKaizinCardDeck instead of an
    /// EnemyKaizinCardDeck.
    /// </summary>
    bool IsExistHero(List<BattleKaizinCardData> opponentKaizinCardList)
    {
        bool isExistHero = false;
        foreach (BattleKaizinCardData battleKaizinCardData in opponentKaizinCardList)
        {
            EnemyDbData enemyDbData = EnemyDbMgr.Instance.GetEnemyDbData(battleKaizinCardData._id);
            if (EnemyDbMgr.GetRaceType(enemyDbData.race) == RaceType.Hero)
            {
                isExistHero = true;
                break;
            }
        }

        return isExistHero;
    }

    protected override int GetRandomSlotPatternId()
    {
        // Always false, so both the override probability list and the random draw below use the
        // non-auto variant.
        bool isAutoMode = false;
        int slotPatternId = 0;
        // 最後の対戦はtmSlotPatternをDBから引かずにと設定したものを使用する
        bool isLastRound = _curRoundIndex == _maxRoundCount - 1;
        if (isLastRound && _battleResult != BattleResultType.InvalidResultType) // 途中で終わった場合は予定された報酬TMで終わるとは限らない
        {
            slotPatternId = TacticsMachSlotPatternDbMgr.GetTmSlotPatternId(_rewardTmSlotPattern);
        }
        else
        {
            // The result is null unless the mission is of TmSlotPatternAttack type with a
            // probability DB id. In that case the draw gets no override list.
            List<int> battleMissionTmSlotPatternProbList = GetBattleMissionTmSlotPatternProbList(isAutoMode); // 連戦用のTM抽選確率オーバーライド情報を取得する
            slotPatternId = TacticsMachSlotPatternDbMgr.Instance.GetRandomSlotPatternId(_slotPatternProbId, isAutoMode, battleMissionTmSlotPatternProbList);
        }
        return slotPatternId;
    }

    /// <summary>
    /// Follows the chain mission DB, then battle mission info, then TM slot pattern probability DB.
    /// It returns a copy of the pattern probability list, or null if any link is -1 or the info
    /// type is not TmSlotPatternAttack.
    /// </summary>
    private List<int> GetBattleMissionTmSlotPatternProbList(bool isAutoMode)
    {
        List<int> battleMissionSlotPatternPropList = null;
        MissionDbData missionDbData = MissionDbMgr.Instance.GetMissionDbData(_missionId);
        BattleMissionInfoDbData battleMissionInfoDbData = null;
        if (missionDbData.battleMissionInfoDbId != -1)
        {
            battleMissionInfoDbData = BattleMissionInfoDbMgr.Instance.GetBattleMissionInfoDbData(missionDbData.battleMissionInfoDbId);
            if (battleMissionInfoDbData.battleMissionInfoType == BattleMissionInfoType.TmSlotPatternAttack)
            {
                if (battleMissionInfoDbData.battleMissionTmSlotPatternProbDbId != -1)
                {
                    int battleMissionTmSlotPatternProbDbId = battleMissionInfoDbData.battleMissionTmSlotPatternProbDbId;
                    BattleMissionTmSlotPatternProbDbData battleMissionSlotPatternProbDbData = BattleMissionTmSlotPatternProbDbMgr.Instance.GetBattleMissionSlotPatternProbDbData(battleMissionTmSlotPatternProbDbId, isAutoMode);

                    battleMissionSlotPatternPropList = new List<int>();
                    battleMissionSlotPatternPropList.AddRange(battleMissionSlotPatternProbDbData._patternProbList);
                }
            }
        }
        return battleMissionSlotPatternPropList; 
    }

    /// <summary>
    /// Maps the server's reward index to a triple pattern: 0 special attack, 1 normal attack, 2
    /// provoke, 3 sleep, 4 search. Any other index yields InvalidPattern.
    /// </summary>
    private TacticsMachSlotPattern GetRewardTmSlotPattern(int rewardIndex)
    {
        TacticsMachSlotPattern rewardTmSlotPattern = TacticsMachSlotPattern.InvalidPattern;
        switch(rewardIndex)
        {
            case 0:
                rewardTmSlotPattern = TacticsMachSlotPattern.ThreeSpecialAttack;
                break;
            case 1:
                rewardTmSlotPattern = TacticsMachSlotPattern.ThreeNormalAttack;
                break;
            case 2:
                rewardTmSlotPattern = TacticsMachSlotPattern.ThreeProvoke;
                break;
            case 3:
                rewardTmSlotPattern = TacticsMachSlotPattern.ThreeSleep;
                break;
            case 4:
                rewardTmSlotPattern = TacticsMachSlotPattern.ThreeSearch;
                break;
        }
        return rewardTmSlotPattern;
    }

    /// <summary>
    /// Resets the mission-level state so the next entry starts from round 0 with no decks, rewards
    /// or acquired items. The user deck and the battle state enum are left as they are.
    /// </summary>
    void ExitBattleMission()
    {
        _missionId = -1;
        _curRoundIndex = 0;
        _maxRoundCount = 0;
        _opponentKaizinCardDeckList.Clear();
        _rewardTmSlotPattern = TacticsMachSlotPattern.InvalidPattern;
        _battleMissionRewardList.Clear();

        _missionAcquiredItemData.Reset();

        _isRewardAgain = false;
    }

    /// <summary>
    /// The base handler runs first. Then the damage is re-derived from mission DB settings, and the
    /// adjusted value is sent back in a new response event. If the mission has no battle mission
    /// info, or the info matches none of the branches, the original damage is returned unchanged.
    /// </summary>
    protected override void HandleReqAdjustTypeDamageEvent(EventArgs eventArgs)
    {
        base.HandleReqAdjustTypeDamageEvent(eventArgs);

        CvEventMgr.ReqAdjustTypeDamageEventArgs args = eventArgs as CvEventMgr.ReqAdjustTypeDamageEventArgs;
        MissionDbData missionDbData = MissionDbMgr.Instance.GetMissionDbData(_missionId);
        BattleMissionInfoDbData battleMissionInfoDbData = null;
        int adjustValue = args._damage;
        if (missionDbData.battleMissionInfoDbId != -1)
        {
            battleMissionInfoDbData = BattleMissionInfoDbMgr.Instance.GetBattleMissionInfoDbData(missionDbData.battleMissionInfoDbId);
            // Buff missions raise damage only for cards whose kaizin type matches the buff.
            // Example: damage 100 with userAttackValue 0.2 gives floor(100 + 20) = 120.
            if (battleMissionInfoDbData.battleMissionInfoType == BattleMissionInfoType.Buff && battleMissionInfoDbData.battleMissionBuffDbId != -1)
            {
                BattleMissionBuffDbData battleMissionBuffDbData = BattleMissionBuffDbMgr.Instance.GetBattleMissionBuffDbData(battleMissionInfoDbData.battleMissionBuffDbId);
                KaizinCardDbData kaizinCardDbData = KaizinCardDbMgr.Instance.GetKaizinCardDbData(args._kaizinCardId);
                if (battleMissionBuffDbData.userBuffKaizinType == kaizinCardDbData.kaizinType)
                {
                    adjustValue = (int)Math.Floor(args._damage + (args._damage * battleMissionBuffDbData.userAttackValue));
                }
            }
            else if(battleMissionInfoDbData.battleMissionInfoType == BattleMissionInfoType.TmSlotPatternAttack && battleMissionInfoDbData.battleMissionTmSlotPatternProbDbId != -1)
            {
                int battleMissionTmSlotPatternProbDbId = battleMissionInfoDbData.battleMissionTmSlotPatternProbDbId;
                BattleMissionTmSlotPatternProbDbData battleMissionSlotPatternProbDbData = BattleMissionTmSlotPatternProbDbMgr.Instance.GetBattleMissionSlotPatternProbDbData(battleMissionTmSlotPatternProbDbId, false);
                // The incoming slot pattern id is converted to the pattern enum, so it can be
                // compared with the patterns listed in the mission's probability DB entry.
                TacticsMachSlotPattern args_tmSlotPattern = TacticsMachSlotPatternDbMgr.GetTmSlotPattern(args._slotPatternDbId);
                bool IsMatchTmSlotPattern = BattleMissionTmSlotPatternProbDbMgr.Instance.IsMachTacticsPatternAndBattleMissionDb(args_tmSlotPattern, battleMissionSlotPatternProbDbData);
                if (IsMatchTmSlotPattern) // argsのTMが指定されたもの一致するか
                {
                    // A value of zero or less leaves adjustValue at the original damage for a
                    // matching pattern. Only Search and Sleep are recomputed below; other matching
                    // patterns also keep the original damage.
                    if (battleMissionSlotPatternProbDbData.value > 0.0f)
                    {
                        float addValue = battleMissionSlotPatternProbDbData.value;
                        float addRatio = 0;

                        BattleKaizinCardDeck battleKaizinCardDeck = GetKaizinCardDeck(ActorType.User);
                        TacticsMachSlotPatternDbData tmSlotPatternDataDb = TacticsMachSlotPatternDbMgr.Instance.GetTmSlotPatternDataDb(args._slotPatternDbId);
                        BattleKaizinCardSet curBattleKaizinCardSet = battleKaizinCardDeck._curBattleKaizinCardSet;
                        ActionParam param = tmSlotPatternDataDb.actionParam;
                        // Card count of the user's current card set; the search yield is divided
                        // by it. A zero count here would make the integer division below fail.
                        int battleKaizinCardCount = curBattleKaizinCardSet._battleKaizinCardList.Count; // 攻撃者のカード枚数

                        switch (args_tmSlotPattern)
                        {
                            case TacticsMachSlotPattern.TwoSearch:
                            case TacticsMachSlotPattern.ThreeSearch:
                                SearchActionParam searchActionParam = param as SearchActionParam;
                                int getCoin = searchActionParam.coin;
                                addRatio = battleKaizinCardDeck.GetActionBuffRatio(ActionType.Search);
                                if (addRatio > 0)
                                {
                                    // Example: coin 50 with search buff 0.1 gives 50 + floor(5) =
                                    // 55. With a DB value of 2.0 that becomes 110, and over 3
                                    // cards the integer division gives 36.
                                    getCoin = (int)(getCoin + Math.Floor(getCoin * addRatio));
                                }

                                adjustValue = (int)(getCoin * addValue); // dropItem
                                adjustValue = adjustValue / battleKaizinCardCount; // -> averageincome
                                break;
                            case TacticsMachSlotPattern.TwoSleep:
                            case TacticsMachSlotPattern.ThreeSleep:
                                param = tmSlotPatternDataDb.actionParam;
                                SleepActionParam sleepActionParam = param as SleepActionParam;
                                float recoveryRatio = sleepActionParam.recoveryRatio;
                                addRatio = battleKaizinCardDeck.GetActionBuffRatio(ActionType.Recovery);
                                if (addRatio > 0)
                                {
                                    // The buff multiplies the base ratio. Example: 0.3 with buff
                                    // 0.5 gives 0.45. With max guts 1000 that floors to 450
                                    // recovery, and a DB value of 1.5 makes it 675.
                                    recoveryRatio = (1f + addRatio) * recoveryRatio;
                                }

                                int recoveryGuts = (int)Math.Floor(battleKaizinCardDeck._maxGuts * recoveryRatio);
                                recoveryGuts = (int)(recoveryGuts * addValue); // magnification

                                adjustValue = recoveryGuts;
                                break;
                            default:
                                break;
                        }
                    }
                }
                else
                {
                    // Non-matching patterns in a TmSlotPatternAttack mission are scaled by
                    // otherAttackValue. Example: damage 80 with 0.5 gives floor(40) = 40.
                    float addValue = battleMissionSlotPatternProbDbData.otherAttackValue;
                    adjustValue = (int)Math.Floor(args._damage * (addValue));
                }
            }
        }
        CvEventMgr.ResAdjustTypeDamageEventArgs resAdjustTypeDamageEventArgs = new CvEventMgr.ResAdjustTypeDamageEventArgs(adjustValue);
        CvEventMgr.SendResAdjustTypeDamageEvent(resAdjustTypeDamageEventArgs);
    }

    /// <summary>
    /// Scales a friend's attack damage by otherAttackValue, but only in TmSlotPatternAttack
    /// missions. In every other case the damage is returned unchanged, through the response event
    /// sent at the end.
    /// </summary>
    protected override void HandleReqFriendAttackActionInBattleMissionEvent(EventArgs eventArgs)
    {
        base.HandleReqFriendAttackActionInBattleMissionEvent(eventArgs);

        CvEventMgr.ReqFriendAttackActionInBattleMissionEventArgs args = eventArgs as CvEventMgr.ReqFriendAttackActionInBattleMissionEventArgs;
        MissionDbData missionDbData = MissionDbMgr.Instance.GetMissionDbData(_missionId);
        BattleMissionInfoDbData battleMissionInfoDbData = null;

        int damage = args._damage;
        int adjustValue = damage; // 補正しない場合の値
        if (missionDbData.battleMissionInfoDbId != -1)
        {
            battleMissionInfoDbData = BattleMissionInfoDbMgr.Instance.GetBattleMissionInfoDbData(missionDbData.battleMissionInfoDbId);
            if (battleMissionInfoDbData.battleMissionInfoType == BattleMissionInfoType.TmSlotPatternAttack && battleMissionInfoDbData.battleMissionTmSlotPatternProbDbId != -1)
            {
                int battleMissionTmSlotPatternProbDbId = battleMissionInfoDbData.battleMissionTmSlotPatternProbDbId;
                BattleMissionTmSlotPatternProbDbData battleMissionSlotPatternProbDbData = BattleMissionTmSlotPatternProbDbMgr.Instance.GetBattleMissionSlotPatternProbDbData(battleMissionTmSlotPatternProbDbId, false);

                float addValue = battleMissionSlotPatternProbDbData.otherAttackValue; // デフォルトは1.0f、DBで上書きした場合の倍率は乗算された値になってる
                adjustValue = (int)Math.Floor(damage * (addValue));
            }
        }
        CvEventMgr.ResFriendAttackActionInBattleMissionEventArgs resNormalAttackActionInBattleMissionEvent = new CvEventMgr.ResFriendAttackActionInBattleMissionEventArgs(adjustValue);
        CvEventMgr.SendResCheckBattleMissionTmSlotPatternEvent(resNormalAttackActionInBattleMissionEvent);
    }

    /// <summary>
    /// In the Battle state the base scene produces the result. In the Reward state a fixed result
    /// for _rewardTmSlotPattern is built instead. In any other state no response is sent.
    /// </summary>
    protected override void HandleReqTmResultDataCvEvent(EventArgs eventArgs)
    {
        if(_battleMissionState == BattleMissionState.Battle)
        {
            base.HandleReqTmResultDataCvEvent(eventArgs);
        }
        else if(_battleMissionState == BattleMissionState.Reward)
        {
            int tmSlotPatternId = TacticsMachSlotPatternDbMgr.GetTmSlotPatternId(_rewardTmSlotPattern);
            // The first argument is 0. The pattern's matchSlotId is then used for all three reels,
            // so the reels all show the same slot.
            SlotPatternDataDb tacticsMachSlotPatternDataDb = TacticsMachSlotPatternDbMgr.Instance.GetSlotPatternDataDb(0, tmSlotPatternId);
            List<SlotIdData> tmGetSlotIdDataList = new List<SlotIdData>();
            for (int i = 0; i < 3; i++)
            {
                tmGetSlotIdDataList.Add(new SlotIdData(i, tacticsMachSlotPatternDataDb.matchSlotId));
            }

            TacticsMachResultCvData resultCvData = new TacticsMachResultCvData(tmSlotPatternId, tmGetSlotIdDataList, SlotMatchLineType.Center, null, -1, null, _allOutAttackValue); // 報酬TMなので中心
            ClCvEventMgr.SendResTmResultDataCvEvent(new ClCvEventMgr.ResTmResultDataCvEventArgs(resultCvData));
        }
    }

    /// <summary>
    /// A request that carries save data resumes without an entry-count check or a server begin
    /// call. A fresh request checks the entry limit, equips the active deck, and posts
    /// missionRoom/begin. Both paths end in SendEnterMissionEvent with level 0.
    /// </summary>
    void HandleReqEnterBattleMissionEvent(EventArgs eventArgs)
    {
        ClCvEventMgr.ReqEnterBattleMissionEventArgs args = eventArgs as ClCvEventMgr.ReqEnterBattleMissionEventArgs;
        EnterMissionResultType enterMissionResultType = EnterMissionResultType.Done;


        if(args._battleMissionSaveData != null)
        {
            _curRoundIndex = args._battleMissionSaveData._curRoundIndex;
            _maxRoundCount = args._battleMissionSaveData._maxRoundCount;
            _battleMissionState = args._battleMissionSaveData._battleMissionState;
            _isRewardAgain = args._battleMissionSaveData._isRewardAgain;
            _rewardTmSlotPattern = args._battleMissionSaveData._rewardTmSlotPattern;
            _battleMissionRewardList.Clear();
            if(args._battleMissionSaveData._battleMissionRewardList != null)
            {
                _battleMissionRewardList.AddRange(args._battleMissionSaveData._battleMissionRewardList);
            }
            if (args._battleMissionSaveData._friendInfoList != null)
            {
                // The friend list is replaced only when the save holds one; otherwise the scene's
                // current list is kept.
                _friendInfoList.Clear();
                _friendInfoList.AddRange(args._battleMissionSaveData._friendInfoList);
            }
            SendEnterMissionEvent(args._missionId, enterMissionResultType, 0, args._battleMissionSaveData);
        }
        else
        {
            // Any previous Reward state is discarded, because a fresh mission always starts in
            // battle.
            _battleMissionState = BattleMissionState.Battle;
            if(!_clientLogic._battleMissionEnterMgr.CanEnterBattleMission())
            {
                enterMissionResultType = EnterMissionResultType.OverMaxEnterCount;
            }
            
            if(enterMissionResultType == EnterMissionResultType.Done)
            {
                CardDeckPool cardDeckPool = ClientCommonFunc.GetCurrentDeckPool();
                ClCvCommonInterface.Instance._clCtrl._clientLogic._kaizinCardMgr.SetNewCardDeckPool(cardDeckPool);
                // The active deck's cards are equipped before the begin request, so Enter later
                // reads the same cards through GetEquipKaizinCardList.
                ClCvCommonInterface.Instance._clCtrl._clientLogic._kaizinCardMgr.EquipKaizinCardList(cardDeckPool.decks[cardDeckPool.activeDeck].cards);
                long[] itemNos = ClientCommonFunc.GetEquipCardNoList(cardDeckPool.decks[cardDeckPool.activeDeck]);
                
                CreateMissionParam param = new CreateMissionParam();
                param.txNo = _clientLogic._txNo;
                param.missionId = args._missionId;
                param.lv = 0;
                param.reqStrangers = 1;
                param.cardDeckPool = cardDeckPool;
                param.itemNos = itemNos;

                ClientResource.Post(ClientResource.GetUri("/players/{0}/missionRoom/begin", _clientLogic._accountClData._playerId),
                    param,
                    (res) =>
                    {
                        Entity.BeginMissionResult beginMissionResult = JsonReader.Deserialize<Entity.BeginMissionResult>(res.recvString);
                        _clientLogic.UpdateUnifiedChanged(beginMissionResult.uc);
                        _clientLogic._raidCount = beginMissionResult.room.raidCnt;

                        // Rewards are cleared even when the response has none. In that case
                        // _rewardTmSlotPattern keeps its earlier value, which is InvalidPattern
                        // after ExitBattleMission.
                        _battleMissionRewardList.Clear();
                        if (beginMissionResult.dungeonMissionRewards != null)
                        {
                            _rewardTmSlotPattern = GetRewardTmSlotPattern(beginMissionResult.dungeonMissionRewardIdx);
                            _battleMissionRewardList.AddRange(beginMissionResult.dungeonMissionRewards);
                        }

                        SendEnterMissionEvent(args._missionId, enterMissionResultType, 0, args._battleMissionSaveData);
                    });
            }
            else
            {
                // On OverMaxEnterCount no server call is made, and the response carries no UI
                // data.
                ClCvEventMgr.SendResEnterBattleMissionEvent(new ClCvEventMgr.ResEnterBattleMissionEventArgs(enterMissionResultType, null));
            }
        }
    }

    /// <summary>
    /// Stores the mission id and prepares item tracking and DB preloads. Enter then builds the
    /// decks, and action recording is prepared after that. startMissionLv and conquestValue are not
    /// read here.
    /// </summary>
    public void SendEnterMissionEvent(int missionId, EnterMissionResultType enterMissionType, int startMissionLv = -1, BattleMissionSaveData saveData = null, int conquestValue = 0)
    {
        _missionId = missionId;
        MissionData missionData = _clientLogic._worldData.GetMissionSvData(_missionId);
        // When the world data has no server mission entry for this id, a scene event action is
        // started for the mission before entry continues.
        if (missionData == null)
        {
            ClCvCommonInterface._sceneEvtUiCtrl.StartSceneEventActionData(_missionId);
        }

        _missionAcquiredItemData.Reset();
        _missionAcquiredItemData.Init(missionId, null);

        // The preloads run before Enter, because Enter and the later event-list builders read the
        // mission event, CM slot pattern and drop item DBs.
        Db.Instance.PreLoadMissionEvent(missionId);
        Db.Instance.PreLoad(DbId.CmSlotPatternDb);
        Db.Instance.PreLoad(DbId.MissionDropItemLvDb);
        Db.Instance.PreLoad(DbId.CmSlotPatternConditionDb);

        Enter(saveData);

        ClientActionRecorder.PrepareRecord();
    }

    private void Enter(BattleMissionSaveData saveData)
    {
        List<BattleKaizinCardData> userKaizinCardList = new List<BattleKaizinCardData>();
        List<KaizinCardData> kaizinCardDataList = new List<KaizinCardData>();

        _clientLogic._kaizinCardMgr.GetEquipKaizinCardList(kaizinCardDataList);
        foreach (KaizinCardData kaizinCardData in kaizinCardDataList)
        {
            // Every equipped card is wrapped with the same second argument, 1.
            BattleKaizinCardData battleKaizinCardData = new BattleKaizinCardData(kaizinCardData, 1);
            userKaizinCardList.Add(battleKaizinCardData);
        }

        BattleKaizinCardDataTable enemyDataTable = new BattleKaizinCardDataTable();
        GetEnemyDataTable(_missionId, enemyDataTable);
        // One round per mission event list. An empty table gives 0 rounds and no opponent decks,
        // so the indexing into _opponentKaizinCardDeckList below would fail.
        _maxRoundCount = enemyDataTable.GetRoundCount();      

        // The battle data is created with an empty opponent list; opponents live in the per-round
        // decks built below instead.
        this._battleData = new BattleData(BattleType.AcdBattle, userKaizinCardList, OpponentType.Enemy, new List<BattleKaizinCardData>());

        List<ActionCvData> buffActionCvDataList = new List<ActionCvData>();
        _userKaizinCardDeck = new BattlerKaizinCardDeck(this);
        if(saveData != null)
        {
            // On resume the user deck is restored with its saved guts and card set index. A fresh
            // start passes -1 for both.
            _userKaizinCardDeck.Init(userKaizinCardList, ref buffActionCvDataList, saveData._userCurGuts, saveData._userKaizinCardSetIndex, -1);
        }
        else
        {
            _userKaizinCardDeck.Init(userKaizinCardList, ref buffActionCvDataList, -1, -1, -1);
        }
        
        List<BattleKaizinCardDeckData> opponentDeckDataList = new List<BattleKaizinCardDeckData>();
        // Every round's deck is built now rather than when its round starts. This lets the UI
        // receive all rounds' deck data and lets saves record each round's guts.
        for (int round = 0; round < _maxRoundCount; round++)
        {
            List<BattleKaizinCardData> opponentKaizinCardDataList = enemyDataTable.GetBattleKaizinCardDataList(round);
            OpponentKaizinCardDeck opponentKaizinCardDeck = null;
            if (IsExistHero(opponentKaizinCardDataList))
            {
                opponentKaizinCardDeck = new BossKaizinCardDeck(this);
            }
            else
            {
                opponentKaizinCardDeck = new EnemyKaizinCardDeck(this);
            }
            
            if(saveData != null)
            {
                // Saved guts are matched to decks by round position. A deck whose round has no
                // saved entry is still added to the list, but is not initialised.
                if(round < saveData._opponentDeckCurGutsList.Count)
                {
                    int curGuts = saveData._opponentDeckCurGutsList[round];
                    opponentKaizinCardDeck.Init(opponentKaizinCardDataList, ref buffActionCvDataList, curGuts, -1, -1);
                }
            }
            else
            {
                opponentKaizinCardDeck.Init(opponentKaizinCardDataList, ref buffActionCvDataList, -1, -1, -1);
            }
            _opponentKaizinCardDeckList.Add(opponentKaizinCardDeck);

            BattleKaizinCardDeckData roundDeckData = opponentKaizinCardDeck.GetBattleKaizinCardDeckData();
            opponentDeckDataList.Add(roundDeckData);
        }

        BattleKaizinCardDeckData userDeckData = _userKaizinCardDeck.GetBattleKaizinCardDeckData();
        if(saveData != null)
        {
            // On resume the active opponent is the saved round's deck. A fresh mission starts at
            // round 0.
            _opponentKaizinCardDeck = _opponentKaizinCardDeckList[saveData._curRoundIndex];
        }
        else
        {
            _opponentKaizinCardDeck = _opponentKaizinCardDeckList[0];
        }

        BattleKaizinCardDeckData opponentDeckData = _opponentKaizinCardDeck.GetBattleKaizinCardDeckData();
        int missionLv = 0;

        // 初めから再開する場合
        if(saveData != null)
        {
            // Only the resume path calls InitHandler here. It re-registers the mission handlers,
            // and the UI data is built from the saved round, count and state with the resume flag
            // set to true.
            InitHandler();
            BattleMissionBattleUiData battleUiData = new BattleMissionBattleUiData(userDeckData, opponentDeckData, buffActionCvDataList, _missionId, missionLv, _allOutAttackValue, false
                                                            , opponentDeckDataList, saveData._curRoundIndex, saveData._maxRoundCount, saveData._battleMissionState, true);
            ClCvEventMgr.SendResEnterBattleMissionEvent(new ClCvEventMgr.ResEnterBattleMissionEventArgs(EnterMissionResultType.Done, battleUiData));
        }
        else
        {
            BeginMiscBattleParam beginParam = new BeginMiscBattleParam();
            // The fixed count of 2 is sent as helperCnt in the misc battle begin request.
            beginParam.helperCnt = 2; // 既存の仕様より

            ClientResource.Post(ClientResource.GetUri("/players/{0}/miscBattle/begin",
                _clientLogic._accountClData._playerId),
                beginParam,
                (res) =>
                {
                    BeginMiscBattleResult beginMiscBattleResult = JsonReader.Deserialize<BeginMiscBattleResult>(res.recvString);
                    _clientLogic.UpdateUnifiedChanged(beginMiscBattleResult.uc);

                    // The helpers returned by the server are handed to HandleEnterBattle. Its
                    // callback sends the UI data and records one mission entry with the enter
                    // manager.
                    HandleEnterBattle(beginMiscBattleResult.helpers, () =>
                    {
                        BattleMissionBattleUiData battleUiData = new BattleMissionBattleUiData(userDeckData, opponentDeckData, buffActionCvDataList, _missionId, missionLv, _allOutAttackValue, false
                                                            , opponentDeckDataList, _curRoundIndex, _maxRoundCount, _battleMissionState, false);
                        ClCvEventMgr.SendResEnterBattleMissionEvent(new ClCvEventMgr.ResEnterBattleMissionEventArgs(EnterMissionResultType.Done, battleUiData));
                        _clientLogic._battleMissionEnterMgr.EnterBattleMission();
                    });

                    // Called after HandleEnterBattle has been invoked with its callback, so the
                    // fresh mission is saved at round 0 in the Battle state.
                    SaveBattle();
                });
        }
    }

    /// <summary>
    /// Ends the misc battle first. If the mission was cleared, the coin total is reported through
    /// missionRoom/end; otherwise missionRoom/cancel is posted. In both cases the local mission
    /// state is reset inside the outer response.
    /// </summary>
    void HandleReqExitBattleMissionEvent(EventArgs eventArgs)
    {
        ClCvEventMgr.ReqExitBattleMissionEventArgs args = eventArgs as ClCvEventMgr.ReqExitBattleMissionEventArgs;

        EndMiscBattleParam param = new EndMiscBattleParam();
        ClientResource.Post(ClientResource.GetUri("/players/{0}/miscBattle/end",
             _clientLogic._accountClData._playerId),
             param,
             (res) =>
             {
          
                 EndMiscBattleResult endMiscBattleResult = JsonReader.Deserialize<EndMiscBattleResult>(res.recvString);
                 if (endMiscBattleResult.uc != null)
                 {
                     _clientLogic.UpdateUnifiedChanged(endMiscBattleResult.uc);
                 }

                 // The collection event point is recorded only when the Version2 event exists and
                 // the response carries a point delta.
                 if (ClCvCommonInterface.Instance._clCtrl.IsExistEvent(VersionCategory.Version2) && endMiscBattleResult.uc != null && endMiscBattleResult.uc.itemCollectionPnt != null)
                 {
                     _battleRewardData.SetCollectionEventPoint(endMiscBattleResult.uc.itemCollectionPnt.delta);
                 }

                 if (args._isCleared)
                 {
                     int lastAvoidedDmg = 0;
                     string clientActionData = ClientActionRecorder.GetClientActionData();
                     ClientActionRecorder.Clear();
                     // The battle coin is added to the acquired items. Money is then derived from
                     // it, and the two are sent together with the recorded client actions.
                     _missionAcquiredItemData.AddCoin(_battleRewardData._coin);
                     long moneyValue = _missionAcquiredItemData.GetCalcedMoneyFromCoin(0);

                     MissionAcquiredItemCvData acquiredItemCvData = new MissionAcquiredItemCvData(_battleRewardData._coin, moneyValue, 0,
                          new List<CardDataCv>(), new List<int>(), new Dictionary<int, int>(), 0, new List<int>());

                     MissionCompleteSvData missionCompleteSvData = new MissionCompleteSvData(_clientLogic._txNo, acquiredItemCvData, lastAvoidedDmg, null, false, clientActionData);

                     ClientResource.Post(ClientResource.GetUri("/players/{0}/missionRoom/end", _clientLogic._accountClData._playerId),
                                        missionCompleteSvData._entity,
                                        (endMissionRes) =>
                                        {
                                            Entity.UnifiedChanged unifiedChanged = JsonReader.Deserialize<Entity.UnifiedChanged>(endMissionRes.recvString);
                                            _clientLogic.UpdateUnifiedChanged(unifiedChanged);

                                            // 再挑戦ボーナス獲得詳細コメントにアイテム生成マスターIDが必要になったのでこのタイミングで生成
                                            if (unifiedChanged.createdItems != null)
                                            {
                                                // Only the first created kaizin card is named in the
                                                // repeat-completion notice.
                                                if (unifiedChanged.createdItems.kaizinCards != null && unifiedChanged.createdItems.kaizinCards.Count > 0)
                                                {
                                                    Entity.KaizinCard kaizinCardData = unifiedChanged.createdItems.kaizinCards[0];
                                                    ClCvEventMgr.SendNotifyMsgEvent(new ClCvEventMgr.NotifyMsgEventArgs(NotifyMsgType.CompleteBattleMissionRepeat, kaizinCardData.itemId));
                                                }
                                            }

                                            ClCvEventMgr.SendResExitBattleMissionEvent(new ClCvEventMgr.ResExitBattleMissionEventArgs());
                                        });
                 }
                 else
                 {
                     // The recorded client actions are discarded, because a cancelled mission does
                     // not send them.
                     ClientActionRecorder.Clear();
                     ClientResource.Post(ClientResource.GetUri("/players/{0}/missionRoom/cancel", _clientLogic._accountClData._playerId),
                                         null,
                                         (cancelMissionRes) =>
                                         {
                                             ClCvEventMgr.SendResExitBattleMissionEvent(null);
                                         });
                 }

                 // This runs in the outer response right after the end or cancel request is
                 // posted, so it does not wait for that request's reply.
                 ExitBattleMission();
             });
    }

    /// <summary>
    /// Ends the misc battle, reports zero money to the UI, and deletes the saved battle, so no
    /// resume is offered. The mission fields themselves are not reset here.
    /// </summary>
    void HandleReqRetreatBattleMissionEvent(EventArgs eventArgs)
    {
        EndMiscBattleParam param = new EndMiscBattleParam();
        ClientResource.Post(ClientResource.GetUri("/players/{0}/miscBattle/end",
             _clientLogic._accountClData._playerId),
             param,
             (res) =>
             {
                 long moneyValue = 0;
                 ClCvEventMgr.SendResRetreatBattleMissionEvent(new ClCvEventMgr.ResRetreatAcdBattleEventArgs(moneyValue));

                 ClearBattleSaveData();
             });
    }

    /// <summary>
    /// Turns a finished battle into a round result. A win on the last round switches to Reward; a
    /// win on an earlier round advances the index and swaps in the next deck. An invalid result
    /// sends null data. The save runs last, so it records the updated round.
    /// </summary>
    protected override void HandleReqBattleResultEvent(EventArgs eventArgs)
    {
        ClCvEventMgr.ReqBattleResultEventArgs args = eventArgs as ClCvEventMgr.ReqBattleResultEventArgs;

        BattleResultData battleResultData = null;
        if (_battleResult != BattleResultType.InvalidResultType)
        {
          

            if (_battleResult == BattleResultType.OpponentZeroHp)
            {
                bool isLastRound = _curRoundIndex == _maxRoundCount - 1;
                
                if(isLastRound)
                {
                    _battleMissionState = BattleMissionState.Reward;
                }
                else
                {
                    _curRoundIndex++;
                    // Index 1 of 3 becomes 2 here, and the deck for round 2 becomes the active
                    // opponent.
                    if(_curRoundIndex < _maxRoundCount)
                    {
                        _opponentKaizinCardDeck = _opponentKaizinCardDeckList[_curRoundIndex];
                    }
                }
            }

            // Built after the round or state change, so the UI sees the new index. A loss leaves
            // the index and state unchanged.
            battleResultData = new BattleMissionBattleResultData(_battleResult, _maxDamage, _battleRewardData, _curRoundIndex, _maxRoundCount, _battleMissionState);
        }

        args._handleResBattleResultEvent.Invoke(new ClCvEventMgr.ResBattleResultEventArgs(_battleResult, battleResultData));
        SaveBattle();
    }

    /// <summary>
    /// Each enemy event id from the mission DB becomes one round. All of that event's probability
    /// entries are added as enemies, with no random draw, and each is positioned by its list index
    /// with its level.
    /// </summary>
    public void GetEnemyDataTable(int missionId, BattleKaizinCardDataTable enemyDataTable)
    {
        MissionDbData missionDbData = MissionDbMgr.Instance.GetMissionDbData(missionId);

        List<int> missionEventIdList = null;
        missionDbData.GetEnemyEventIdListForBattleMission(out missionEventIdList);

        foreach (int missionEventId in missionEventIdList)
        {
            MissionEventData missionEventData = MissionEventDbMgr.Instance.GetMissionEventData(missionEventId);

            List<ProbData> probDataList = new List<ProbData>();
            missionEventData.GetProbList(probDataList);

            OpponentType opponentType = OpponentType.Enemy;
            List<KaizinCardData> opponentKaizinCardList = new List<KaizinCardData>();
            for (int i = 0; i < probDataList.Count; ++i)
            {
                ProbData probData = probDataList[i];
                long itemNo = ClientCommonFunc.GetUniqueEnemyNo(); //敵は十の位を1固定で  +  ３桁の固定六桁紐づけなし絶対にぶつからない  +  0001から連番でSvでum全。
                float lv = probData.lv;
                long id = probData.id;
                KaizinCardData kaizinCardData = new KaizinCardData(ActorType.Opponent, opponentType, itemNo, (int)id, i, lv);
                opponentKaizinCardList.Add(kaizinCardData);
            }

            enemyDataTable.AddEnemyDataList(opponentKaizinCardList);
        }
    }

    /// <summary>
    /// Unlike GetEnemyDataTable, this draws entries by weight. The count is taken from
    /// minCount..maxCount, and each draw may repeat an entry. The event type is taken from the CM
    /// slot pattern for the given slot pattern id, and AcdBattle events also carry the enemy level.
    /// </summary>
    public void GetMissionEventDataCvList(long missionEventId, int slotPatternId, List<MissionEventCvData> missionEventDataCvList)
    {
        MissionEventData missionEventData = MissionEventDbMgr.Instance.GetMissionEventData(missionEventId);
        List<ProbData> probDataList = new List<ProbData>();
        missionEventData.GetProbList(probDataList); // 出現確率テーブル対象のエネミーセット取得


        // 抽選の重み付け
        List<KeyValuePair<int, float>> eventIndexProbabilityList = new List<KeyValuePair<int, float>>();
        for (int i = 0; i < probDataList.Count; ++i)
        {
            ProbData probData = probDataList[i];
            eventIndexProbabilityList.Add(new KeyValuePair<int, float>(i, probData.prob));
        }

        int eventCount = 0;
        // If minCount is greater than maxCount, eventCount stays 0 and nothing is added to the
        // list.
        if (missionEventData.minCount < missionEventData.maxCount)
        {
            eventCount = ClientCommonFunc.GetRandomInt(missionEventData.minCount, missionEventData.maxCount + 1);
        }
        else if (missionEventData.minCount == missionEventData.maxCount)
        {
            eventCount = missionEventData.minCount;
        }

        MissionDbData missionDbData = MissionDbMgr.Instance.GetMissionDbData(_missionId);
        for (int i = 0; i < eventCount; ++i)
        {
            // Draws are made with replacement: the weight list is never changed, so the same enemy
            // can be picked more than once.
            int indexByRandomProb = ClientCommonFunc.GetRandomKeyByProb(eventIndexProbabilityList, false);
            ProbData probData = probDataList[indexByRandomProb];
            CmSlotPatternDataDb cmSlotPatternDataDb = CmSlotPatternDbMgr.Instance.GetCmSlotPatternDataDb(missionDbData.cmSlotPatternGrpId, slotPatternId);
            MissionEventCvData missionEventCvData;
            if (cmSlotPatternDataDb.eventType == MissionEventType.AcdBattle)
            {
                missionEventCvData = new AcdBattleEventCvData(cmSlotPatternDataDb.eventType, probData.id, probData.lv);
            }
            else
            {
                missionEventCvData = new MissionEventCvData(cmSlotPatternDataDb.eventType, probData.id);
            }
            missionEventDataCvList.Add(missionEventCvData);
        }
    }

    /// <summary>
    /// Pays the continue cost, posts missionRoom/begin with isContinue set, and then restores the
    /// user's guts. If the player lacks enough empire points, the error and the current guts are
    /// reported with no server call.
    /// </summary>
    void HandleReqContinueBattleMissionEvent(EventArgs eventArgs)
    {
        ClientErrorCode clientErrorCode = ClientErrorCode.NoError;

        if (_clientLogic._player._empirePoint < _clientLogic._battleMissionEnterMgr._continueEc)
        {
            clientErrorCode = ClientErrorCode.NotEnoughCash;
            ClCvEventMgr.SendResContinueBattleMissionEvent(new ClCvEventMgr.ResContinueBattleMissionEventArgs(clientErrorCode, _userKaizinCardDeck._curGuts));
        }
        else
        {
            CardDeckPool cardDeckPool = ClientCommonFunc.GetCurrentDeckPool();
            ClCvCommonInterface.Instance._clCtrl._clientLogic._kaizinCardMgr.SetNewCardDeckPool(cardDeckPool);
            ClCvCommonInterface.Instance._clCtrl._clientLogic._kaizinCardMgr.EquipKaizinCardList(cardDeckPool.decks[cardDeckPool.activeDeck].cards);
            long[] itemNos = ClientCommonFunc.GetEquipCardNoList(cardDeckPool.decks[cardDeckPool.activeDeck]);

            CreateMissionParam param = new CreateMissionParam();
            param.txNo = _clientLogic._txNo;
            param.missionId = _missionId;
            param.lv = 0;
            param.reqStrangers = 1;
            param.isContinue = true;

            param.cardDeckPool = cardDeckPool;
            param.itemNos = itemNos;

            ClientResource.Post(ClientResource.GetUri("/players/{0}/missionRoom/begin", _clientLogic._accountClData._playerId),
                param,
                (res) =>
                {
                    Entity.BeginMissionResult beginMissionResult = JsonReader.Deserialize<Entity.BeginMissionResult>(res.recvString);
                    _clientLogic.UpdateUnifiedChanged(beginMissionResult.uc);
                    _clientLogic._raidCount = beginMissionResult.room.raidCnt;

                    // 継続したので、プレイヤーHPを回復する
                    _userKaizinCardDeck.RecoverGutsByRatio(100);
                    ClCvEventMgr.SendResContinueBattleMissionEvent(new ClCvEventMgr.ResContinueBattleMissionEventArgs(clientErrorCode, _userKaizinCardDeck._curGuts));
                    CommonFunc.SendAdStoreAppTrackingUseEcEvent();
                });
        }
    }

    /// <summary>
    /// Asks the server for the mission reward. A second draw is requested only when asked for and
    /// affordable; otherwise the first reward is requested, and NotEnoughCash is reported alongside
    /// the result.
    /// </summary>
    void HandleReqReceiveRewardAgainEvent(EventArgs eventArgs)
    {
        ClCvEventMgr.ReqReceiveRewardAgainEventArgs args = eventArgs as ClCvEventMgr.ReqReceiveRewardAgainEventArgs;

        ClientErrorCode clientErrorCode = ClientErrorCode.NoError;
        // 最初の獲得
        bool isOnceMore = args._isRewardAgain;
        if (args._isRewardAgain && _clientLogic._player._empirePoint < _clientLogic._battleMissionEnterMgr._rewardAgainEc)
        {
            clientErrorCode = ClientErrorCode.NotEnoughCash;
            isOnceMore = false; // ECが足りないので一番目の報酬を与る
        }

        DungeonMissionRewardParam dungeonMissionRewardParam = new DungeonMissionRewardParam() { missionId = _missionId, isOnceMore = isOnceMore };
        ClientResource.Post(ClientResource.GetUri("/players/{0}/missionRoom/reward", _clientLogic._accountClData._playerId),
                            dungeonMissionRewardParam,
                            (res) =>
                            {
                                Entity.DungeonMissionRewardResult dungeonMissionRewardResult = JsonReader.Deserialize<Entity.DungeonMissionRewardResult>(res.recvString);
                                _clientLogic.UpdateUnifiedChanged(dungeonMissionRewardResult.uc);

                                // If the response has no rewards, the previous reward pattern and
                                // list are kept and reported.
                                if (dungeonMissionRewardResult.dungeonMissionRewards != null)
                                {
                                    _rewardTmSlotPattern = GetRewardTmSlotPattern(dungeonMissionRewardResult.dungeonMissionRewardIdx);
                                    _battleMissionRewardList.Clear();
                                    _battleMissionRewardList.AddRange(dungeonMissionRewardResult.dungeonMissionRewards);
                                }

                                // Set after any reward response, including one that fell back to
                                // the first reward because of insufficient cash.
                                if(!_isRewardAgain)
                                {
                                    _isRewardAgain = true;
                                }
                                

                                ClCvEventMgr.SendResReceiveRewardAgainEvent(new ClCvEventMgr.ResReceiveRewardAgainEventArgs(clientErrorCode, _rewardTmSlotPattern));
                                CommonFunc.SendAdStoreAppTrackingUseEcEvent();
                                // Saving here keeps the new reward pattern, reward list and
                                // _isRewardAgain, so a resumed Reward state shows the same result.
                                SaveBattle();
                            });
    }
}
