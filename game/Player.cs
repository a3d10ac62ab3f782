/*
 * Keeps the client-side copy of the player's stats and drives time-based energy recovery. Player
 * receives full snapshots through UpdatePlayerSvData and partial updates through the Update*
 * methods, which take the `now` value of the server's change objects and skip nulls. It also
 * applies local changes such as consuming, recovering, earning and spending, and clamps them to
 * their limits. RecoveryMgr stores when each energy pool last changed and turns the elapsed server
 * time into whole recovered units. Its timestamps are static, so they are shared by every
 * RecoveryMgr instance. The two classes call each other: Player tells RecoveryMgr before it
 * consumes energy, and RecoveryMgr pushes recovered units back into Player.
 */
using static Entity;
using JsonFx.Json;
using System;
using System.Collections.Generic;

public class Player
{
    public ClientLogic _clientLogic;
    public int _leaderId = -1;
    public CostumeManager _costumeMgr = new CostumeManager();
    public Player(ClientLogic clientLogic)
    {
        _completedMissions = new List<long>();
        _clientLogic = clientLogic;
    }

    // ここから下が通常パラメータ
    public long _id { get; private set; }                        // プレイヤーID
    public string _accountId { get; private set; }               // アカウント紐付け用ユニークID
    public KaizinType _kaizinType { get; private set; }          // 外人IDに関する情報
    public string _name { get; private set; }                    // 名前
    public int _exp { get; set; }                              // 経験値
    public int _curEnergy { get; set; }                        // 現在のエナジー
    public int _maxEnergy { get; set; }                        // 最大エナジー
    public int _offensePower { get; private set; }                // 攻撃力
    public int _defensePower { get; private set; }                // 防御力
    public int _battleCost { get; set; }                       // 派閥消費コスト
    public int _curBattleEnergy { get; set; }                  // 現在の戦闘エナジー
    public int _extraBattleEnergy { get; set; }                // 授かった戦闘エナジー
    public int _conspiracyPoint { get; set; }                  // 表の派閥ポイント
    public int _eventGachaEventNo { get; set; }// イベントガチャ回数
    public long _money { get; set; }                             // 資金
    public int _empirePoint { get; private set; }                 // EC
    public List<long> _equippedItems { get; private set; }       // 装備中のアイテム一覧
    public int _areaId { get; private set; }                      // 現在開放済みの最大エリアID
    public List<long> _completedMissions { get; private set; }   // クリア済みミッションID
    public int _maxNormalItems { get; private set; }              // 所持出来る通常アイテムの上限
    public int _agitDbId { get; private set; }                    // うらなり・アジトのパターン用DBID
    public int _costumeDbId { get; private set; }                 // うらなりの服・ID
    public string _greetingMsg { get; private set; }              // あいさつメッセージ
    public int _hiramekiPnt { get; private set; }                 // ひらめきPOINT
    public string _countryCode { get; private set; }             // 地域コード
    /// <summary>
    /// Looked up from the level table on every read using the current exp, so it changes as soon as
    /// exp changes.
    /// </summary>
    public float _kaizinTypeMul
    {
        get
        {
            var levelDataDb = LevelDbMgr.Instance.GetLevelDataDb(_exp);
            return levelDataDb.kaizinTypeMul;
        }
    }

    // 初期化済み
    public bool _isInitialized { get; private set; }

    #region プレイヤ起動時の初期化に関係する処理
    /// <summary>
    /// UpdatePlayerSvData runs before the costume manager is initialised with the leader ID, and
    /// the initialised flag is set only after both steps finish.
    /// </summary>
    public void Init(int leaderId, UnifiedStatus unifiedStatus)
    {
        _leaderId = leaderId;
        UpdatePlayerSvData(unifiedStatus.player);
        _costumeMgr.Init(_leaderId);
        _isInitialized = true;
    }
    #endregion
    /// <summary>
    /// Overwrites every server-backed field from the snapshot, including the private gacha ticket
    /// counters. It does not touch the leader ID, the costume manager or the initialised flag.
    /// </summary>
    public void UpdatePlayerSvData(Entity.Player entityPlayer)
    {
        _id = entityPlayer.id;
        _accountId = entityPlayer.accountId;
        _kaizinType = KaizinTypeDbMgr.GetKaizinType(entityPlayer.kaizinType);
        _name = entityPlayer.name;
        _exp = entityPlayer.exp;
        _curEnergy = entityPlayer.energy;
        _maxEnergy = entityPlayer.maxEnergy;
        _battleCost = entityPlayer.battleCost;
        _curBattleEnergy = entityPlayer.battleEnergy;
        _extraBattleEnergy = entityPlayer.extraBattleEnergy;
        _offensePower = entityPlayer.ofsPower;
        _defensePower = entityPlayer.dfsPower;
        _conspiracyPoint = entityPlayer.cspPnt;
        _gachaTicket = entityPlayer.gachaTicket;
        _kzTypeGachaTicket = entityPlayer.racialGachaTicket;
        _eventGachaTicket = entityPlayer.eventGachaTicket;
        _eventGachaEventNo = entityPlayer.eventGachaEventNo;
        _money = entityPlayer.money;
        _empirePoint = entityPlayer.ec;
        _hiramekiPnt = entityPlayer.hiramekiPnt;
        _areaId = entityPlayer.areaId;
        _maxNormalItems = entityPlayer.maxNormalItems;
        _agitDbId = entityPlayer.agitId;
        _costumeDbId = entityPlayer.costumeId;
        _greetingMsg = entityPlayer.greeting;
        _equippedItems = entityPlayer.equippedItems;
        _countryCode = entityPlayer.countryCode;
    }
    public void UpdateServerSync(TimeSyncValues timeSyncValues)
    {
        // Energy values are replaced only when the server marks them for syncing. A null argument
        // or an unset flag leaves all four values unchanged.
        if (timeSyncValues != null && timeSyncValues.syncEnergyValues)
        {
            _curEnergy = timeSyncValues.energy;
            _maxEnergy = timeSyncValues.maxEnergy;
            _curBattleEnergy = timeSyncValues.battleEnergy;
            _extraBattleEnergy = timeSyncValues.extraBattleEnergy;
        }
    }
    public void UpdateHiramekiPnt(IntChanged hiramekiPnt)
    {
        if (hiramekiPnt != null)
        {
            _hiramekiPnt = hiramekiPnt.now;
            // A positive delta triggers a notification carrying the gained amount. A zero or
            // negative change only updates the stored value.
            if (hiramekiPnt.delta > 0)
            {
                var args = new ClCvEventMgr.NotifyMsgEventArgs(NotifyMsgType.AcquiredNewSecretTicket, hiramekiPnt.delta);
                ClCvEventMgr.SendNotifyMsgEvent(args);
            }
        }
    }
    public void UpdateConspiracyPnt(IntChanged conspiracyPnt)
    {
        if (conspiracyPnt != null)
        {
            _conspiracyPoint = conspiracyPnt.now;
        }
    }
    public void UpdateBattleCost(IntChanged battleCost)
    {
        if (battleCost != null)
        {
            _battleCost = battleCost.now;
        }
    }
    public void UpdateEnergy(TimedIntChanged energy)
    {
        if (energy != null)
        {
            _curEnergy = energy.now;
            // The server's refresh time is passed to the recovery manager, which resets its energy
            // clock and may add units that have recovered since then.
            _clientLogic._recoveryMgr.UpdateServerSync(energy, null);
        }
    }
    public void UpdateMaxEnergy(IntChanged maxEnergy)
    {
        if (maxEnergy != null)
        {
            _maxEnergy = maxEnergy.now;
        }
    }

    // プレイヤエネルギー関連
    public void ConsumeEnergy(int energy)
    {
        // The recovery manager is called before the subtraction, so its "energy is full" check
        // sees the pre-consumption value and can restart the recovery clock at this moment.
        _clientLogic._recoveryMgr.HandleConsumeEnergy();
        _curEnergy -= energy;
        if (_curEnergy < 0) _curEnergy = 0;
    }
    public void RecoverEnergy(int energy)
    {
        _curEnergy += energy;
        // Clamped to the current maximum, e.g. 18 + 5 with a maximum of 20 gives 20.
        if (_curEnergy > _maxEnergy) _curEnergy = _maxEnergy;
    }
    public void RecoverAllEnergy()
    {
        _curEnergy = _maxEnergy;
    }
    public bool IsMaxEnergy()
    {
        // True only on exact equality, so a value above the maximum counts as not full.
        return (_curEnergy == _maxEnergy);
    }
    public int GetMaxEnergy()
    {
        return _maxEnergy;
    }

    // プレイヤ戦闘エネルギー関連
    public void ConsumeBattleEnergy(int battleEnergy)
    {
        // The extra pool is drawn first, and only that pool is reduced. For example, with 1 extra
        // and a cost of 3, the extra pool drops to 0 and the current battle energy stays
        // unchanged.
        if (_extraBattleEnergy > 0)
        {
            _clientLogic._recoveryMgr.HandleConsumeBattleEnergy();
            _extraBattleEnergy -= battleEnergy;
            if (_extraBattleEnergy < 0) _extraBattleEnergy = 0;
        }
        else
        {
            _clientLogic._recoveryMgr.HandleConsumeBattleEnergy();
            _curBattleEnergy -= battleEnergy;
            if (_curBattleEnergy < 0) _curBattleEnergy = 0;
        }

        // The recorded action carries the cost and the current battle energy after the deduction.
        ClientActionData data = new ConsumeBeActionData(battleEnergy, _curBattleEnergy);
        ClientActionRecorder.RecordClientAction(data);
    }
    public void RecoverBattleEnergy(int battleEnergy)
    {
        _curBattleEnergy += battleEnergy;
        // Battle energy is capped at 5 here and in the other battle-energy checks of this file.
        if (_curBattleEnergy > 5) _curBattleEnergy = 5;
    }
    public bool IsMaxBattleEnergy()
    {
        return (_curBattleEnergy >= 5);
    }
    public void UpdateBattleEnergy(TimedIntChanged battleEnergy, IntChanged extraBattleEnergy)
    {
        if (battleEnergy != null)
        {
            _curBattleEnergy = battleEnergy.now;
            // The battle-energy refresh time goes to the recovery manager. The energy slot is
            // null, so that clock is left alone.
            _clientLogic._recoveryMgr.UpdateServerSync(null, battleEnergy);
        }
        if (extraBattleEnergy != null)
        {
            _extraBattleEnergy = extraBattleEnergy.now;
        }
    }

    // 金銭
    public void UpdateEc(IntChanged ec)
    {
        if (ec != null)
        {
            _empirePoint = ec.now;
        }
    }

    public void UpdateEc(int empirePoint)
    {
        // Zero or negative values are ignored, so this overload cannot reset the points to 0.
        if (empirePoint > 0)
        {
            _empirePoint = empirePoint;
        }
    }

    public void EarnEmpirePoint(int empirePoint)
    {
        _empirePoint += empirePoint;
    }
    public void SpendEmpirePoint(int empirePoint)
    {
        _empirePoint -= empirePoint;
        if (_empirePoint < 0) _empirePoint = 0;
    }

    public int GetGachaTicket(int gachaId)
    {
        int ticket = 0;

        // All three racial gacha IDs share one ticket counter. Any ID not listed here returns 0.
        switch (gachaId)
        {
            case CommonDefine.GachaId.SpecialGacha:
                ticket = _gachaTicket;
                break;

            case CommonDefine.GachaId.RacialGacha0:
            case CommonDefine.GachaId.RacialGacha1:
            case CommonDefine.GachaId.RacialGacha2:
                ticket = _kzTypeGachaTicket;
                break;

            case CommonDefine.GachaId.EventGacha:
                ticket = _eventGachaTicket;
                break;
        }

        return ticket;
    }

    private int _gachaTicket;
    private int _kzTypeGachaTicket;
    private int _eventGachaTicket;

    public void UpdateGachaTicket(IntChanged gachaTicket, IntChanged racialGachaTicket, EventGachaTicketChanged eventGachaTicket)
    {
        if (gachaTicket != null)
        {
            _gachaTicket = gachaTicket.now;
        }
        if (racialGachaTicket != null)
        {
            _kzTypeGachaTicket = racialGachaTicket.now;
        }
        // An event ticket change also replaces the event number, so the count is always paired
        // with the event it belongs to.
        if (eventGachaTicket != null)
        {
            _eventGachaEventNo = eventGachaTicket.eventNo;
            _eventGachaTicket = eventGachaTicket.now;
        }
    }

    public void UpdateEventGachaTicket(int eventGachaTicket, int eventGachaEventNo)
    {
        _eventGachaTicket = eventGachaTicket;
        _eventGachaEventNo = eventGachaEventNo;
    }

    public void EarnMoney(long money)
    {
        _money += money;
    }
    public void SpendMoney(long money)
    {
        _money -= money;
        if (_money < 0) _money = 0;
    }
    public void UpdateMoney(LongChanged money)
    {
        if (money != null)
        {
            _money = money.now;
        }
    }

    public void AddExp(int exp)
    {
        // Exp is capped at the table's maximum accumulated exp. The costume manager still receives
        // the full amount passed in, even when the cap cuts it.
        _exp += exp;

        int maxExp = LevelDbMgr.Instance.GetMaxAccExp();

        if (_exp > maxExp)
        {
            _exp = maxExp;
        }

        _costumeMgr.AddExp(exp);
    }
    public void UpdateExp(IntChanged exp)
    {
        if (exp != null)
        {
            // The delta is measured against the old value before any clamping. For example, old
            // 100 and server 150 give the costume manager 50.
            int deltaExp = exp.now - _exp;
            _exp = exp.now;


            int maxExp = LevelDbMgr.Instance.GetMaxAccExp();

            if (_exp > maxExp)
            {
                _exp = maxExp;
            }

            _costumeMgr.AddExp(deltaExp);
        }
    }

    public void UpdateGreetingMsg(String msg)
    {
        _greetingMsg = msg;
    }

    public int GetCurLv()
    {
        return LevelDbMgr.Instance.GetLv(_exp);
    }
    public bool IsBeginner()
    {
        int curLv = GetCurLv();
        // Compares the level derived from exp with thresholds held by ClientLogic. Both bounds are
        // inclusive.
        return curLv <= _clientLogic._beginnerLv;
    }
    public bool CanUseAutoControl()
    {
        int curLv = GetCurLv();
        return curLv >= _clientLogic._autoControlLv;
    }

    public LeaderDataCv GetLeaderDataCv()
    {
        Costume costume = _costumeMgr.GetEquipCostume();
        int offensePower = GetTotalOffensePower();
        int defensePower = GetTotalDefensePower();
        LeaderDataCv leaderDataCv = new LeaderDataCv(_leaderId, _name, _exp, costume._id, _clientLogic._agitMgr._equipAgitId, offensePower, defensePower, _countryCode);
        return leaderDataCv;
    }

    // 攻防力 == カード攻防力 + 衣装攻防力
    public int GetTotalOffensePower()
    {
        var cardDataCl = _clientLogic._partsCardMgr.GetPartsCardDataCl();
        var costumeDataCl = _costumeMgr.GetCostumeDataCl();
        // Each total is the parts-card value plus the equipped costume's value, recomputed on
        // every call.
        int totalOffensePower = cardDataCl._offensePower + costumeDataCl._offensePower;

        return totalOffensePower;
    }
    public int GetTotalDefensePower()
    {
        var cardDataCl = _clientLogic._partsCardMgr.GetPartsCardDataCl();
        var costumeDataCl = _costumeMgr.GetCostumeDataCl();
        int totalDefensePower = cardDataCl._defensePower + costumeDataCl._defensePower;

        return totalDefensePower;
    }

    public AgitDataCv GetAgitDataCv()
    {
        Agit targetAgit = _clientLogic._agitMgr.GetEquipAgit();
        AgitDataCv agitDataCv = new AgitDataCv(targetAgit._id, targetAgit.IsEquipped(), targetAgit._acquiredTime);
        return agitDataCv;
    }

    // TopMenuUiDataCv
    public TopMenuUiDataCv GetTopMenuUiCvData()
    {
        // UserDataCv
        UserDataCv userDataCv = new UserDataCv(_name, _empirePoint, _money, _curEnergy, _maxEnergy, _exp, _leaderId, _agitDbId, _costumeDbId);
        // KaizinCardCount
        int kaizinCardCount = _clientLogic._kaizinCardMgr.GetKaizinCardCount();
        // TopMenuUiDataCv
        TopMenuUiDataCv topMenuUiDataCv = new TopMenuUiDataCv(userDataCv, kaizinCardCount);

        return topMenuUiDataCv;
    }

    public LeaderInfoCvData GetLeaderInfoCvData()
    {
        Dictionary<PartsCategory, PartsCardDataCv> partsCardDataCvDic = new Dictionary<PartsCategory, PartsCardDataCv>();
        _clientLogic._partsCardMgr.GetPartsCardDataCvDic(partsCardDataCvDic);

        Costume costume = _costumeMgr.GetEquipCostume();
        CostumeDataCv costumeDataCv = costume.GetCostumeDataCv();

        AgitDataCv agitDataCv = GetAgitDataCv();

        // この引数の順序そのままにしないと動かない
        LeaderInfoCvData leaderInfoCvData = new LeaderInfoCvData(
            agitDataCv, _kaizinType, _name, _exp,
            0, 0, 0, _clientLogic._accountClData._playerId,
            _clientLogic._friendMgr._curFriendCount,
            costumeDataCv, null, GetTotalOffensePower(), GetTotalDefensePower(), _curEnergy, _maxEnergy, partsCardDataCvDic, _greetingMsg, _countryCode
        );

        return leaderInfoCvData;
    }

    public int GetEquipSlotIndex(long itemId)
    {
        int index = -1;
        if (_equippedItems != null)
        {
            // Returns -1 when the equipped list is null or does not contain the ID.
            index = _equippedItems.FindIndex((tempItemId) => { return tempItemId == itemId; });
        }

        return index;
    }

    public void UpdateCountryCode(string countryCode)
    {
        _countryCode = countryCode;
    }

    public void UpdateInitialized(bool isInitialized)
    {
        _isInitialized = isInitialized;
    }
}

/// <summary>
/// Turns elapsed server time into whole recovered energy units. The static timestamps mark the
/// start of the current partial recovery step.
/// </summary>
public class RecoveryMgr
{
    private Player _player;
    private static DateTime _recentEnergyChangeDateTime;
    private static DateTime _recentBattleEnergyChangeDateTime;

    #region ここから下はパブリック関数
    public RecoveryMgr(Player player)
    {
        _player = player;
    }

    /// <summary>
    /// Resets both clocks from the snapshot's refresh times, then applies any units recovered since
    /// those times.
    /// </summary>
    public void Update(Entity.Player entityPlayer)
    {
        _recentEnergyChangeDateTime = CommonFunc.ConvertServerTimeStampToDateTime(entityPlayer.energyRefTime);
        _recentBattleEnergyChangeDateTime = CommonFunc.ConvertServerTimeStampToDateTime(entityPlayer.battleEnergyRefTime);

        RecoverEnergy();
        RecoverBattleEnergy();
    }

    public void UpdateServerSync(TimedIntChanged energy, TimedIntChanged battleEnergy)
    {
        if (energy != null)
        {
            _recentEnergyChangeDateTime = CommonFunc.ConvertServerTimeStampToDateTime(energy.refTime);
            RecoverEnergy();
        }
        if (battleEnergy != null)
        {
            _recentBattleEnergyChangeDateTime = CommonFunc.ConvertServerTimeStampToDateTime(battleEnergy.refTime);
            RecoverBattleEnergy();
        }
    }

    public void UpdateServerSync(long energyRefTime, long battleEnergyRefTime)
    {
        _recentEnergyChangeDateTime = CommonFunc.ConvertServerTimeStampToDateTime(energyRefTime);
        _recentBattleEnergyChangeDateTime = CommonFunc.ConvertServerTimeStampToDateTime(battleEnergyRefTime);

        RecoverEnergy();
        RecoverBattleEnergy();
    }

    public void ChangeBattleEnergy(TimedIntChanged battleEnergy, IntChanged extraBattleEnergy)
    {
        if (battleEnergy != null || extraBattleEnergy != null)
        {
            _player.UpdateBattleEnergy(battleEnergy, extraBattleEnergy);
        }
        else 
        {
            // With no server change, this only clamps battle energy above 5 down to 5.
            if (_player._curBattleEnergy >= 5) _player._curBattleEnergy = 5;
        }
    }

    public void HandleConsumeEnergy()
    {
        // The clock restarts at consumption only when energy was full, because no recovery time
        // has been running while the pool was at its maximum.
        if (_player._curEnergy == _player._maxEnergy)
        {
            DateTime currentServerDateTime = TimeMgr.GetCurServerDateTime();
            _recentEnergyChangeDateTime = currentServerDateTime;
        }
    }

    public void HandleConsumeBattleEnergy()
    {
        if (_player._curBattleEnergy >= 5)
        {
            DateTime currentServerDateTime = TimeMgr.GetCurServerDateTime();
            _recentBattleEnergyChangeDateTime = currentServerDateTime;
        }
    }

    public void RecoverEnergy() 
    {
        DateTime interpolateDateTime = TimeMgr.GetCurServerDateTime();
        TimeSpan timeSpanInterval = interpolateDateTime - _recentEnergyChangeDateTime;
        // Whole units are the elapsed milliseconds divided by the step time, rounded down. For
        // example, 150000 ms elapsed with a 60000 ms step gives 2 units.
        int recoverEnergy = (int)Math.Floor(timeSpanInterval.TotalMilliseconds / _player._clientLogic._energyStepTime);

        if (recoverEnergy >= 1)
        {
            _player.RecoverEnergy(recoverEnergy);

            // The leftover of the division is kept so partial progress is not lost. In the example
            // above, 30000 ms remain, so the clock is set 30 s before now and the next unit
            // arrives 30 s later.
            double remainderTimeSpanMsec = (timeSpanInterval.TotalMilliseconds % _player._clientLogic._energyStepTime);
            TimeSpan remainderTimeSpan = System.TimeSpan.FromMilliseconds(remainderTimeSpanMsec);
            _recentEnergyChangeDateTime = interpolateDateTime.Subtract(remainderTimeSpan);

            // The top menu is refreshed only when at least one unit was recovered.
            _player._clientLogic.SendResTopMenuDataCvEvent();
        }
    }

    public void RecoverBattleEnergy()
    {
        DateTime interpolateDateTime = TimeMgr.GetCurServerDateTime();
        TimeSpan timeSpanInterval = interpolateDateTime - _recentBattleEnergyChangeDateTime;
        // Same rounding-down and remainder handling as energy recovery, using the battle-energy
        // step time. Player caps the added units at 5.
        int recoverBattleEnergy = (int)Math.Floor(timeSpanInterval.TotalMilliseconds / _player._clientLogic._battleEnergyStepTime);

        if (recoverBattleEnergy >= 1)
        {
            _player.RecoverBattleEnergy(recoverBattleEnergy);

            double remainderTimeSpanMsec = (timeSpanInterval.TotalMilliseconds % _player._clientLogic._battleEnergyStepTime);
            TimeSpan remainderTimeSpan = System.TimeSpan.FromMilliseconds(remainderTimeSpanMsec);
            _recentBattleEnergyChangeDateTime = interpolateDateTime.Subtract(remainderTimeSpan);

            _player._clientLogic.SendResTopMenuDataCvEvent();
        }
    }
    #endregion

    public TimeSpan GetRemainingTimeToRecoverEnergy()
    {
        TimeSpan timeSpanInterval = System.TimeSpan.FromMilliseconds(_player._clientLogic._energyStepTime);
        DateTime currentServerDateTime = TimeMgr.GetCurServerDateTime();
        TimeSpan elapsedTimeFromPrevious = currentServerDateTime - _recentEnergyChangeDateTime;

        // The step length minus the time since the clock's mark. It becomes negative when more
        // than one step has passed since the last recovery was applied.
        TimeSpan remainingTimeToRecoverEnergy = timeSpanInterval - elapsedTimeFromPrevious;

        return remainingTimeToRecoverEnergy;
    }

    public TimeSpan GetRemainingTimeToRecoverBattleEnergy()
    {
        TimeSpan timeSpanInterval = System.TimeSpan.FromMilliseconds(_player._clientLogic._battleEnergyStepTime);
        DateTime currentServerDateTime = TimeMgr.GetCurServerDateTime();
        TimeSpan elapsedTimeFromPrevious = currentServerDateTime - _recentBattleEnergyChangeDateTime;

        // Counts from the battle-energy clock in the same way, so it also goes negative after more
        // than one step without a recovery call.
        TimeSpan remainingTimeToRecoverBattleEnergy = timeSpanInterval - elapsedTimeFromPrevious;

        return remainingTimeToRecoverBattleEnergy;
    }
}
