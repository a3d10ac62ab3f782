/*
 * Plain serializable snapshots for resuming in-game play. InGameScene.MakeInGameSaveData fills
 * InGameSaveData, and MissionAcquiredItemData.Init reads its coin and card id lists back. The two
 * battle classes hold current and maximum guts, the card set index, a buff flag and friend lists,
 * and the mission variant adds round progress, state and rewards.
 */
using System.Collections.Generic;

[System.Serializable]
public class InGameSaveData
{
    public int _missionLv;
    public long _coin;
    public int _conquestValue;
    public List<int> _kaizinCardIdList;
    public List<int> _partsCardIdList;
    public List<int> _dnaCodeDbIdList;
    public int _accSpinCount;
    /// <summary>
    /// SaveAcdBattle sets this together with _cmSlotPatternDbId, the opponent list and the two cm
    /// coin fields. The other save paths clear the flag and leave the opponent list null.
    /// </summary>
    public bool _isAcdBattle;
    public int _cmSlotPatternDbId;
    public List<BattleKaizinCardData> _opponentBattleKaizinCardDataList;
    public long _cmResultCoin;
    public long _cmPaneltyCoin;
    public bool _isMaximumMode;
    public int _maximumModeComboCount;
    public List<int> _maximumModeSlotPatternIdList;
    public long _maximumModeCoin;
    /// <summary>
    /// Holds card db ids taken from each CardDataCv._id, not the card objects themselves.
    /// </summary>
    public List<int> _maximumModeKaizinCardDbIdList;
    public List<int> _maximumModePartsCardDbIdList;
}

[System.Serializable]
public class BattleSaveData
{
    public int _opponentCurGuts;
    public int _userCurGuts;
    public int _userMaxGuts;
    public int _userKaizinCardSetIndex;
    public bool _isActiveBattleBuffItem;
    public List<Entity.BattlePlayer> _friendInfoList;
}

[System.Serializable]
public class BattleMissionSaveData
{
    public int _opponentCurGuts;
    public int _userCurGuts;
    public int _userMaxGuts;
    public int _userKaizinCardSetIndex;
    public bool _isActiveBattleBuffItem;
    public int _curRoundIndex;
    public int _maxRoundCount;
    public BattleMissionState _battleMissionState;
    public bool _isRewardAgain;
    public List<int> _opponentDeckCurGutsList;
    public TacticsMachSlotPattern _rewardTmSlotPattern;
    public List<Entity.RewardQuantity> _battleMissionRewardList;
    public List<Entity.BattlePlayer> _friendInfoList;
}

[System.Serializable]
public class SelectCardRarityTypeSaveData
{
    public List<RarityTypeAndChecked> _rarityTypeList;
    public bool _importCalorie;
}
