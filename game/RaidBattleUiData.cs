/*
 * Battle UI data for raid battles, split by the screen that opened the battle. The abstract base
 * passes RaidBattle as the battle type and keeps the rail battle record id, the source screen and
 * the raid push flag. Each subclass passes its own source, MissionUi or RaidSceneUi, and
 * RaidBattleUiCtrl branches on that value when leaving the battle.
 */
using System.Collections.Generic;
using UnityEngine;

public abstract class RaidBattleUiData : BattleUiData
{
    public RaidBattleUiData(BattleKaizinCardDeckData userBattleKaizinCardDeckData,
        BattleKaizinCardDeckData opponentBattleKaizinCardDeckData,
        List<ActionCvData> buffCvDataList, int railBattleDbId, UiId prevUiId,
        float allOutAttackValue, bool receivedRaidPush
    ) : base(BattleType.RaidBattle, userBattleKaizinCardDeckData, opponentBattleKaizinCardDeckData, buffCvDataList, allOutAttackValue)
    {
        _railBattleDbId = railBattleDbId;
        _prevUiId = prevUiId;
        _receivedRaidPush = receivedRaidPush;

    }

    public int _railBattleDbId;
    public UiId _prevUiId;
    /// <summary>
    /// Settable only from subclasses; the mission variant exposes UpdateReceivedRaidPush, while the
    /// raid variant has no way to change it after construction.
    /// </summary>
    public bool _receivedRaidPush { get; protected set; }
}

public class RaidBattleUiDataFromMission : RaidBattleUiData
{
    public RaidBattleUiDataFromMission(BattleKaizinCardDeckData userBattleKaizinCardDeckData,
        BattleKaizinCardDeckData opponentBattleKaizinCardDeckData, 
        List<ActionCvData> buffCvDataList, int railBattleDbId, int missionId,
        int missionLv,
        float allOutAttackValue, bool receivedRaidPush,
        MissionRaidEnterType missionRaidEnterType
    ) : base(userBattleKaizinCardDeckData, opponentBattleKaizinCardDeckData, buffCvDataList, railBattleDbId, UiId.MissionUi, allOutAttackValue, receivedRaidPush)
    {
        _missionId = missionId;
        _missionLv = missionLv;
        _missionRaidEnterType = missionRaidEnterType;
    }

    /// <summary>
    /// RaidBattleUiCtrl reads this to build the MissionUiData it returns with.
    /// </summary>
    public int _missionId;
    public int _missionLv;
    public MissionRaidEnterType _missionRaidEnterType;

    public void UpdateReceivedRaidPush( bool receivedRaidPush )
    {
        _receivedRaidPush = receivedRaidPush;
    }
}

public class RaidBattleUiDataFromRaid : RaidBattleUiData
{
    public RaidBattleUiDataFromRaid(BattleKaizinCardDeckData userBattleKaizinCardDeckData,
        BattleKaizinCardDeckData opponentBattleKaizinCardDeckData,
        List<ActionCvData> buffCvDataList, int railBattleDbId,
        RaidRoomSimpleCvData raidRoomSimpleCvData, RaidRoomDetailCvData raidRoomDetailCvData,
        float allOutAttackValue, bool receivedRaidPush
    )
        : base(userBattleKaizinCardDeckData, opponentBattleKaizinCardDeckData, buffCvDataList, railBattleDbId, UiId.RaidSceneUi, allOutAttackValue, receivedRaidPush)
    {
        _raidRoomSimpleCvData = raidRoomSimpleCvData;
        _raidRoomDetailCvData = raidRoomDetailCvData;
    }
    /// <summary>
    /// Raid room summary and detail, set only by the constructor.
    /// </summary>
    public RaidRoomSimpleCvData _raidRoomSimpleCvData { get; private set; }
    public RaidRoomDetailCvData _raidRoomDetailCvData { get; private set; }
}
