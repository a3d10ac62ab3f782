/*
 * Holds the inputs for opening the mission UI: the mission, the UI it came from, and optional
 * battle result, coin change, raid push and maximum mode details. The auto control type is read
 * from saved data each time an instance is built, so it reflects the setting at construction time.
 */
using UnityEngine;

public class MissionUiData : IUiData
{
    public SlotMachControlType _controlType;

    public MissionUiData(int missionId, UiId prevUiId,
                         BattleResultType battleResultType = BattleResultType.InvalidResultType,
                         long changedCoin = 0, bool receivedRaidPush = false,
                         bool isMaximumMode = false, int maximumModeComboCount = 0)
    {
        _missionId = missionId;
        _prevUiId = prevUiId;
        _battleResultType = battleResultType;
        _changedCoin = changedCoin;
        _receivedRaidPush = receivedRaidPush;
        _isMaximumMode = isMaximumMode;
        _maximumModeComboCount = maximumModeComboCount;
        _controlType = SaveMgr.LoadAutoMode();
    }

    public int _missionId { get; private set; }
    public UiId _prevUiId { get; private set; }
    public BattleResultType _battleResultType { get; private set; }
    public long _changedCoin { get; private set; }
    public bool _receivedRaidPush { get; private set; }
    public bool _isMaximumMode { get; private set; }
    public int _maximumModeComboCount { get; private set; }
    /// <summary>
    /// Unlike the other values, _pushSent can be set after construction.
    /// </summary>
    public bool _pushSent { get; set; }
}
