/*
 * Runs the client side of a slot-machine mission: entering it fresh or from save data, charging
 * and resolving each spin, the bonus streak called maximum mode, resurrection with energy, and
 * clearing or cancelling through server posts. InitHandler binds each UI request event to a
 * handler here, and each handler answers with a matching response event. The handlers share state
 * held in fields: the mission id, the acquired-item tallies, the maximum-mode flag, combo count
 * and pre-drawn pattern list, and the previous event type. A spin needs the start-spin handler to
 * charge coin first, then the result handler to match the pattern, update maximum mode, reward,
 * save and record the action. ExitMission resets the per-mission managers after a clear or a
 * cancel.
 */
using System;
using System.Collections.Generic;
using static Entity;
using JsonFx.Json;

/// <summary>
/// Holds the per-mission state between request events. Init must run before InitHandler, because
/// InitHandler calls into _slotMachCelingSystem, which Init creates.
/// </summary>
public class MissionScene : Scene
{
    /// <summary>
    /// Owner of the mission level, mission data, drop-level and SM-mode managers, the reward record
    /// and the save call that this scene drives.
    /// </summary>
    public InGameScene _inGameScene;
	public SpinCountMgr _spinCountMgr;
    private CmSlotPatternProbMgr _cmSlotPatternProbMgr;
	MissionEventMgr _missionEventMgr;
    /// <summary>
    /// -1 while no mission is active. SendEnterMissionEvent sets it and ExitMission puts it back to
    /// -1. Handlers look mission data up by it, so it has to be set before any spin is handled.
    /// </summary>
    int _missionId = -1;
    /// <summary>
    /// Running tally of coin and cards won in the current mission. It is reported to the UI,
    /// charged for spins and sent on clear.
    /// </summary>
    public MissionAcquiredItemData _missionAcquiredItemData = new MissionAcquiredItemData();
    /// <summary>
    /// Coin and cards won only while maximum mode is on. StopMaximumMode multiplies them into
    /// _missionAcquiredItemData and then resets them.
    /// </summary>
    public MaximumModeAcquiredItemData _maximumModeAcquiredItemData = new MaximumModeAcquiredItemData();
    /// <summary>
    /// Pattern ids drawn in advance when maximum mode starts, indexed by the combo count. It holds
    /// at most six entries, and an empty list means the draws fall back to the probability manager.
    /// </summary>
    public List<int> _maximumModeSlotPatternIdList = new List<int>();
    int _maxAvailableResurrectionCount;
	/// <summary>
	/// Event type of the last resolved spin. A ReplayEvent here makes the next spin free, and the
	/// value is also reported in the mission data snapshot.
	/// </summary>
	MissionEventType _prevMissionEventType;
    /// <summary>
    /// Ceiling counters per pattern kind. Each resolved spin advances or resets them, and they are
    /// shown on the conquest UI.
    /// </summary>
    public SlotMachCeilingSystem _slotMachCelingSystem { get; private set; }

    /// <summary>
    /// Only CheckMaximumMode and StopMaximumMode turn this on or off during play.
    /// SendEnterMissionEvent clears it or restores it from save data.
    /// </summary>
    public bool _isMaximumMode { get; private set; }
    /// <summary>
    /// Number of consecutive bonus wins since maximum mode started, from 0 up to 6. It also serves
    /// as the index into _maximumModeSlotPatternIdList.
    /// </summary>
    public int _maximumModeComboCount { get; private set; }

    public MissionScene(ClientLogic clientLogic, InGameScene inGameScene)
		: base(clientLogic, SceneId.MissionScene)
    {
        _inGameScene = inGameScene;
        // The mode starts off. It is only entered through a bonus win or restored from save data.
        _isMaximumMode = false;
    }

    public int GetMissionId()
    {
        return _missionId;
    }

    public override void Init()
    {
        // Created before base.Init so that it exists when InitHandler calls its InitHandler.
        _slotMachCelingSystem = new SlotMachCeilingSystem(CelingSystemMachType.CONQUEST_MACH);

        base.Init();
		_spinCountMgr = new SpinCountMgr ();
        _cmSlotPatternProbMgr = new CmSlotPatternProbMgr(_inGameScene);
		_missionEventMgr = new MissionEventMgr (_clientLogic, this);
    }

    /// <summary>
    /// Assigns, rather than adds, each handler to a static event slot. Each slot therefore has this
    /// scene's method as its only handler, and a later assignment elsewhere replaces it.
    /// </summary>
    public override void InitHandler()
    {
        base.InitHandler();

        ClCvEventMgr.HandleReqMissionDataCvEvent = new EventHandlerWithArgs(HandleReqMissionDataCvEvent);
        ClCvEventMgr.HandleReqCmUiActivateDataEvent = new EventHandlerWithArgs(HandleReqCmUiActivateDataEvent);
        ClCvEventMgr.HandleReqCmResultDataCvEvent = new EventHandlerWithArgs(HandleReqCmResultDataCvEvent);
        ClCvEventMgr.HandleReqEnterMissionEvent = new EventHandlerWithArgs(HandleReqEnterMissionEvent);
        ClCvEventMgr.HandleReqProgressNextModeEvent = new EventHandlerWithArgs(HandleReqProgressNextModeEvent);
        ClCvEventMgr.HandleReqCaledMissionAcquiredItemEvent = new EventHandlerWithArgs(HandleReqCaledMissionAcquiredItemEvent);
        ClCvEventMgr.HandleReqExitMissionEvent = new EventHandlerWithArgs(HandleReqExitMissionEvent);
        ClCvEventMgr.HandleReqResurrectFromEnergyEvent = new EventHandlerWithArgs(HandleReqResurrectFromEnergyEvent);
        ClCvEventMgr.HandleReqGetInfoEvent_MissionFailUi = new EventHandlerWithArgs(HandleReqGetInfoEvent_MissionFailUi);
        ClCvEventMgr.HandleReqGetInfoEvent_ConquestMachUi = new EventHandlerWithArgs(HandleReqGetInfoEvent_ConquestMachUi);
        ClCvEventMgr.HandleReqRequestFriendToOtherPlayerEvent = new EventHandlerWithArgs(HandleReqRequestFriendToOtherPlayerEvent);
        ClCvEventMgr.HandleIgnoreOtherPlayerEvent = new EventHandlerWithArgs(HandleIgnoreOtherPlayerEvent);
        ClCvEventMgr.HandleReqCmStartSpinEvent = new EventHandlerWithArgs(HandleReqCmStartSpinEvent);
        ClCvEventMgr.HandleReqActivityMissionNormalItemsEvent = new EventHandlerWithArgs(HandleReqActivityMissionNormalItemsEvent);

        ClEventMgr.HandleApplyBattleRewardDataEvent = new EventHandlerWithArgs(HandleApplyBattleRewardDataEvent);
        ClEventMgr.HandleBattleLoseEvent = new EventHandlerWithArgs(HandleBattleLoseEvent);
        ClEventMgr.HandleCalcMaximumModeAcquiredItemDataEvent = new EventHandlerWithArgs(HandleCalcMaximumModeAcquiredItemDataEvent);

        _slotMachCelingSystem.InitHandler();
    }

    /// <summary>
    /// Prepares the mission and answers the UI. With save data it restores every manager and the
    /// maximum-mode state, then resumes either a battle or the spin screen. Without save data it
    /// sets the start level and starts the managers only when entry succeeded. Failed entries still
    /// initialize the level and mission data so that the response can be sent. Preloads and record
    /// preparation run on both paths.
    /// </summary>
    public void SendEnterMissionEvent(int missionId, EnterMissionResultType enterMissionType, int startMissionLv = -1, InGameSaveData inGameSaveData = null, BattleSaveData battleSaveData = null, int conquestValue = 0)
    {
        _missionId = missionId;

        MissionData missionData = _clientLogic._worldData.GetMissionSvData(_missionId);
        // When world data holds no server record for this mission, a scene event is started for
        // it. Entry continues either way.
        if (missionData == null)
        {
            ClCvCommonInterface._sceneEvtUiCtrl.StartSceneEventActionData(_missionId);
        }

        _isMaximumMode = false;
        _maximumModeComboCount = 0;

        // Read Auto, Manual
        _inGameScene._slotMachControlType = SaveMgr.LoadAutoMode();

		// Active mission items can change the pattern probabilities, so this runs before any
		// pattern is drawn on either path.
		List<int> activityMissionNormalItems = _clientLogic._normalItemMgr.GetActivityMissionNormalItems();
        _cmSlotPatternProbMgr.CheckAndChangeCmSlotPatternProb(activityMissionNormalItems);

        if (inGameSaveData != null)
        {
			// The level must be restored before the mission data and managers that read it.
			_inGameScene._missionLvMgr.Init(inGameSaveData);
			_inGameScene._missionDataCl.Init(inGameSaveData, conquestValue);

            // Acquired item data
            _missionAcquiredItemData.Reset();
            _missionAcquiredItemData.Init(missionId, inGameSaveData);

            _cmSlotPatternProbMgr.Start();
            _inGameScene._missionDropItemLvMgr.Start();
            _inGameScene._smModeMgr.Start();
            _inGameScene._smModeMgr.Init(inGameSaveData);
            _spinCountMgr.Init(inGameSaveData);

            // DnaCode count list
            _clientLogic._dnaCodeMgr.InitFromSaveData(inGameSaveData);

            // maximum mode
            _isMaximumMode = inGameSaveData._isMaximumMode;
            _maximumModeComboCount = inGameSaveData._maximumModeComboCount;
            _maximumModeSlotPatternIdList.Clear();
            if (inGameSaveData._maximumModeSlotPatternIdList != null)
            {
                _maximumModeSlotPatternIdList.AddRange(inGameSaveData._maximumModeSlotPatternIdList);
            }
            if (_maximumModeAcquiredItemData == null)
            {
                _maximumModeAcquiredItemData = new MaximumModeAcquiredItemData();
            }
            _maximumModeAcquiredItemData._coin = inGameSaveData._maximumModeCoin;
            // Card lists are rebuilt from saved database ids. Each id becomes a CardDataCv of the
            // matching card type, in saved order.
            _maximumModeAcquiredItemData._kaizinCardIdList = new List<CardDataCv>();
            foreach (int cardId in inGameSaveData._maximumModeKaizinCardDbIdList)
            {
                _maximumModeAcquiredItemData._kaizinCardIdList.Add(new CardDataCv(CardType.KaizinCard, cardId));
            }
            _maximumModeAcquiredItemData._partsCardIdList = new List<CardDataCv>();
            foreach (int cardId in inGameSaveData._maximumModePartsCardDbIdList)
            {
                _maximumModeAcquiredItemData._partsCardIdList.Add(new CardDataCv(CardType.PartsCard, cardId));
            }
            

            // A save taken during a battle re-enters that battle. When the battle response
            // arrives, the UI moves straight to the battle scene and the mission-entry response is
            // never sent.
            if (inGameSaveData._isAcdBattle)
            {
				// The buff items come from the battle save before the battle is rebuilt.
				_clientLogic._normalItemMgr.UpdateActiveBattleBuffItem(battleSaveData);
				ClCvEventMgr.ReqEnterAcdBattleEventArgs reqEnterAcdBattleParam = new ClCvEventMgr.ReqEnterAcdBattleEventArgs(inGameSaveData._opponentBattleKaizinCardDataList, missionId, inGameSaveData._cmSlotPatternDbId, false, inGameSaveData, battleSaveData);

				ClCvEventMgr.SendReqEnterAcdBattleEvent(reqEnterAcdBattleParam, (eventArgs) => {
					ClCvEventMgr.ResEnterAcdBattleEventArgs resEnterAcdBattleParam = eventArgs as ClCvEventMgr.ResEnterAcdBattleEventArgs;
					CvEventMgr.SendMoveUiEvent(this, new CvEventMgr.MoveUiEventArgs(UiId.BattleSceneUi, resEnterAcdBattleParam._acdBattleUiData));
				});
            }
            else
            {
				// Item id 1 is read here as the current gold count, which the entry response
				// carries.
				InventoryScene inventoryScene = _clientLogic.GetScene(SceneId.InventoryScene) as InventoryScene;
				int curGold = inventoryScene.GetItemCount(1); // gold (1)
				ClCvEventMgr.SendResEnterMissionEvent(new ClCvEventMgr.ResEnterMissionEventArgs(missionId, enterMissionType, curGold, _isMaximumMode, _maximumModeComboCount));
            }
        }
        else
        {
            // A fresh entry always starts with maximum mode off and combo 0, as set above.
            _inGameScene._missionLvMgr.Init(startMissionLv);
		
            // Acquired items and managers are reset and started only for a successful entry. A
            // failed entry leaves them as they were.
            if (enterMissionType == EnterMissionResultType.Done)
            {
                // Acquired item data
                _missionAcquiredItemData.Reset();
                _missionAcquiredItemData.Init(missionId, null);

                _cmSlotPatternProbMgr.Start();
                _inGameScene._missionDropItemLvMgr.Start();
                _inGameScene._smModeMgr.Start();
            }
            // Reads the level set just above, so it has to follow the level manager's Init.
            _inGameScene._missionDataCl.Init(_inGameScene._missionLvMgr.GetMissionLv(), conquestValue);

			
            InventoryScene inventoryScene = _clientLogic.GetScene(SceneId.InventoryScene) as InventoryScene;
            int curGold = inventoryScene.GetItemCount(1); // gold (1)
            // A fresh entry always reports maximum mode as off with a combo of 0.
            ClCvEventMgr.SendResEnterMissionEvent(new ClCvEventMgr.ResEnterMissionEventArgs(missionId, enterMissionType, curGold, false, 0));
        }

        Db.Instance.PreLoadMissionEvent(missionId);
        // Send preLoad event
        Db.Instance.PreLoad(DbId.CmSlotPatternDb);
        Db.Instance.PreLoad(DbId.MissionDropItemLvDb);
        Db.Instance.PreLoad(DbId.CmSlotPatternConditionDb);

        // Record 시작정보 출력하기
        ClientActionRecorder.PrepareRecord();
    }

    /// <summary>
    /// Draws a random number of weighted entries from a mission event and appends them to the
    /// caller's list. Each entry gets the event type of the slot pattern, not of the drawn row.
    /// AcdBattle entries also carry the row's level. Draws are independent, so the same row can
    /// appear more than once.
    /// </summary>
    public void GetMissionEventDataCvList(long missionEventId, int slotPatternId, List<MissionEventCvData> missionEventDataCvList)
    {
        MissionEventData missionEventData = MissionEventDbMgr.Instance.GetMissionEventData(missionEventId);

        List<ProbData> probList = new List<ProbData>();
        missionEventData.GetProbList(probList);

        // Keys the weights by position so that the drawn key indexes straight back into probList.
        // For example, weights 0.7 and 0.3 give keys 0 and 1.
        List<KeyValuePair<int, float>> probList2 = new List<KeyValuePair<int, float>>();
        for (int i = 0; i < probList.Count; i++)
        {
            ProbData probData = probList[i];
            probList2.Add(new KeyValuePair<int, float>(i, probData.prob));
        }

        // MissionEvent Count 계산
        int missionEventCount = 0;
        // With minCount 1 and maxCount 3 the random call gets the bounds 1 and 4. Equal bounds
        // give exactly that count.
        if (missionEventData.minCount < missionEventData.maxCount)
        {
            missionEventCount = ClientCommonFunc.GetRandomInt(missionEventData.minCount, missionEventData.maxCount + 1);
        }
        else if (missionEventData.minCount == missionEventData.maxCount)
        {
            missionEventCount = missionEventData.minCount;
        }
        else
        {
            // NOTE: Error!!
        }

        MissionDbData missionDbData = MissionDbMgr.Instance.GetMissionDbData(_missionId);

        for (int i = 0; i < missionEventCount; i++)
        {
            int index = ClientCommonFunc.GetRandomKeyByProb(probList2, false);

            ProbData probData = probList[index];
            
            // The lookup uses the same arguments on every iteration, so every appended entry
            // shares one event type.
            CmSlotPatternDataDb cmSlotPatternDataDb = CmSlotPatternDbMgr.Instance.GetCmSlotPatternDataDb(missionDbData.cmSlotPatternGrpId, slotPatternId);

            MissionEventCvData missionEventCvData = null;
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
    /// The energy cost comes from the level table, using the mission db id and the player's current
    /// experience.
    /// </summary>
    public int GetReqEnergy(int missionDbId ,int missionLv)
    {
        int requiredEnergy = LevelDbMgr.Instance.GetReqMissionEnegrgy(missionDbId, _clientLogic._player._exp);
        
        return requiredEnergy;
    }

    /// <summary>
    /// Adds each PartsCardReward or KaizinCardReward entry to the mission tally and to the caller's
    /// output list. Entries of any other type are ignored. During maximum mode each new card also
    /// goes into the streak list, where StopMaximumMode later multiplies it.
    /// </summary>
    void ApplyRewardData(List<MissionEventCvData> missionEventDataCvList, List<CardDataCv> cardDataCvList)
    {
        foreach (MissionEventCvData missionEventDataCv in missionEventDataCvList)
        {
            if (missionEventDataCv._type == MissionEventType.PartsCardReward)
            {
                _missionAcquiredItemData.AddPartsCard(missionEventDataCv._id);
                cardDataCvList.Add(new CardDataCv(CardType.PartsCard, missionEventDataCv._id));

                if (_isMaximumMode)
                {
                    // Appends only the card just added, so each reward event lands in the
                    // maximum-mode list once.
                    _maximumModeAcquiredItemData._partsCardIdList.Add(cardDataCvList[cardDataCvList.Count - 1]);
                }
            }
            else if (missionEventDataCv._type == MissionEventType.KaizinCardReward)
            {
                _missionAcquiredItemData.AddKaizinCard(missionEventDataCv._id);
                cardDataCvList.Add(new CardDataCv(CardType.KaizinCard, missionEventDataCv._id));

                if (_isMaximumMode)
                {
                    _maximumModeAcquiredItemData._kaizinCardIdList.Add(cardDataCvList[cardDataCvList.Count - 1]);
                }
            }
        }
    }

    /// <summary>
    /// Builds the opponents for a battle spin from the enemy event chosen by the current level and
    /// the pattern. It is reached from the AcdBattle case of the result handler. There the drawn
    /// entries are built as AcdBattleEventCvData, so the cast gives each enemy its union id and
    /// level.
    /// </summary>
    public void GetEnemyList(int missionId, int slotPatternId, List<KaizinCardData> enemyKaizinCardList)
    {
        MissionDbData missionDbData = MissionDbMgr.Instance.GetMissionDbData(missionId);
        int missionLv = _inGameScene._missionLvMgr.GetMissionLv();
        long missionEventId = missionDbData.GetEnemyEventId(missionLv, slotPatternId);

        List<MissionEventCvData> tempEnemyList = new List<MissionEventCvData>();
        GetMissionEventDataCvList(missionEventId, slotPatternId, tempEnemyList);

        for (int i = 0; i < tempEnemyList.Count; i++)
        {
            AcdBattleEventCvData tempEnemyCardCvData = tempEnemyList[i] as AcdBattleEventCvData;
            long playerId = ClientCommonFunc.GetUniqueEnemyNo();
            float lv = tempEnemyCardCvData._lv;
            long unionId = tempEnemyCardCvData._id;
            // The loop index i becomes the enemy's position, and each enemy gets a fresh unique
            // player number.
            KaizinCardData enemyKaizinCardData = new KaizinCardData(ActorType.Opponent, OpponentType.Enemy, playerId, (int)unionId, i, lv);
            enemyKaizinCardList.Add(enemyKaizinCardData);
        }
        if (RbDebug._setting._isDebug)
        {
            string str = string.Empty;
            foreach (KaizinCardData enemyKaizinCardData in enemyKaizinCardList)
            {
                str += enemyKaizinCardData._id.ToString();
                str += ", ";
            }
        }
    }

    /// <summary>
    /// Conquest results depend on data that MissionEventMgr delivers through a callback. The reply
    /// is therefore built inside that callback, reading _missionRewardData at that moment, and
    /// handed to cb.
    /// </summary>
    void HandleConquestEvent(CmSlotPatternDataDb cmSlotPatternDb, List<SlotIdData> slotIdDataList, int slotPatternId, int curEnergy, 
        long coinAfterSpin, int missionId, SlotMatchLineType slotMatchLine, Dictionary<SlotMatchLineType, List<SlotIdData>> slotIdDataListDict,
        int slotPatternIdPredicted, HandleMissionEventCb cb)
    {
        CheckAndGetConquestEventCvDataCb checkAndGetConquestEventCvDataCb = (cvData) =>
        {
            CmResultDataCv cmResultDataCv = new CmResultDataCv(cmSlotPatternDb.eventType, slotPatternId, slotIdDataList, slotMatchLine, _inGameScene._missionRewardData._money, _inGameScene._missionRewardData._exp, _inGameScene._missionRewardData._conquestValue, curEnergy, cvData);
            cmResultDataCv._slotDataListDict = slotIdDataListDict;
            cmResultDataCv._nextSlotPatternIdPredicted = slotPatternIdPredicted;

            cb(cmResultDataCv);
        };

        _missionEventMgr.CheckAndGetConquestEventCvData(slotPatternId, missionId, checkAndGetConquestEventCvDataCb);
    }

    /// <summary>
    /// Resets the managers that carry per-mission progress. Maximum mode and the acquired items are
    /// not touched here; SendEnterMissionEvent resets them on the next entry.
    /// </summary>
    protected void ExitMission()
    {
        // Init SpinCountMgr
        _spinCountMgr.Reset();

        // Init MissionLvMgr
        _inGameScene._missionLvMgr.Reset();

        // Init CmSlotPatternProbMgr
        _cmSlotPatternProbMgr.End();

        // Init MissionDropItemLvMgr
        _inGameScene._missionDropItemLvMgr.End();

        // Init ConquestValue
        _inGameScene._missionDataCl.ResetConquestValue();

        // Init DnaCodeCountList
        _clientLogic._dnaCodeMgr.ResetDnaCodeCountList();

        // Init mission id
        _missionId = -1;
    }

    /// <summary>
    /// Answers with a snapshot of the current mission for the UI. It combines the level, conquest
    /// value, coin before and after the last charge, card ids, spin count, probability and
    /// drop-level ids, SM mode, DNA counts, server repeat count and the last event type.
    /// </summary>
    void HandleReqMissionDataCvEvent(System.EventArgs eventArgs)
    {
        ClCvEventMgr.ReqMissionDataCvEventArgs reqMissionDataCvEventArgs = eventArgs as ClCvEventMgr.ReqMissionDataCvEventArgs;

        int missionId = reqMissionDataCvEventArgs._missionId;
        MissionDataCl missionDataCl = _inGameScene._missionDataCl;
        int missionLv = _inGameScene._missionLvMgr.GetMissionLv();
        int conquestValue = missionDataCl.GetCurConquestValue(missionLv);
        long coin = _missionAcquiredItemData.GetCoin();
        long prevCoin = _missionAcquiredItemData._prevCoin;
        int accSpinCount = _spinCountMgr.GetAccSpinCount();
        long cmSlotPatternProbId = _cmSlotPatternProbMgr.GetCmSlotPatternProbId();
        int missionDropItemLvId = _inGameScene._missionDropItemLvMgr.GetMissionDropItemLvId();

        List<int> kaizinCardIdList = new List<int>();
        _missionAcquiredItemData.GetKaizinCardIdList(kaizinCardIdList);

        List<int> partsCardIdList = new List<int>();
        _missionAcquiredItemData.GetPartsCardIdList(partsCardIdList);

        SmModeType smModeType = _inGameScene._smModeMgr.GetSmModeType();
        int maximumModeLv = _inGameScene._smModeMgr.GetmaximumModeLv();

        int leaderId = _clientLogic._player._leaderId;
        List<int> totalDnaCodeCountList = new List<int>();
        totalDnaCodeCountList.AddRange(_clientLogic._dnaCodeMgr.GetAquiredDnaCountListInCurMission());

        int areaDbId = MissionDbMgr.GetAreaDbId(missionId);
        int stageDbId = MissionDbMgr.GetStageDbId(missionId);
        MissionData confirmMissionData = _clientLogic._worldData.GetMissionSvData(areaDbId, stageDbId, missionId);

		// Stays 0 when the server holds no record of this mission yet.
		int repeatCount = 0;
		if (confirmMissionData != null) {
			repeatCount = confirmMissionData._svData.repeat;
		}

        MissionDataCv missionDataCv = new MissionDataCv(missionId, conquestValue, coin, prevCoin,
            kaizinCardIdList, partsCardIdList, missionLv, accSpinCount,
            cmSlotPatternProbId, missionDropItemLvId, smModeType, maximumModeLv, leaderId, totalDnaCodeCountList, repeatCount, _prevMissionEventType);

        ClCvEventMgr.SendResMissionDataCvEvent(new ClCvEventMgr.ResMissionDataCvEventArgs(missionDataCv));
    }

    void HandleReqCmUiActivateDataEvent(System.EventArgs eventArgs)
    {
        int missionLv = _inGameScene._missionLvMgr.GetMissionLv();
        SmModeType smModeType = _inGameScene._smModeMgr.GetSmModeType();
        ClCvEventMgr.SendResCmUiActivateDataEvent(new ClCvEventMgr.ResCmUiActivateDataEventArgs(missionLv, smModeType));
    }

    /// <summary>
    /// Resolves one spin. Steps: match the reels to a pattern, update maximum mode, choose the next
    /// pattern, set base rewards, compute coin by pattern and mode, build and send the
    /// event-specific result, credit the coin, save, update the ceiling counters and record the
    /// action. The order matters because maximum-mode changes made early alter the rewards, and the
    /// coin is credited only after the reply.
    /// </summary>
    void HandleReqCmResultDataCvEvent(System.EventArgs eventArgs)
    {
        ClCvEventMgr.ReqCmResultDataCvEventArgs reqCmResultDataCvEventParam = eventArgs as ClCvEventMgr.ReqCmResultDataCvEventArgs;

        int missionId = reqCmResultDataCvEventParam._missionId;
        MissionDbData missionDbData = MissionDbMgr.Instance.GetMissionDbData(missionId);

        long coinAfterSpin = 0;
        // Coin before this spin's reward. It is sent back as _coinAfterSpin and is the base for
        // the battle penalty.
        coinAfterSpin = _missionAcquiredItemData.GetCoin();

        // Get slot pattern id
        int slotPatternId = -1;

        int nextSlotPatternId = -1;
        List<SlotIdData> slotIdDataList = new List<SlotIdData>();
        Dictionary<SlotMatchLineType, List<SlotIdData>> slotIdDataListDict = null;
        SlotMatchLineType slotMatchLineType = SlotMatchLineType.Invalid;

        // 매치 타입 계산
        slotPatternId = CmSlotPatternDbMgr.Instance.GetMatchedSlotPatternId(missionDbData.cmSlotPatternGrpId,
            reqCmResultDataCvEventParam._slotIdListDict, out slotMatchLineType, 3);

        // 최대치 모드 진입 확인
        List<CardDataCv> maximuModeRewardCardList = null;
        // Must run before the next pattern and the rewards are chosen. It can start or end maximum
        // mode here, and everything below reads _isMaximumMode and the combo count. A spin that
        // ends the mode clears the pre-drawn list, so the next pattern falls back to the
        // probability manager.
        CheckMaximumMode(missionDbData.cmSlotPatternGrpId, slotPatternId, out maximuModeRewardCardList);

        // 다음 결과 정보 계산
        if (_isMaximumMode && _maximumModeComboCount >= 0 && _maximumModeComboCount < _maximumModeSlotPatternIdList.Count)
        {
            // The combo count indexes the pre-drawn list. With three entries, combos 0–2 use the
            // list and combo 3 falls back to the probability draw.
            nextSlotPatternId = _maximumModeSlotPatternIdList[_maximumModeComboCount];
        }
        else
        {
            bool isBeginner = _clientLogic._player.IsBeginner();
            bool isAutoMode = _inGameScene._slotMachControlType == SlotMachControlType.Auto;
            nextSlotPatternId = _cmSlotPatternProbMgr.GetCmSlotPatternId(_isMaximumMode, _maximumModeComboCount, isBeginner, isAutoMode);
        }

        // slotIdDataListDict으로 다시 만들기
        slotIdDataListDict = new Dictionary<SlotMatchLineType, List<SlotIdData>>();
        // Rebuilds the per-line slot data from the request ids. The result and the action record
        // both carry it.
        CmSlotPatternDbMgr.Instance.GetSlotIdDataListDict(reqCmResultDataCvEventParam._slotIdListDict, slotIdDataListDict);

        CmSlotPatternDataDb cmSlotPatternDb =
            CmSlotPatternDbMgr.Instance.GetCmSlotPatternDataDb(missionDbData.cmSlotPatternGrpId, slotPatternId);

        // Energy is read once here, and every result built below reports this value.
        int curEnergy = _clientLogic._player._curEnergy;

        // EventType.Normal 일 때, 보상 계산
        _inGameScene._missionRewardData = new MissionRewardData();

		_inGameScene._missionRewardData._missionId = missionId;
        _inGameScene._missionRewardData._money = missionDbData.rewardMoney;
        _inGameScene._missionRewardData._exp = missionDbData.rewardExp;

        // 최대치 모드일 때
        if (_isMaximumMode)
        {
            // Spins made during maximum mode, including the one that starts it, earn no conquest
            // points.
            _inGameScene._missionRewardData._conquestValue = 0;
        }
        else
        {
            _inGameScene._missionRewardData._conquestValue = cmSlotPatternDb.rewardConquestPoint;
        }

        // Battle spins keep the reward record pending for the battle. Every other event type
        // applies money, exp and conquest now.
        if (cmSlotPatternDb.eventType != MissionEventType.AcdBattle)
        {
            _inGameScene.ApplyMissionRewardData(_inGameScene._missionRewardData);

            _inGameScene._missionRewardData.Reset();
        }

        long rewardCoin = 0;
        int missionLv = _inGameScene._missionLvMgr.GetMissionLv();

        // event type에 따른 보상 계산
        MissionEventType missionEventType = cmSlotPatternDb.eventType;
		// Read by the next start-spin request to decide whether that spin is charged.
		_prevMissionEventType = cmSlotPatternDb.eventType;

        CmSlotPattern cmSlotPattern = CmSlotPatternDbMgr.GetCmSlotPattern(slotPatternId);
        // A three-replay pattern earns no coin in any mode.
        if (cmSlotPattern == CmSlotPattern.ThreeReplay)
        {
            // No reward & MissionEventType.ReplayEvent
        }
        else if (_isMaximumMode)
        {
            int rewardCoin2 = cmSlotPatternDb.GetRewardCoin(missionLv);
            rewardCoin += rewardCoin2;
        }
        else
        {
            SmModeType smModeType = _inGameScene._smModeMgr.GetSmModeType();
            // Outside maximum mode, coin is paid only in the Normal and NewNormal SM modes.
            if (smModeType == SmModeType.Normal || smModeType == SmModeType.NewNormal)
            {
                int rewardCoin2 = cmSlotPatternDb.GetRewardCoin(missionLv);

                if (cmSlotPatternDb.eventType == MissionEventType.AcdBattle)
                {
                    // For a battle, the pattern coin is not added to rewardCoin here but stored as
                    // the result coin on the pending reward record.
                    _inGameScene._missionRewardData._cmResultCoin = rewardCoin2;

                    int paneltyCoin = 0;
                    float paneltyCoinRatio = cmSlotPatternDb.GetPaneltyCoinRatio(missionLv);
                    float paneltyCoin2 = 0;
                    // Example: a ratio of 0.15 with 250 coin gives 37.5, rounded up to a penalty
                    // of 38. A negative ratio stores -1, and a zero ratio stores 0.
                    if (paneltyCoinRatio > 0)
                    {
                        paneltyCoin2 = coinAfterSpin * paneltyCoinRatio;
                        paneltyCoin = (int)UnityEngine.Mathf.CeilToInt(paneltyCoin2);
                    }
                    else if (paneltyCoinRatio < 0)
                    {
                        paneltyCoin = -1;
                    }
                    _inGameScene._missionRewardData._cmPaneltyCoin = paneltyCoin;
                }
                else
                {
                    rewardCoin += rewardCoin2;
                    _inGameScene._missionRewardData._cmPaneltyCoin = 0;
                }
            }
        }

        // 누적 돌림 횟수 증가
        _spinCountMgr.IncreaseAccSpinCount();

        // Lv 클리어.
        bool isLvCleared = _inGameScene._missionDataCl.IsCleared(missionLv);

        // 이벤트 데이터 계산
        SmResultDataCv smResultDataCv = null;
        switch (cmSlotPatternDb.eventType)
        {
            case MissionEventType.RecoveryCoin:
                // 코인 회복 1이벤트: 3개 리엘 => 돌림판 요금의 2배, 2개 리엘 
                int paybackCoin = missionDbData.GetCoinPerSpin(_inGameScene._missionLvMgr.GetMissionLv());
                int extraRewardCoin = 0;

                CmSlotPattern cmSlotPattern2 = CmSlotPatternDbMgr.GetCmSlotPattern(slotPatternId);
                // Example: with 50 coin per spin, three sleeps add 100 and two sleeps add 50. Any
                // other pattern adds nothing.
                if (cmSlotPattern2 == CmSlotPattern.ThreeSleep) // "3ThreeSleep":
                {
                    extraRewardCoin = 2 * paybackCoin;
                }
                else if (cmSlotPattern2 == CmSlotPattern.TwoSleep) // "2TwoSleep":
                {
                    extraRewardCoin = paybackCoin;
                }

                // 보상 코인 합산
                rewardCoin += extraRewardCoin;

                smResultDataCv = new CmResultDataCv(cmSlotPatternDb.eventType, slotPatternId, slotIdDataList, slotMatchLineType,
                    _inGameScene._missionRewardData._money,
                    _inGameScene._missionRewardData._exp,
                    _inGameScene._missionRewardData._conquestValue, curEnergy, null);

                break;
            case MissionEventType.ConquestEvent:
                // The conquest reply is sent later from the callback, so smResultDataCv stays null
                // on this path.
                HandleConquestEvent(cmSlotPatternDb, slotIdDataList, slotPatternId, curEnergy, coinAfterSpin,
                    missionId, slotMatchLineType, slotIdDataListDict, nextSlotPatternId, (smResultDataCvByConquestEvent) => {
                        smResultDataCvByConquestEvent._coinAfterSpin = coinAfterSpin;

                        ClCvEventMgr.SendResCmResultDataCvEvent(this, new ClCvEventMgr.ResCmResultDataCvEventArgs(smResultDataCvByConquestEvent, isLvCleared, _isMaximumMode, _maximumModeComboCount));
                    });
                break;
            case MissionEventType.PartsCardReward:
            case MissionEventType.KaizinCardReward:
                // 부품/개신 카드 보상 2가지 이벤트
                long missionEventId = missionDbData.GetCardEventId(missionLv, slotPatternId);

                List<MissionEventCvData> missionEventDataCvList = new List<MissionEventCvData>();
                // Draws the card rewards for this level and pattern. ApplyRewardData then credits
                // them and collects them for the reply.
                GetMissionEventDataCvList(missionEventId, slotPatternId, missionEventDataCvList);
                List<CardDataCv> cardDataCvList = new List<CardDataCv>();
                ApplyRewardData(missionEventDataCvList, cardDataCvList);

                smResultDataCv = new MissionEventSvResultDataCv(cmSlotPatternDb.eventType, slotPatternId, slotIdDataList, slotMatchLineType,
                    _inGameScene._missionRewardData._money,
                    _inGameScene._missionRewardData._exp,
                    _inGameScene._missionRewardData._conquestValue, curEnergy, null);

                if (cardDataCvList != null)
                {
                    smResultDataCv._cardDataCvList.AddRange(cardDataCvList);
                }

                break;
            case MissionEventType.AcdBattle:
                List<KaizinCardData> enemyKaizinCardList = new List<KaizinCardData>();
                // The drawn enemies go into the result so the UI can start the battle.
                GetEnemyList(missionId, slotPatternId, enemyKaizinCardList);
                smResultDataCv = new AcdBattleSmResultDataCv(cmSlotPatternDb.eventType, slotPatternId, slotIdDataList, slotMatchLineType,
                    _inGameScene._missionRewardData._money,
                    _inGameScene._missionRewardData._exp,
                    _inGameScene._missionRewardData._conquestValue, curEnergy, null, enemyKaizinCardList);
                break;
            case MissionEventType.ReplayEvent:
                smResultDataCv = new CmResultDataCv(cmSlotPatternDb.eventType, slotPatternId, slotIdDataList, slotMatchLineType,
                    _inGameScene._missionRewardData._money,
                    _inGameScene._missionRewardData._exp,
                    _inGameScene._missionRewardData._conquestValue, curEnergy, null);
                break;
            default:
                smResultDataCv = new CmResultDataCv(cmSlotPatternDb.eventType, slotPatternId, slotIdDataList, slotMatchLineType,
                    _inGameScene._missionRewardData._money,
                    _inGameScene._missionRewardData._exp,
                    _inGameScene._missionRewardData._conquestValue, curEnergy, null);
                break;
        }

        // For any event type not handled by the switch, a plain result is built above.
        if (cmSlotPatternDb.eventType != MissionEventType.ConquestEvent)
        {
            smResultDataCv._slotDataListDict = slotIdDataListDict;
            smResultDataCv._nextSlotPatternIdPredicted = nextSlotPatternId;
            smResultDataCv._coinAfterSpin = coinAfterSpin;

            ClCvEventMgr.SendResCmResultDataCvEvent(this, new ClCvEventMgr.ResCmResultDataCvEventArgs(smResultDataCv, isLvCleared, _isMaximumMode, _maximumModeComboCount));
        }

        // Credited after the reply, so the reply's coin value excludes this spin's reward. During
        // maximum mode the same amount also builds the streak total that StopMaximumMode
        // multiplies.
        _missionAcquiredItemData.AddCoin(rewardCoin);
        if (_isMaximumMode)
        {
            _maximumModeAcquiredItemData._coin += rewardCoin;
        }

        // Saves after all state for this spin is updated, so a resumed mission continues from
        // here.
        _inGameScene.SaveMission();

        // For each of the four pattern kinds, the counter grows on every spin that is not that
        // pattern and goes back to zero when it is.
        if (cmSlotPattern != CmSlotPattern.ThreeSearch)
        {
            _slotMachCelingSystem.AccumulateCelingCount(CmCeilingType.THREE_SEARCH);
        }
        if (cmSlotPattern == CmSlotPattern.ThreeSearch)
        {
            _slotMachCelingSystem.ResetCeilingCount(CmCeilingType.THREE_SEARCH);
        }
        if (cmSlotPattern != CmSlotPattern.ThreeSteal)
        {
            _slotMachCelingSystem.AccumulateCelingCount(CmCeilingType.THREE_STEAL);
        }
        if (cmSlotPattern == CmSlotPattern.ThreeSteal)
        {
            _slotMachCelingSystem.ResetCeilingCount(CmCeilingType.THREE_STEAL);
        }
        if (cmSlotPattern != CmSlotPattern.ThreeDanger)
        {
            _slotMachCelingSystem.AccumulateCelingCount(CmCeilingType.THREE_DANGER);
        }
        if (cmSlotPattern == CmSlotPattern.ThreeDanger)
        {
            _slotMachCelingSystem.ResetCeilingCount(CmCeilingType.THREE_DANGER);
        }
        if (cmSlotPattern != CmSlotPattern.TwoDanger)
        {
            _slotMachCelingSystem.AccumulateCelingCount(CmCeilingType.TWO_DANGER);
        }
        if (cmSlotPattern == CmSlotPattern.TwoDanger)
        {
            _slotMachCelingSystem.ResetCeilingCount(CmCeilingType.TWO_DANGER);
        }

        // Appends this spin to the action record that is sent on a clear. For a conquest spin the
        // stored result is null.
        ClientActionData clientActionData = new CmActionData(missionDbData.cmSlotPatternGrpId,
            slotIdDataListDict,
            slotMatchLineType,
            slotPatternId,
            cmSlotPatternDb.eventType,
            smResultDataCv);
        ClientActionRecorder.RecordClientAction(clientActionData);
    }

    /// <summary>
    /// Updates maximum mode from a spin's win type. Nothing changes during a tutorial. A bonus win
    /// either raises the combo, ends the mode once the combo has reached 6, or, outside the mode,
    /// enters it with the configured probability. A non-bonus win during the mode ends it. Rewards
    /// released by ending the mode go to the out list, which is null when the mode does not end.
    /// </summary>
    private void CheckMaximumMode(int slotPatternGroupId, int slotPatternId, out List<CardDataCv> maximuModeRewardCardList)
    {
        maximuModeRewardCardList = null;

        bool isDoingTutorial = ClCvCommonInterface._sceneEvtUiCtrl.IsDoingTutorial();
        if (isDoingTutorial == false)
        {
            CmSlotPatternWinType cmSlotPatternWinType = CmSlotPatternDbMgr.Instance.GetWinType(slotPatternGroupId, slotPatternId);

            if (cmSlotPatternWinType == CmSlotPatternWinType.BonusWin)
            {
                if (_isMaximumMode)
                {
                    if (_maximumModeComboCount < 6)
                    {
                        _maximumModeComboCount++;
                    }
                    else
                    {
                        StopMaximumMode(out maximuModeRewardCardList);
                    }
                }
                else
                {
                    float random = ClientCommonFunc.GetRandomFloat();
                    // Entry needs the random value to be at or below the configured probability.
                    if (random <= ClientLogicConst._data.MaximumModeProbability)
                    {
                        // Enter maximum mode
                        _isMaximumMode = true;
                        _maximumModeComboCount = 0;
                        _maximumModeAcquiredItemData.Reset();

                        bool isBeginner = _clientLogic._player.IsBeginner();
                        bool isAutoMode = _inGameScene._slotMachControlType == SlotMachControlType.Auto;
                        // Initial slot pattern id list
                        _maximumModeSlotPatternIdList.Clear();
                        int comboCount = 0;
                        for (int i = 0; i < 6; i++)
                        {
                            // Draws up to six future patterns, passing the growing combo count. It
                            // stops after the first draw that is not a bonus win, so that draw is
                            // kept as the last entry. For example, if the third draw is not a
                            // bonus win, the list has three ids.
                            int slotPatternId2 = _cmSlotPatternProbMgr.GetCmSlotPatternId(_isMaximumMode, comboCount, isBeginner, isAutoMode);
							_maximumModeSlotPatternIdList.Add (slotPatternId2);
                            comboCount++;

                            CmSlotPatternWinType winType = CmSlotPatternDbMgr.Instance.GetWinType(slotPatternGroupId, slotPatternId2);
                            if (winType != CmSlotPatternWinType.BonusWin)
                            {
                                break;
                            }
                        }
                    }
                }
            }
            else if (_isMaximumMode)
            {
                StopMaximumMode(out maximuModeRewardCardList);
            }
        }
    }

    /// <summary>
    /// Pays out the streak when it reached at least two bonus wins, then always clears all
    /// maximum-mode state. The coin and cards won during the mode were already credited once, and
    /// here they are added combo − 1 more times. Example: with combo 4 and 100 streak coin, 300
    /// more coin is added, for 400 in total. Each streak card is added three more times and appears
    /// three times in the out list.
    /// </summary>
    private void StopMaximumMode(out List<CardDataCv> maximuModeRewardCardList)
    {
        maximuModeRewardCardList = new List<CardDataCv>();
        if (_isMaximumMode && _maximumModeComboCount >= 2)
        {
            // -1 for display(maximum mode combo count: 5 => display: 4)
            int comboCountToDisplay = _maximumModeComboCount - 1;

            _missionAcquiredItemData.AddCoin(_maximumModeAcquiredItemData._coin * comboCountToDisplay);
            foreach (CardDataCv kaizinCardData in _maximumModeAcquiredItemData._kaizinCardIdList)
            {
                for (int i = 0; i < comboCountToDisplay; i++)
                {
                    _missionAcquiredItemData.AddKaizinCard(kaizinCardData._id);
                    maximuModeRewardCardList.Add(kaizinCardData);
                }
            }
            foreach (CardDataCv partsCardData in _maximumModeAcquiredItemData._partsCardIdList)
            {
                for (int i = 0; i < comboCountToDisplay; i++)
                {
                    _missionAcquiredItemData.AddPartsCard(partsCardData._id);
                    maximuModeRewardCardList.Add(partsCardData);
                }
            }
        }

        _maximumModeAcquiredItemData.Reset();

        _isMaximumMode = false;
        _maximumModeComboCount = 0;
        _maximumModeSlotPatternIdList.Clear();
    }

    /// <summary>
    /// Checks the energy cost against the player's maximum and current energy and equips the active
    /// deck. A successful check posts the begin request and enters the mission once the server
    /// answers. A failed check enters straight away with the failure type, which skips starting the
    /// managers. No energy is deducted here.
    /// </summary>
    protected virtual void HandleReqEnterMissionEvent(System.EventArgs eventArgs)
    {
        ClCvEventMgr.ReqEnterMissionEventArgs args = eventArgs as ClCvEventMgr.ReqEnterMissionEventArgs;

        int requiredEnergy = GetReqEnergy(args._missionId, args._missionLv);

        EnterMissionResultType enterMissionResultType = EnterMissionResultType.Done;

        // CHECK: Enough energy
        if (_clientLogic._player._maxEnergy < requiredEnergy)
        {
            enterMissionResultType = EnterMissionResultType.ExceedMaxEnergy;
        }
        else if (_clientLogic._player._curEnergy < requiredEnergy)
        {
            enterMissionResultType = EnterMissionResultType.NotEnoughEnergy;
        }

        // Cl card deck pool
        CardDeckPool cardDeckPool = ClientCommonFunc.GetCurrentDeckPool();
        ClCvCommonInterface.Instance._clCtrl._clientLogic._kaizinCardMgr.SetNewCardDeckPool(cardDeckPool);
        ClCvCommonInterface.Instance._clCtrl._clientLogic._kaizinCardMgr.EquipKaizinCardList(cardDeckPool.decks[cardDeckPool.activeDeck].cards);

        // item nos
        long[] itemNos = ClientCommonFunc.GetEquipCardNoList(cardDeckPool.decks[cardDeckPool.activeDeck]);

        if (enterMissionResultType == EnterMissionResultType.Done)
        {
            CreateMissionParam createMissionParam = new CreateMissionParam();
            createMissionParam.txNo = _clientLogic._txNo;
            createMissionParam.missionId = args._missionId;
			createMissionParam.lv = args._missionLv;
			// Requests one stranger. The first one returned becomes the friend info, or null when
			// none come back.
			createMissionParam.reqStrangers = 1;
            createMissionParam.cardDeckPool = cardDeckPool;
            createMissionParam.itemNos = itemNos;
            ClientResource.Post(ClientResource.GetUri("/players/{0}/missionRoom/begin", _clientLogic._accountClData._playerId), createMissionParam, delegate(Response res) {
                BeginMissionResult missionResult = JsonReader.Deserialize<BeginMissionResult>(res.recvString);

                _clientLogic.UpdateUnifiedChanged(missionResult.uc);
                _clientLogic._raidCount = missionResult.room.raidCnt;

                FriendInfo friendInfo = null;
                if (missionResult.room.strangers != null && missionResult.room.strangers.Count > 0) {
                    friendInfo = missionResult.room.strangers[0];
                }
                _inGameScene.UpdateFriendInfo(friendInfo);

                _inGameScene._missionDataCl._id = args._missionId;

                // Entry runs only after the server reply has updated the unified state, raid count
                // and friend info.
                SendEnterMissionEvent(args._missionId, enterMissionResultType, args._missionLv);
            });
        }
        else
        {
            SendEnterMissionEvent(args._missionId, enterMissionResultType, args._missionLv);
        }
    }

    /// <summary>
    /// Advances the mission level and reports the new one.
    /// </summary>
    void HandleReqProgressNextModeEvent(System.EventArgs eventArgs)
    {
        _inGameScene._missionLvMgr.ProgressNextMode();

        int missionLv = _inGameScene._missionLvMgr.GetMissionLv();
        ClCvEventMgr.SendResProgressNextModeEvent(new ClCvEventMgr.ResProgressNextModeEventArgs(missionLv));
    }

    /// <summary>
    /// Works out the final rewards for a cleared mission and sends them to the UI. The tally is
    /// applied to the scene first. Gold, bonus and exp come from the tally at the current level.
    /// Level clear money is read from the list by level. Clear items are included only on the
    /// mission's last repeat.
    /// </summary>
    void HandleReqCaledMissionAcquiredItemEvent(System.EventArgs eventArgs)
    {
        // Apply ClientMissionAcquiredItemData
        _inGameScene.ApplyMissionRewardDataNew(_missionAcquiredItemData);

        // Create server mission acquired item data
        int missionLv = _inGameScene._missionLvMgr.GetMissionLv();

        long gold = _missionAcquiredItemData.GetCoin();
        long bonus = _missionAcquiredItemData.GetCalcedMoneyFromCoin(missionLv);
        int exp = _missionAcquiredItemData.GetRewardExp();

        MissionDbData missionDbData = MissionDbMgr.Instance.GetMissionDbData(_missionId);
        int lvClearMoney = missionDbData.clearMoneyList[missionLv];

        // The clear counts as first unless this mission appears in the area's server stage list.
        bool isFirstClear = true;
        bool isLastRepeat = false;
        int areaDbId = MissionDbMgr.GetAreaDbId(_inGameScene._missionDataCl._id);
        AreaData areaData = _clientLogic._worldData.GetAreaData(areaDbId);
        if (areaData != null) {
            foreach (MissionStage stageData in areaData._svData.stages) {
                foreach (Mission missionData in stageData.missions) {
                    if (missionData.id == _missionId) {
                        isFirstClear = false;
                        // The last repeat is reached when the recorded repeat equals repeatCount −
                        // 1. For example, with repeatCount 3 a recorded repeat of 2 is the last
                        // one.
                        if (missionData.repeat == missionDbData.repeatCount - 1) {
                            isLastRepeat = true;
                        }
                    }
                }
            }
        }
        // A mission that is cleared for the first time and allows only one repeat is also on its
        // last repeat.
        if (isFirstClear && missionDbData.repeatCount == 1) {
            isLastRepeat = true;
        }

        List<int> clearItems = new List<int>();
        if (isLastRepeat) {
            clearItems.AddRange(missionDbData.clearItem);
        }

        List<CardDataCv> kaizinCardDataCvList = new List<CardDataCv>();
        foreach (int kaizinCardSvInfoId in _missionAcquiredItemData._kaizinCardIdList)
        {
            // A card is marked first-create the first time its id is seen, and the id is then
            // added to the set. For a list [7, 7] where 7 is unseen, the first card is marked and
            // the second is not.
            bool isFirstCreate = _clientLogic._cardDefIdHashSet.Contains(kaizinCardSvInfoId);
            if (isFirstCreate)
            {
                isFirstCreate = false;
            }
            else
            {
                _clientLogic._cardDefIdHashSet.Add(kaizinCardSvInfoId);
                isFirstCreate = true;
            }

            kaizinCardDataCvList.Add(new CardDataCv(CardType.KaizinCard, kaizinCardSvInfoId, isFirstCreate));
        }

        List<int> partsCardIdList = new List<int>();
        partsCardIdList.AddRange(_missionAcquiredItemData._partsCardIdList);

        // The copy keeps the UI data unaffected by later changes to the tally.
        Dictionary<int, int> dnaCodeCountListDic = new Dictionary<int, int>(_missionAcquiredItemData._dnaCodeCountDic);

        MissionAcquiredItemCvData missionAcquiredItemCvData = new MissionAcquiredItemCvData(gold, bonus, exp,
            kaizinCardDataCvList,
            partsCardIdList,
            dnaCodeCountListDic,
            lvClearMoney,
            clearItems);

        ClCvEventMgr.SendResCaledMissionAcquiredItemEvent(new ClCvEventMgr.ResCaledMissionAcquiredItemEventArgs(missionAcquiredItemCvData));
    }

    /// <summary>
    /// On a clear, takes and clears the action record, builds the completion data, notes the first
    /// DNA piece and posts the end request. The UI reply follows when the server answers. Otherwise
    /// it clears the record and posts a cancel, whose reply carries null. In both cases ExitMission
    /// runs right after the post, without waiting for the server, and the mission save is deleted.
    /// </summary>
    void HandleReqExitMissionEvent(System.EventArgs eventArgs)
    {
        ClCvEventMgr.ReqExitMissionEventArgs args = eventArgs as ClCvEventMgr.ReqExitMissionEventArgs;

        if (args._isCleared)
        {
			int missionLv = _inGameScene._missionLvMgr.GetMissionLv();
			string clientActionDataString = ClientActionRecorder.GetClientActionData();
            ClientActionRecorder.Clear();
			MissionCompleteSvData missionCompleteSvData = new MissionCompleteSvData(_clientLogic._txNo, args._missionAcquiredItemCvData, missionLv, null, false, clientActionDataString);

            // The loop breaks after one piece, so only the first DNA piece sets the recent DNA
            // set.
            foreach (DnaPieceQuantity compItem in missionCompleteSvData._entity.dnaPieces)
            {
                _clientLogic._dnaCodeMgr.CalcRecentDnaSetDbId(compItem.compItemId);

                break;
            }

			string url = "/players/{0}/missionRoom/end";
			// Dev mode posts to the dev end route; the body is the same.
			if (RbDebug._setting._IsDevMode) {
				url = "/players/{0}/missionRoom/endDev";
			}
			ClientResource.Post(ClientResource.GetUri(url, _clientLogic._accountClData._playerId), missionCompleteSvData._entity, delegate(Response res) {
                UnifiedChanged ucJson = JsonReader.Deserialize<UnifiedChanged>(res.recvString);
                _clientLogic.UpdateUnifiedChanged(ucJson);

                ClCvEventMgr.SendResExitMissionEvent(new ClCvEventMgr.ResExitMissionEventArgs(_inGameScene._missionDataCl._id));
            });

            ExitMission();
        }
        else
        {
            ClientActionRecorder.Clear();

			ClientResource.Post(ClientResource.GetUri("/players/{0}/missionRoom/cancel", _clientLogic._accountClData._playerId), null, delegate(Response res) {
                ClCvEventMgr.SendResExitMissionEvent(null);
            });

            ExitMission();
        }

        SaveMgr.ClearMissionSaveData();
    }

    /// <summary>
    /// Adds a battle's rewards to the running tally.
    /// </summary>
    void HandleApplyBattleRewardDataEvent(System.EventArgs eventArgs)
    {
        ClEventMgr.ApplyBattleRewardDataEventArgs args = eventArgs as ClEventMgr.ApplyBattleRewardDataEventArgs;
        _missionAcquiredItemData.ApplyBattleRewardData(args._battleRewardData);
    }
    void HandleBattleLoseEvent(System.EventArgs eventArgs)
    {
    }
    void HandleCalcMaximumModeAcquiredItemDataEvent(System.EventArgs eventArgs)
    {

    }

    void HandleReqChangeResurrectionMode(System.EventArgs eventArgs)
    {
    }

    /// <summary>
    /// Spends energy to keep the mission going. The mission id comes from the tally, not from
    /// _missionId. Energy is deducted and the mission's required coin added to the tally only after
    /// the server accepts the negative-energy reward. A shortfall replies true with the current
    /// gold, and success replies false with 0.
    /// </summary>
    void HandleReqResurrectFromEnergyEvent(System.EventArgs eventArgs)
    {
        int missionId = _missionAcquiredItemData.GetMissionId();
        MissionDbData missionDbData = MissionDbMgr.Instance.GetMissionDbData(missionId);

        int missionLv = _inGameScene._missionLvMgr.GetMissionLv();
        int requiredEnergy = GetReqEnergy(missionId, missionLv);
        if (requiredEnergy <= _clientLogic._player._curEnergy)
        {
            GiveRewardParam giveRewardParam = new GiveRewardParam();
            
			giveRewardParam.tx = _clientLogic._txNo;
			giveRewardParam.energy = -1 * requiredEnergy;
            ClientResource.Post(ClientResource.GetUri("/players/{0}/giveReward", _clientLogic._accountClData._playerId), giveRewardParam, delegate(Response res) {
                _clientLogic._player.ConsumeEnergy(requiredEnergy);
                _missionAcquiredItemData.AddCoin(missionDbData.reqCoin);

                CvEventMgr.SendUpdateMissionUiEvent(null);
                CvEventMgr.SendUpdateTopMenuUiEvent(null);

                ClCvEventMgr.SendResResurrectFromEnergyEvent(new ClCvEventMgr.ResResurrectFromEnergyEventArgs(false, 0));
            });
        }
        else
        {
			InventoryScene inventoryScene = _clientLogic.GetScene(SceneId.InventoryScene) as InventoryScene;
			int curGold = inventoryScene.GetItemCount(1); // gold (1)
            ClCvEventMgr.SendResResurrectFromEnergyEvent(new ClCvEventMgr.ResResurrectFromEnergyEventArgs(true, curGold));
        }
    }

    /// <summary>
    /// Sends the player's empire points, current energy and mission id to the fail screen.
    /// </summary>
    void HandleReqGetInfoEvent_MissionFailUi(System.EventArgs eventArgs)
    {
		int empirePoint = _clientLogic._player._empirePoint;
        int curEnergy = _clientLogic._player._curEnergy;
        
        ClCvEventMgr.SendResGetInfoEvent_MissionFailUi(new ClCvEventMgr.ResGetInfoEvent_MissionFailUiArgs(empirePoint, _maxAvailableResurrectionCount, curEnergy, _missionId));
    }

    /// <summary>
    /// Sends the conquest screen the pattern to show next, with the ceiling counts. A combo inside
    /// the pre-drawn list uses that entry. Otherwise it draws as if maximum mode were off with
    /// combo 0.
    /// </summary>
    void HandleReqGetInfoEvent_ConquestMachUi(System.EventArgs eventArgs)
    {
        bool isBeginner = _clientLogic._player.IsBeginner();
        bool isAutoMode = _inGameScene._slotMachControlType == SlotMachControlType.Auto;

        int slotPatternId = -1;
        if (_isMaximumMode && _maximumModeComboCount >= 0 && _maximumModeComboCount < _maximumModeSlotPatternIdList.Count)
        {
            slotPatternId = _maximumModeSlotPatternIdList[_maximumModeComboCount];
        }
        else
        {
			slotPatternId = _cmSlotPatternProbMgr.GetCmSlotPatternId(false, 0, isBeginner, isAutoMode);
        }
        ClCvEventMgr.SendResGetInfoEvent_ConquestMachUi(new ClCvEventMgr.ResGetInfoEvent_ConquestMachUiArgs(slotPatternId, _slotMachCelingSystem.GetCmCeilingCountList(), _missionId));
    }

    /// <summary>
    /// Sends a friend request to the given player. On error code 0 it then fetches a new stranger
    /// to show.
    /// </summary>
    public void HandleReqRequestFriendToOtherPlayerEvent(System.EventArgs eventArgs)
    {
        ClCvEventMgr.ReqRequestFriendToOtherPlayerEventArgs args = eventArgs as ClCvEventMgr.ReqRequestFriendToOtherPlayerEventArgs;

        SendBefriendMsgParam sendBefriendMsgParam = new SendBefriendMsgParam();
        sendBefriendMsgParam.recipientId = args._playerId;
        ClientResource.Post(ClientResource.GetUri("/players/{0}/msgs/sendBefriendMsg", _clientLogic._accountClData._playerId), sendBefriendMsgParam, delegate(Response res) {
            SendBefriendMsgResult sendBefriendMsgResult = JsonReader.Deserialize<SendBefriendMsgResult>(res.recvString);

            ClCvEventMgr.SendResRequestFriendToOtherPlayerEvent(new ClCvEventMgr.ResRequestFriendToOtherPlayerEventArgs(sendBefriendMsgResult.error));

            if (sendBefriendMsgResult.error == 0)
            {
                SendFindOtherPlayerEvent();
            }
        });
    }

    /// <summary>
    /// Ignoring a player replaces them with a newly fetched stranger.
    /// </summary>
    void HandleIgnoreOtherPlayerEvent(System.EventArgs eventArgs)
    {
        SendFindOtherPlayerEvent();
    }

    /// <summary>
    /// Charges the spin cost for the current level before the reels turn. During maximum mode, and
    /// right after a ReplayEvent, nothing is charged and no reply is sent. Otherwise the cost is
    /// taken from the tally and the coin left after the charge is returned.
    /// </summary>
    void HandleReqCmStartSpinEvent(System.EventArgs eventArgs)
    {
        MissionDbData missionDbData = MissionDbMgr.Instance.GetMissionDbData(_missionId);
        long paybackCoin = missionDbData.GetCoinPerSpin(_inGameScene._missionLvMgr.GetMissionLv());

        // 최대치 모드에 진입하지 않았을 때에만, 가격 차감
        if (!_isMaximumMode)
        {
            if (_prevMissionEventType != MissionEventType.ReplayEvent) {
                // Payback
                _missionAcquiredItemData.ConsumeCoin(paybackCoin);
                long prevCoin = _missionAcquiredItemData.GetCoin();

                ClCvEventMgr.SendResCmStartSpinEventArgs(new ClCvEventMgr.ResCmStartSpinEventArgs(true, prevCoin));
            }
        }
    }

    void HandleReqActivityMissionNormalItemsEvent(System.EventArgs eventArgs)
    {
        List<int> activityMissionNormalItems = _clientLogic._normalItemMgr.GetActivityMissionNormalItems();
        ClCvEventMgr.SendResActivityMissionNormalItemsEvent(new ClCvEventMgr.ResActivityMissionNormalItemsEventArgs(activityMissionNormalItems));
    }

    /// <summary>
    /// Asks the server for one stranger and passes the first result, or null when none come back,
    /// to the in-game scene. That scene is looked up by id at reply time.
    /// </summary>
    void SendFindOtherPlayerEvent()
    {
        QuantityParam quantityParam = new QuantityParam();
        quantityParam.count = 1;
        ClientResource.Post(ClientResource.GetUri("/players/{0}/findStrangers", _clientLogic._accountClData._playerId), quantityParam, delegate(Response res) {
            FriendInfo[] friendInfos = JsonReader.Deserialize<FriendInfo[]>(res.recvString);
            FriendInfo friendInfo = null;
            if (friendInfos != null && friendInfos.Length > 0) {
                friendInfo = friendInfos[0];
            }
            InGameScene inGameScene = _clientLogic.GetScene(SceneId.InGameScene) as InGameScene;
            inGameScene.UpdateFriendInfo(friendInfo);
        });
    }
}
