/*
 * Holds the client's copy of the player's game state and passes each server update on to the
 * feature managers and scenes. Init must run first. It creates the player and then the managers
 * that take the player, loads the constant data, sets the ClCvEventMgr request handlers and builds
 * the scene table. A full status goes through HandleUnifiedGameData into UpdateUnifiedGameData,
 * which keeps the UnifiedStatus object that most properties read. Smaller changes arrive as
 * UnifiedChanged through UpdateUnifiedChanged. Request handlers reply either from local state or
 * after posting to the server and applying the response.
 */
using System.Collections.Generic;
using System.Linq;
using static Entity;
using System;

public class ClientLogic
{
    /// <summary>
    /// Only the constructor in this class assigns it, and it sets InvalidId.
    /// </summary>
    public SceneId _curSceneId { get; private set; }
    public WorldData _worldData { get; private set; }

    /// <summary>
    /// This property and the ones after it up to _noticeMsgs read directly from the stored
    /// UnifiedStatus. They reflect UpdateUnifiedGameData and also the in-place writes made by
    /// UpdateUnifiedChanged and UpdateExpandKaizinInvenInfo. Reading any of them before a status is
    /// stored throws a NullReferenceException.
    /// </summary>
    public int _energyStepTime
    {
        get { return _unifiedStatus.energyStepTime; }
    }

    public int _battleEnergyStepTime
    {
        get { return _unifiedStatus.battleEnergyStepTime; }
    }

    public long _txNo
    {
        get { return _unifiedStatus.txNo; }
    }

    public MissionRoom _missionRoom
    {
        get { return _unifiedStatus.missionRoom; }
    }

    public long _cspResetTime
    {
        get { return _unifiedStatus.cspResetTime; }
    }

    public int _expPerBE
    {
        get { return _unifiedStatus.expPerBE; }
    }

    public int _beginnerLv
    {
        get { return _unifiedStatus.beginnerBuffLv; }
    }

    public int _autoControlLv
    {
        get { return _unifiedStatus.autoControlLv; }
    }

    public int _cardExtLvCostMul
    {
        get { return _unifiedStatus.cardExtLvCostMul; }
    }

    public int _cardSkillUpCostMul
    {
        get { return _unifiedStatus.cardSkillUpCostMul; }
    }

    public int _kaizinInvenSize
    {
        get { return _unifiedStatus.kaizinInvenSize; }
    }

    public int _nextKaizinInvenMoney
    {
        get { return _unifiedStatus.nextKaizinInvenMoney; }
    }

    public int _nextKaizinInvenSize
    {
        get { return _unifiedStatus.nextKaizinInvenSize; }
    }

    public int _nextKaizinInvenEC
    {
        get { return _unifiedStatus.nextKaizinInvenEC; }
    }

    public List<NoticeMsg> _noticeMsgs
    {
        get { return _unifiedStatus.noticeMsgs; }
    }

    public bool _inviteOff { get; set; }
    public AttendCalendar _attendCalendar { get; private set; }
    public int _playerAttendType { get; private set; }
    public RewardQuantity _tomorrowReward { get; private set; }
    public bool _itemShopEvent { get; private set; }
    public bool _ecShopEvent { get; private set; }

    public int _eventQuestRewardCnt { get; private set; }
    public int _dailyQuestRewardCnt { get; private set; }
    public int _achieveQuestRewardCnt { get; private set; }
    public bool _isContentsKaizinTypeGacha { get; private set; }
    public bool _isContentsEventGacha { get; private set; }

    public BattleMissionEnterMgr _battleMissionEnterMgr { get; private set; }

    public PeriodKaizinTypeBuffMgr _periodKaizinTypeBuffMgr { get; private set; }

    public List<ECPackageProduct> _eCPackageProduct { get; private set; }

    /// <summary>
    /// Holds the last full status by reference. UpdateUnifiedChanged, UpdateExpandKaizinInvenInfo
    /// and ClearSceneEvent change it in place rather than replacing it.
    /// </summary>
    private UnifiedStatus _unifiedStatus;

    public DnaCodeMgr _dnaCodeMgr = new DnaCodeMgr();
    public AgitManager _agitMgr = new AgitManager();
    public NormalItemManager _normalItemMgr = new NormalItemManager();
    public LiveEventMgr _liveEventMgr = new LiveEventMgr();

    public GachaHomeInfoMgr _gachaHomeInfoMgr = new GachaHomeInfoMgr();
    public Dictionary<long, List<StrikeTargetDataCv>> _strikeTargetDataCvDic = new Dictionary<long, List<StrikeTargetDataCv>>();

    public AccountClData _accountClData = new AccountClData();

    public Player _player;

    public List<RewardInfo> _inviteeRewards;
    public int _raidCount;

    public FriendMgr _friendMgr;

    public RecoveryMgr _recoveryMgr;

    public PartsCardManager _partsCardMgr;

    public KaizinCardManager _kaizinCardMgr;

    public CardAlbumMgr _cardAlbumMgr;

    public int _giftCount;
    public int _eventGiftCount;

    public DevelopmentData _developData;

    /// <summary>
    /// Holds only the scenes registered by InitScenes, keyed by each scene's own _sceneId. Scenes
    /// nested inside them are reached through GetScene.
    /// </summary>
    public Dictionary<SceneId, Scene> _sceneDic = new Dictionary<SceneId, Scene>();

    public HashSet<int> _cardDefIdHashSet = new HashSet<int>();

    /// <summary>
    /// Only the scene id is set here; the player and most managers stay null until Init runs.
    /// </summary>
    public ClientLogic()
    {
        _curSceneId = SceneId.InvalidId;
    }

	/// <summary>
	/// Always returns true. Running Init again builds new managers and replaces each handler,
	/// because the handlers are assigned with = rather than added.
	/// </summary>
	public bool Init()
	{
        //////////////////////////////////
        // 初期化
        //////////////////////////////////
        _player = new Player(this);
        _worldData = new WorldData();
        _partsCardMgr = new PartsCardManager(this);
        // These managers take _player in their constructors, so the player has to be created on
        // the line above them.
        _friendMgr		= new FriendMgr(_player);
        _recoveryMgr	= new RecoveryMgr(_player);
        _kaizinCardMgr	= new KaizinCardManager(_player);
        _cardAlbumMgr	= new CardAlbumMgr();
        _battleMissionEnterMgr = new BattleMissionEnterMgr();
        _periodKaizinTypeBuffMgr = new PeriodKaizinTypeBuffMgr(this);
        ClSvEventMgr.Instance.Init(this);

        // 定数値が入っているクライアントで取得可能なデータの読み込み
        string resClientLogicConstPath = ResourcesPath.GetDataPath("ClientLogicConstData");
        // Loads the constant data from a bundled text asset and parses it as JSON into the shared
        // static ClientLogicConst._data, where other code reads it.
        UnityEngine.TextAsset textAssetClientLogicConst = RbResources.Instance.Load(resClientLogicConstPath, typeof(UnityEngine.TextAsset), false) as UnityEngine.TextAsset;
        ClientLogicConst._data = JsonFx.Json.JsonReader.Deserialize<ClientLogicConstData>(textAssetClientLogicConst.text);

        _dnaCodeMgr.Init(null);
        _agitMgr.Init();
        _cardAlbumMgr.Init();
        _gachaHomeInfoMgr.Init(this);
        // Each assignment replaces any handler set before, so only one ClientLogic at a time
        // answers these requests.
        ClCvEventMgr.HandleReqTopMenuDataCvEvent = HandleReqTopMenuDataCvEvent;
        ClCvEventMgr.HandleReqAgitDataCvEvent = HandleReqAgitDataCvEvent;
        ClCvEventMgr.HandleReqLoginPopUpCvEvent = HandleReqLoginPopUpCvEvent;
        ClCvEventMgr.HandleTimeIntervalEvent = HandleTimeIntervalEvent;
        ClCvEventMgr.HandleConsumeEnergyEvent = HandleConsumeEnergyEvent;
        ClCvEventMgr.HandleReqCanViewWebNoticeEvent = HandleReqCanViewWebNoticeEvent;
        ClCvEventMgr.HandleReqGetInfoEvent_HomeNotificationUi = HandleReqGetInfoEvent_HomeNotificationUi;
        ClCvEventMgr.HandleReqUpdateAreaDataEvent = HandleReqUpdateAreaDataEvent;
        ClCvEventMgr.HandleReqUseItemEvent = HandleReqUseItemEvent;
        ClCvEventMgr.HandleReqPlayerNameEvent = HandleReqPlayerNameEvent;
        ClCvEventMgr.HandleReqInvenExtensionInfo = HandleReqInvenExtensionInfo;
        ClCvEventMgr.HandleReqCheckInviteCodeEvent = HandleReqCheckInviteCodeEvent;
        ClCvEventMgr.HandleReqChangeLangTypeEvent = HandleReqChangeLangTypeEvent;
        ClCvEventMgr.HandleReqPreRegisterCodeEvent = HandleReqPreRegisterCodeEvent;

        // Scenes are built after every manager exists, since each scene receives this instance and
        // its Init runs immediately.
        InitScenes();

        ClCvCommonInterface.Instance.SetClientLogic(this);
        
        return true;
    }

    /// <summary>
    /// Each scene is initialised and then registered. Two scenes reporting the same _sceneId would
    /// make Dictionary.Add throw an ArgumentException.
    /// </summary>
    private void InitScenes()
    {
        InitScene(new AccumEventRankingScene(this));
        InitScene(new AgitScene(this));
        InitScene(new BattleMissionScene(this));
        InitScene(new CharSelectScene(this));
        InitScene(new CollectionScene(this));
        InitScene(new CommunityScene(this));
        InitScene(new CostumeScene(this));
        InitScene(new GachaScene(this));
        InitScene(new InGameScene(this));
        InitScene(new InventoryScene(this));
        InitScene(new KaizinCardEnhanceScene(this));
        InitScene(new KaizinLabScene(this));
        InitScene(new LogInScene(this));
        InitScene(new ManageScene(this));
        InitScene(new MissionSelectScene(this));
        InitScene(new PartsCardScene(this));
        InitScene(new PvpBattleScene(this));
        InitScene(new PvpScene(this));
        InitScene(new RaidScene(this));
        InitScene(new ServerTransportScene(this));
        InitScene(new ShopScene(this));
        InitScene(new StatusScene(this));
        InitScene(new SupporterScene(this));
        InitScene(new QuestScene(this));
    }

    /// <summary>
    /// Looks up the in-game scene through GetScene and passes the reward on to it unchanged.
    /// </summary>
    public void AddRewardExpAndMoney(int rewardExp, long rewardMoney)
    {
        InGameScene inGameScene = GetScene( SceneId.InGameScene ) as InGameScene;
        inGameScene.AddRewardExpAndMoney(rewardExp, rewardMoney);
    }

    /// <summary>
    /// Builds the same top-menu data as SendUpdateTopMenuDataCvEvent but sends it as a response
    /// event instead of an update event.
    /// </summary>
    public void SendResTopMenuDataCvEvent()
	{
        TopMenuUiDataCv cvData = _player.GetTopMenuUiCvData();
		ClCvEventMgr.SendResTopMenuDataCvEvent(new ClCvEventMgr.ResTopMenuDataCvEventArgs(cvData));
	}

    public void SendUpdateTopMenuDataCvEvent()
    {
        TopMenuUiDataCv cvData = _player.GetTopMenuUiCvData();
        ClCvEventMgr.SendUpdateTopMenuDataCvEvent(new ClCvEventMgr.ResTopMenuDataCvEventArgs(cvData));
    }

    /// <summary>
    /// The entry result is always Done. When saved in-game data exists, its _missionLv takes
    /// precedence over missionLv. For example, saved data with _missionLv 3 enters at level 3 even
    /// if missionLv is 0; without saved data the missionLv argument is used.
    /// </summary>
    public void MoveToMissionScene(int missionId, InGameSaveData inGameSaveData, BattleSaveData battleSaveData, int conquestValue, int missionLv = 0)
    {
        InGameScene inGameScene = _sceneDic[SceneId.InGameScene] as InGameScene;
        inGameScene._missionScene.SendEnterMissionEvent(missionId, EnterMissionResultType.Done, inGameSaveData != null ? inGameSaveData._missionLv : missionLv, inGameSaveData, battleSaveData, conquestValue);
    }

    /// <summary>
    /// Applies a full server status. DNA sets go first, then the player is created or refreshed,
    /// then the rest of the status is applied. The callback runs in both the debug and normal
    /// paths.
    /// </summary>
    public void HandleUnifiedGameData(UnifiedStatus entityUnifiedGameSvData, CallbackType cb = null)
    {
        //DNAスロットの更新
        _dnaCodeMgr.UpdateDnaSetList(entityUnifiedGameSvData.dnaSets);

        //プレイヤー情報を反映させる
        if (_player._isInitialized)
        {
            // Once the player is initialised, later statuses only refresh the existing player.
            _player.UpdatePlayerSvData(entityUnifiedGameSvData.player);
        }
        else
        {
            // On the first status, the leader id comes from the leader table entry matching the
            // player's kaizinType and is passed to Player.Init.
            LeaderDbData leaderDbData = LeaderDbMgr.Instance.GetLeaderDbData(entityUnifiedGameSvData.player.kaizinType);
            int leaderId = leaderDbData.id;

            _player.Init(leaderId, entityUnifiedGameSvData);
        }

        // その他の情報をクライアントの各コンポーネントに反映する
        UpdateUnifiedGameData(entityUnifiedGameSvData);
        // When debug mode uses custom received data, the scene event list is not rebuilt from
        // world data; only the callback runs.
        if (RbDebug._setting._isDebug && RbDebug._setting._useCustomRecvData)
        {
            if (cb != null)
            {
                cb();
            }
        }
        else
        {
            RbSceneEventMgr._setting.InitEventList(_worldData);
            if (cb != null)
            {
                cb();
            }
        }
    }
    /// <summary>
    /// Posts for a single mission area, merges the parsed area into _worldData, and only then calls
    /// the callback. That order lets the callback rely on the updated data.
    /// </summary>
    public void SendGetMissionArea(int areaDbId, CallbackType cb)
    {
        UriData uri = ClientResource.GetUri("/players/{0}/missionAreas/{1}/get", _accountClData._playerId, areaDbId);
        ClientResource.Post(uri, (Response res) =>
        {
            MissionArea entityMissionArea = JsonFx.Json.JsonReader.Deserialize<MissionArea>(res.recvString);

            _worldData.UpdateAreaData(entityMissionArea);

            if (cb != null)
            {
                cb();
            }
        });
    }

    /// <summary>
    /// Init runs before registration, so a scene is in the table only after its own setup has
    /// finished.
    /// </summary>
    private void InitScene(Scene scene)
    {
        scene.Init();
        _sceneDic.Add(scene._sceneId, scene);
    }

    /// <summary>
    /// Tries the direct table first. Otherwise each registered scene is asked in turn and the first
    /// non-null answer wins.
    /// </summary>
    public Scene GetScene(SceneId sceneId)
    {
        Scene scene = null;

        if (_sceneDic.ContainsKey(sceneId))
            scene = _sceneDic[sceneId];
        else
        {
            foreach(Scene s in _sceneDic.Values)
            {
                scene = s.GetScene(sceneId);
                if (scene != null)
                    break;
            }
        }
        // Null when neither the table nor any registered scene knows the id.
        return scene;
    }

    public void UpdateUnifiedGameData(UnifiedStatus unifiedstatus)
    {
        //データの反映
        _unifiedStatus = unifiedstatus; 
        // Every manager below is refreshed from the same status object that was just stored. The
        // property getters then read that same object.
        _worldData.UpdateAreaDataHeadList(_unifiedStatus.missionAreaHeads);
        _friendMgr.UpdateRef(unifiedstatus.friends);
        _recoveryMgr.Update(unifiedstatus.player);
        _partsCardMgr.Update(unifiedstatus.partsCards);
        _kaizinCardMgr.Update(unifiedstatus.kaizinCards, unifiedstatus.cardDeckPool);
        _normalItemMgr.Update(unifiedstatus.normalItems, unifiedstatus.itemActivityStatus);
        _agitMgr.Update(unifiedstatus.agits);
        _player._costumeMgr.Update(unifiedstatus.costumes);
        _liveEventMgr.UpdateLiveEvent(unifiedstatus.events, null, null, 0, 0);
        _liveEventMgr.UpdateCardOptions(unifiedstatus.cardOptions);
        _cardAlbumMgr.Update(unifiedstatus.cardAlbum);

        // Equipping runs after the agit and costume collections have been refreshed from this
        // status.
        _agitMgr.EquipAgit(unifiedstatus.player.agitId);
        _player._costumeMgr.EquipCostume(unifiedstatus.player.costumeId);
        // The server clock from the full status also resets the shared time reference.
        TimeMgr.UpdateServerDateTime(_unifiedStatus.serverClock);
        _battleMissionEnterMgr.Update(_unifiedStatus.dungeonMissionDef);

        _periodKaizinTypeBuffMgr.Update(_unifiedStatus.unitedClass);
    }

    /// <summary>
    /// Applies server deltas. Time sync goes first, so the energy values applied afterwards follow
    /// the synced reference times. Each manager receives only its own part of the change set.
    /// </summary>
    public void UpdateUnifiedChanged(UnifiedChanged uc)
    {
        UpdateTimeSyncValues(uc.timeSyncValues);
        // Cards that are already known by itemNo are skipped, so a repeated change set does not
        // add duplicates.
        AddCreatedItems(uc.createdItems);
        _player.UpdateMoney(uc.money);
        _normalItemMgr.UpdateNormalItems(uc.normalItemStacks, uc.itemActivityStatus);
        _player.UpdateExp(uc.exp);
        _player.UpdateConspiracyPnt(uc.conspiracyPnt);
        _player.UpdateHiramekiPnt(uc.hiramekiPnt);
        _player.UpdateMaxEnergy(uc.maxEnergy);
        _player.UpdateEnergy(uc.energy);
        _recoveryMgr.ChangeBattleEnergy(uc.battleEnergy, uc.extraBattleEnergy);
        _player.UpdateBattleCost(uc.battleCost);
        _player.UpdateEc(uc.ec);
        _player.UpdateGachaTicket(uc.gachaTicket, uc.racialGachaTicket, uc.eventGachaTicket);
        _agitMgr.UpdateUnifedChanged(uc.agits);
        _player._costumeMgr.UpdateUnifedChanged(uc.costumes, uc.costumeExp);
        _worldData.UpdateUnifiedChanged(uc.missionStages, uc.conspiracyPnt, uc.createdGifts);
        _dnaCodeMgr.UpdateUnifiedChanged(uc.dnaPieces);
        _kaizinCardMgr.UpdateUnifiedChanged(uc.modifiedItems);
        _liveEventMgr.UpdateUnifiedChanged(uc.itemCollectionPnt);
        _cardAlbumMgr.UpdateUnifiedChanged(uc.cardAlbum);
        _battleMissionEnterMgr.UpdateUnifiedChanged(uc.dungeonMissionCnt);

        // Inventory size is written into the stored status only when the change set includes it,
        // which updates _kaizinInvenSize. A null entry keeps the previous size.
        if (uc.kaizinInvenSize != null)
        {
            _unifiedStatus.kaizinInvenSize = uc.kaizinInvenSize.now;
        }
    }

    /// <summary>
    /// A null collection, or a null list inside it, is simply skipped.
    /// </summary>
    private void AddCreatedItems(UnifiedItems unifiedItems)
    {
        if (unifiedItems == null)
        {
            return;
        }

        if (unifiedItems.kaizinCards != null)
        {
            foreach (Entity.KaizinCard kaizinCard in unifiedItems.kaizinCards)
            {
                if (!_kaizinCardMgr.Contains(kaizinCard.itemNo))
                {
                    _kaizinCardMgr.AddKaizinCard(kaizinCard);
                }
            }
        }

        if (unifiedItems.partsCards != null)
        {
            foreach (Entity.PartsCard partsCard in unifiedItems.partsCards)
            {
                if (!_partsCardMgr.Contains(partsCard.itemNo))
                {
                    _partsCardMgr.AddPartsCard(partsCard);
                }
            }
        }

        // Normal items are not checked for duplicates here; each one is passed to
        // UpdateNormalItem.
        if (unifiedItems.normalItems != null)
        {
            foreach (NormalItem normalItem in unifiedItems.normalItems)
            {
                _normalItemMgr.UpdateNormalItem(normalItem);
            }
        }
    }

    /// <summary>
    /// Writes the next inventory expansion values into the stored status.
    /// HandleReqInvenExtensionInfo reads them back through the _nextKaizinInven properties.
    /// </summary>
    public void UpdateExpandKaizinInvenInfo(int nextInvenSize, int nextExpandMoney, int nextExpandEC)
    {
        _unifiedStatus.nextKaizinInvenSize  = nextInvenSize;
        _unifiedStatus.nextKaizinInvenMoney = nextExpandMoney;
        _unifiedStatus.nextKaizinInvenEC    = nextExpandEC;
    }

    /// <summary>
    /// A null or empty string leaves _developData unchanged.
    /// </summary>
    public void UpdateClientConstantsJ(string clientConstantsJ)
    {
        if (string.IsNullOrEmpty(clientConstantsJ))
        {
            return;
        }

        // Every backslash is removed, wherever it appears, before parsing. For example, {\"a\":1}
        // becomes {"a":1}.
        string replaceString = clientConstantsJ.Replace("\\", string.Empty);
        _developData = JsonFx.Json.JsonReader.Deserialize<DevelopmentData>(replaceString);
    }

    /// <summary>
    /// Completes a tutorial key on the server. An already-cleared key returns at once without
    /// calling the callback.
    /// </summary>
    public void ClearSceneEvent(RbSceneEvent sceneEvent, string sceneEventKey, ClearSceneEventCallbackType cb)
    {
        if (IsClearedSceneEvent(sceneEventKey))
        {
            return;
        }

        UriData uri = ClientResource.GetUri("/players/{0}/tutorial/{1}/complete2", _accountClData._playerId, sceneEventKey);
        // Only the first error code in the response is looked up. A known code shows an error
        // popup, and the callback is not called when errors are present.
        ClientResource.Post(uri, (Response res) =>
        {
            CompleteTutorialResult completeTutorialResult = JsonFx.Json.JsonReader.Deserialize<CompleteTutorialResult>(res.recvString);
            if ((completeTutorialResult.uc.errors != null) && (0 < completeTutorialResult.uc.errors.Count))
            {
                if (ErrorDefine.IsExistServerErrorCode(completeTutorialResult.uc.errors[0]))
                {
                    ErrorDefine.ServerError serverError = ErrorDefine.ServerErrDic[completeTutorialResult.uc.errors[0]];
                    ClientViewFunc.ActivateErrorPopUpUi(serverError, status: 0);
                }
            }
            else
            {
                // The key is recorded locally first, so IsClearedSceneEvent reports it as done
                // without waiting for another full status.
                if (_unifiedStatus != null && _unifiedStatus.tutorials != null)
                {
                    _unifiedStatus.tutorials.Add(sceneEventKey);          // 内部でチェックするので重複防止チェック不要
                }

                UpdateUnifiedChanged(completeTutorialResult.uc);
                SendUpdateTopMenuDataCvEvent();
                if (completeTutorialResult.uc.conspiracyPnt != null && completeTutorialResult.uc.conspiracyPnt.delta != 0)
                {
                    UpdateUnifiedChanged(completeTutorialResult.uc);
                }

                if (cb != null)
                {
                    // Sorts the reward ids in ascending order before handing them to the callback.
                    // For example, 5, 2, 9 becomes 2, 5, 9.
                    completeTutorialResult.rewardIds.Sort((left, right) => {
                        if (left > right) return 1;
                        if (left < right) return -1;
                        return 0;
                     });

                    cb(completeTutorialResult.rewardIds, sceneEvent);
                }

                // Only the key configured as the tutorial end sends the end event, with the
                // configured count.
                if (sceneEventKey == ClientViewConst._data.TutorialEndSceneEventKey)
                {
                    AsatPlugin.Event(ClientViewConst._data.EventKeyTutorialEnd, ClientViewConst._data.NumberOfEventTimes);
                }
            }
        });
    }

    /// <summary>
    /// False when no status or tutorial list exists yet, so every key counts as not cleared until a
    /// status is stored.
    /// </summary>
    public bool IsClearedSceneEvent(string key)
    {
        if (_unifiedStatus == null || _unifiedStatus.tutorials == null) return false;

        return _unifiedStatus.tutorials.Contains(key);
    }
    
    public int GetInvitedFriendCount()
    {
        return _unifiedStatus.numInvite;
    }

    public string GetWebBaseUrl()
    {
        return _unifiedStatus.webBaseUrl;
    }

    public string GetEventWebUrl()
    {
        return _unifiedStatus.eventHomeUrl;
    }
    
    public int GetMaxConspiracyPoint()
    {
        return _unifiedStatus.maxCspPnt;
    }

    /// <summary>
    /// Applies the agit status: live events, quest reward counts, gift counts, constants and time
    /// sync.
    /// </summary>
    public void HandleAgitStatus(Entity.AgitStatus agitStatus)
    {
        _dnaCodeMgr.UpdateDnaSetList(agitStatus.dnaSets);
        _liveEventMgr.UpdateLiveEvent(agitStatus.events, agitStatus.missionOpenTimes, agitStatus.hqMissionOpenTimes, agitStatus.itemCollectionEventNo, agitStatus.itemCollectionPnt);
        _raidCount = agitStatus.raidCnt;
        _attendCalendar = agitStatus.attendCalendar;
        _playerAttendType = agitStatus.playerAttendType;
        _itemShopEvent = agitStatus.itemShopEvent;
        _ecShopEvent = agitStatus.ecShopEvent;
        _dailyQuestRewardCnt = agitStatus.dailyQuestRewardCnt;
        // The event quest count is taken from the daily quest event field of the status.
        _eventQuestRewardCnt = agitStatus.dailyQuestEventRewardCnt;
        _achieveQuestRewardCnt = agitStatus.achievementRewardCnt;
        UpdateClientConstantsJ(agitStatus.clientConstantsJ);
        UpdateTimeSyncValues(agitStatus.timeSyncValues);
        _battleMissionEnterMgr.Update(agitStatus.dungeonMissionStatus);
        _eCPackageProduct = agitStatus.ecPackageProducts;
        _eventGiftCount = agitStatus.eventGiftsCount;
        _giftCount = agitStatus.giftsCount;
        // Must follow the assignment of _attendCalendar above, because it reads the calendar.
        SetTomorrowRewardWithCalendar();
        _isContentsKaizinTypeGacha = agitStatus.isContentsRecialGacha;
        _isContentsEventGacha = agitStatus.isContentsEventGacha;
    }

    /// <summary>
    /// Starts true, so no web notice is offered until setWebNoticeViewed(false) is called.
    /// </summary>
    private bool _webNoticeViewed = true;
    public void setWebNoticeViewed(bool webNoticeViewed)
    {
        _webNoticeViewed = webNoticeViewed;
    }

    public int GetSupporterSetReqMoney()
    {
        return _unifiedStatus.supporterPrice;
    }

    public int GetSupporterTypeChangeReqMoney()
    {
        return _unifiedStatus.supporterTypePrice;
    }

    public long GetEcTimeSaleEndTime()
    {
        return _unifiedStatus.ecTimeSaleEndTime;
    }

    public int GetEcTimeSaleTermMin()
    {
        return _unifiedStatus.ecTimeSaleTermMin;
    }

    public long GetEventQuestBeginTime()
    {
        return _unifiedStatus.dailyQuestEventBeginTime;
    }

    public long GetEventQuestEndTime()
    {
        return _unifiedStatus.dailyQuestEventEndTime;
    }

    public int GetEventQuestUseAllClear()
    {
        return _unifiedStatus.dailyQuestEventUseAllClear;
    }

    #region イベントリスナー

    private void HandleReqTopMenuDataCvEvent(System.EventArgs eventArgs)
    {
        SendResTopMenuDataCvEvent();
    }

    private void HandleReqAgitDataCvEvent(System.EventArgs eventArgs)
    {
        AgitDataCv agitDataCv = _player.GetAgitDataCv();
        ClCvEventMgr.SendResAgitDataCvEvent(this, new ClCvEventMgr.ResAgitDataCvEventArgs(agitDataCv));
    }

    /// <summary>
    /// Compares the stored day string with the server day and answers whether this is the first
    /// access of the day. The new day is saved in both branches.
    /// </summary>
    private void HandleReqLoginPopUpCvEvent(System.EventArgs eventArgs)
    {
        bool isFirstAccess = false;
        string serverClockStr = SaveMgr.LoadServerClock();
        string nowClockStr = string.Empty;
        DateTime serverDate = CommonFunc.ConvertServerTimeStampToDateTime(_unifiedStatus.serverClock);
        // Built as year/month/day without zero padding. Any difference from the saved string,
        // including an empty saved value, counts as a new day.
        nowClockStr = serverDate.Year + "/" + serverDate.Month + "/" + serverDate.Day;
        if (serverClockStr != nowClockStr)
        {
            // 過去と違う日にちならログイン報酬ポップアップを表示する。
            isFirstAccess = true;
            SaveMgr.SaveServerClock(nowClockStr);
        }
        else
        {
            // 過去と同じ情報なので更新させる。
            SaveMgr.SaveServerClock(nowClockStr);
            isFirstAccess = false;
        }

        ClCvEventMgr.SendResLoginPopUpCvEvent(this, new ClCvEventMgr.ResLoginPopUpCvEventArgs(isFirstAccess));
    }

    /// <summary>
    /// Runs only once the player and recovery manager exist. Each energy kind recovers only while
    /// it is below its maximum. Its remaining time is reported as zero when it is full.
    /// </summary>
    private void HandleTimeIntervalEvent(System.EventArgs eventArgs)
    {
        if ((_player != null) && _player._isInitialized && (_recoveryMgr != null))
        {
            System.TimeSpan remainingTimeForEnergy = System.TimeSpan.Zero;
            if (!_player.IsMaxEnergy())
            {
                _recoveryMgr.RecoverEnergy();
                remainingTimeForEnergy = _recoveryMgr.GetRemainingTimeToRecoverEnergy();
            }

            System.TimeSpan remainingTimeForBattleEnergy = System.TimeSpan.Zero;
            if (!_player.IsMaxBattleEnergy())
            {
                _recoveryMgr.RecoverBattleEnergy();
                remainingTimeForBattleEnergy = _recoveryMgr.GetRemainingTimeToRecoverBattleEnergy();
            }

            ClCvEventMgr.SendUpdateRemainingTimeForRecoverEnergyEvent(new ClCvEventMgr.UpdateRemainingTimeForRecoverEnergyEventArgs(remainingTimeForEnergy, remainingTimeForBattleEnergy));
        }
    }

    /// <summary>
    /// A null value changes nothing and sends no update. Otherwise the player, recovery timers and
    /// server clock are synced, and then the top menu is refreshed.
    /// </summary>
    public void UpdateTimeSyncValues(TimeSyncValues timeSyncValues)
    {
        if (timeSyncValues == null)
        {
            return;
        }

        _player.UpdateServerSync(timeSyncValues);
        _recoveryMgr.UpdateServerSync(timeSyncValues.energyRefTime, timeSyncValues.battleEnergyRefTime);
        TimeMgr.UpdateServerDateTime(timeSyncValues.serverClock);

        this.SendUpdateTopMenuDataCvEvent();
    }
    
	/// <summary>
	/// Each request consumes exactly one energy point.
	/// </summary>
	private void HandleConsumeEnergyEvent(System.EventArgs eventArgs)
    {
        _player.ConsumeEnergy(1);
    }

    /// <summary>
    /// Reports true once after the flag is cleared and then sets it again, so the next request
    /// reports false.
    /// </summary>
    private void HandleReqCanViewWebNoticeEvent(System.EventArgs eventArgs)
    {
        bool viewedForNotice = false;
        if (!_webNoticeViewed)
        {
            viewedForNotice = true;
            _webNoticeViewed = true;
        }
        ClCvEventMgr.SendResCanViewWebNoticeEvent(new ClCvEventMgr.ResCanViewWebNoticeEventArgs(viewedForNotice));
    }
	
    private void HandleReqGetInfoEvent_HomeNotificationUi(System.EventArgs eventArgs)
    {
        int conspiracyPoint = _player._conspiracyPoint;
        // Integer division. For example, 250 points gives 2 and 99 gives 0.
        int gearMortune = conspiracyPoint / 100;
        ClCvEventMgr.SendResGetInfoEvent_HomeNotificationUi(new ClCvEventMgr.ResGetInfoEvent_HomeNotificationUiEventArgs(gearMortune));
    }

    /// <summary>
    /// Answers at once when the area is already up to date. Otherwise it fetches the area first.
    /// Both paths send a response with null arguments.
    /// </summary>
    private void HandleReqUpdateAreaDataEvent(System.EventArgs eventArgs)
    {
        ClCvEventMgr.ReqUpdateAreaDataEventArgs reqUpDateAreaDataGvEventArgs = eventArgs as ClCvEventMgr.ReqUpdateAreaDataEventArgs;

        if (_worldData.IsAreaDataUpdated(reqUpDateAreaDataGvEventArgs._areaDbId))
        {
            ClCvEventMgr.SendResUpdateAreaDataEvent(null);
        }
        else
        {
            SendGetMissionArea(reqUpDateAreaDataGvEventArgs._areaDbId, () =>
            {
                ClCvEventMgr.SendResUpdateAreaDataEvent(null);
            });
        }
    }

    /// <summary>
    /// Checks locally whether the item can be used before asking the server. A server call is made
    /// only when canPurchase is true.
    /// </summary>
    private void HandleReqUseItemEvent(System.EventArgs eventArgs)
    {
        ClCvEventMgr.UseItemEventArgs args = eventArgs as ClCvEventMgr.UseItemEventArgs;

        bool canPurchase = false;
        NormalItemDbData itemData = NormalItemDbMgr.Instance.GetNormalItemDbData(args._normalItemId);
        if (itemData.useType == ItemUseType.BattlePotion)
        {
            int currentBattleEnergy = _player._curBattleEnergy;
            // Battle energy is compared with this fixed literal 5, not with a value read from the
            // player.
            int maxBattleEnergy = 5;
            if (currentBattleEnergy >= maxBattleEnergy)
            {
                ClCvEventMgr.SendResUseItemEvent(new ClCvEventMgr.ResUseItemEventArgs(ClientErrorCode.AlreadyBattleEnergyIsFull));
            }
            else
            {
                canPurchase = true;
            }
        }
        else if (itemData.useType == ItemUseType.Potion)
        {
            int maxEnergy = _player._maxEnergy;
            int energy = _player._curEnergy;
            if (energy >= maxEnergy)
            {
                ClCvEventMgr.SendResUseItemEvent(new ClCvEventMgr.ResUseItemEventArgs(ClientErrorCode.AlreadyEnergyIsFull));
            }
            else
            {
                canPurchase = true;
            }
        }
        else if(itemData.useType == ItemUseType.BattleBuff || itemData.useType == ItemUseType.MissionBuff)
        {
            // Buff items have no local precondition.
            canPurchase = true;
        }

        // Any use type not handled above sends neither a request nor a response.
        if (canPurchase)
        {
            ClSvEventMgr.Instance.SendUseNormalItemEvent(args._normalItemId, args._contentType, (Response res) =>
            {
                UnifiedChanged unifiedChanged = JsonFx.Json.JsonReader.Deserialize<UnifiedChanged>(res.recvString);
                UpdateUnifiedChanged(unifiedChanged);
                ClCvEventMgr.SendResUseItemEvent(new ClCvEventMgr.ResUseItemEventArgs(ClientErrorCode.NoError));
                UseItemActionData clientAction = new UseItemActionData(args._normalItemId);
                ClientActionRecorder.RecordClientAction(clientAction);
            });
        }
    }

    /// <summary>
    /// Sends an empty name when no player exists. The reply goes through CvEventMgr rather than
    /// ClCvEventMgr.
    /// </summary>
    private void HandleReqPlayerNameEvent(System.EventArgs eventArgs)
    {
        string name = string.Empty;
        if (_player != null)
        {
            name = _player._name;
        }
        CvEventMgr.SendResPlayerNameEvent(new CvEventMgr.ResPlayerNameEventArgs(name));
    }

    /// <summary>
    /// Replies with the stored expansion cost and size values, in the order money, EC, size.
    /// </summary>
    private void HandleReqInvenExtensionInfo(System.EventArgs eventArgs)
    {
        ClCvEventMgr.SendResInvenExtensionInfo(new ClCvEventMgr.ResInvenExtensionInfoArgs(_nextKaizinInvenMoney, _nextKaizinInvenEC, _nextKaizinInvenSize));
    }

    /// <summary>
    /// Sends the entered code to the server and passes the returned error value on unchanged.
    /// </summary>
    private void HandleReqCheckInviteCodeEvent(System.EventArgs eventArgs)
    {
        ClCvEventMgr.ReqCheckInviteCodeEventArgs reqCheckInviteCodeEventArgs = eventArgs as ClCvEventMgr.ReqCheckInviteCodeEventArgs;
        CheckInviteCodeParam param = new CheckInviteCodeParam();
        param.code = reqCheckInviteCodeEventArgs._code;

        UriData uri = ClientResource.GetUri("/players/{0}/checkInviteCode", _accountClData._playerId);
        ClientResource.Post(uri, param, (Response res) =>
        {
            CheckInviteCodeResult checkInviteCodeResult = JsonFx.Json.JsonReader.Deserialize<CheckInviteCodeResult>(res.recvString);
            ClCvEventMgr.SendResCheckInviteCodeEvent(new ClCvEventMgr.ResCheckInviteCodeEventArgs(checkInviteCodeResult.error));
        });
    }

    /// <summary>
    /// The three URLs are replaced from the response before the completion event goes out, so
    /// listeners read the new values.
    /// </summary>
    private void HandleReqChangeLangTypeEvent(System.EventArgs eventArgs)
    {
        ClCvEventMgr.ReqChangeLangTypeEventArgs reqChangeLangType = eventArgs as ClCvEventMgr.ReqChangeLangTypeEventArgs;
        UriData uri = ClientResource.GetUri("/players/{0}/setLangType/{1}", _accountClData._playerId, reqChangeLangType._changeCountry);
        ClientResource.Post(uri, (Response res) =>
        {
            SetLangTypeResult result = JsonFx.Json.JsonReader.Deserialize<SetLangTypeResult>(res.recvString);
            ClientViewConst._urlData._cafeUrl = result.urls.cafeUrl;
            ClientViewConst._urlData._snsUrl = result.urls.snsUrl;
            ClientViewConst._urlData._fbInviteBanner = result.urls.fbInviteBanner;
            ClCvEventMgr.SendResChangeLangTypeEvent(null);
        });
    }

    /// <summary>
    /// Sends the entered code to the server. Both response events fire on every reply.
    /// </summary>
    private void HandleReqPreRegisterCodeEvent(System.EventArgs eventArgs)
    {
        ClCvEventMgr.ReqPreRegisterCodeEventArgs reqPreRegisterCode = eventArgs as ClCvEventMgr.ReqPreRegisterCodeEventArgs;

        CheckPreregCodeParam param = new CheckPreregCodeParam();
        param.code = reqPreRegisterCode._code;

        UriData uri = ClientResource.GetUri("/players/{0}/checkPromotionCode", _accountClData._playerId);
        ClientResource.Post(uri, param, (Response res) =>
        {
            CheckPreregCodeResult result = JsonFx.Json.JsonReader.Deserialize<CheckPreregCodeResult>(res.recvString);

            // Changes are applied only when the error is 0.
            if (result.error == 0)
            {
                UpdateUnifiedChanged(result.uc);
            }

            ClCvEventMgr.SendInputCodeEvent(null);
            ClCvEventMgr.SendResPreRegisterCodeEvent(new ClCvEventMgr.ResPreRegisterCodeEventArgs(result.error));
        });
    }
    #endregion

    /// <summary>
    /// True when at least one notice message exists; null or empty gives false.
    /// </summary>
    public bool IsNoticeMsgOn()
    {
        bool status = false;

        if( _noticeMsgs != null && 0 < _noticeMsgs.Count )
        {
            status = true;
        }

        return status;
    }

    /// <summary>
    /// Picks the reward for the next attendance from the calendar, using attendCnt as the index
    /// into rewards.
    /// </summary>
    private void SetTomorrowRewardWithCalendar()
    {
        bool calendarNull = _attendCalendar == null;
        if (calendarNull)
        {
            _tomorrowReward = null;
            return;
        }

        // A null reward list, or attendCnt of -1, clears the reward.
        bool existReward = _attendCalendar.rewards != null && _attendCalendar.attendCnt != -1;
        if (existReward)
        {
            int attendCount = _attendCalendar.attendCnt;
            // For example, attendCnt 3 with seven rewards selects rewards[3]. When attendCnt is at
            // or beyond the list length, the previous _tomorrowReward is kept.
            if (attendCount < _attendCalendar.rewards.Count)
            {
                RewardQuantity reward = _attendCalendar.rewards[attendCount];
                _tomorrowReward = reward;
            }
        }
        else
        {
            _tomorrowReward = null;
        }
    }


}
