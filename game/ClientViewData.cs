/*
 * Defines view-side data carriers for slot animation, popups, battle results and the mission map.
 * Battle results share the BattleResultData base, and each subclass fixes its BattleType when it
 * calls the base constructor. The mission map is a tree: WorldCvData holds AreaCvData, each
 * holding StageCvData, each holding MissionCvData that wraps an entity Mission. The map and
 * strike-confirm constructors copy incoming lists into new ones, and the lookups scan those lists
 * linearly, returning null when nothing matches.
 */
using UnityEngine;
using System.Collections.Generic;
using static Entity;

/// <summary>
/// Value type pairing an animation time and a slot id with the motion parameters; assigning it
/// copies all three fields, including the nested SlotPlayData struct.
/// </summary>
public struct SlotListPlayData
{
    public float _playAnimTime;
    public long _randomSlotId;
    public SlotPlayData _slotPlayData;

    public SlotListPlayData(float playAnimTime, long randomSlotId, SlotPlayData slotPlayData)
    {
        _playAnimTime = playAnimTime;
        _randomSlotId = randomSlotId;
        _slotPlayData = slotPlayData;
    }
}

/// <summary>
/// Value type grouping five motion numbers; it has no logic, so any relation between the speed, the
/// minimum speed and the two Y positions is kept only by the code that fills it.
/// </summary>
public struct SlotPlayData
{
    public float _slotSpeed;
    public float _minSlotSpeed;
    public float _deaccel;
    public float _bottomLimitYPos;
    public float _stopYPos;

    public SlotPlayData(float slotSpeed, float minSlotSpeed, float deaccel, float bottomLimitYPos, float stopYPos)
    {
        _slotSpeed = slotSpeed;
        _minSlotSpeed = minSlotSpeed;
        _deaccel = deaccel;
        _bottomLimitYPos = bottomLimitYPos;
        _stopYPos = stopYPos;
    }
}

public class SlotUiCtrlInitData : IUiInitData
{
    /// <summary>
    /// The -1 default is always replaced, because the only constructor assigns index.
    /// </summary>
    public int _index = -1;

    public SlotUiCtrlInitData(int index)
    {
        _index = index;
    }
}

public class PopUpItemInitData : IUiInitData
{
    public int _equipSlotIndex = -1;

    public PopUpItemInitData(int equipSlotIndex)
    {
        _equipSlotIndex = equipSlotIndex; 
    }
}

/// <summary>
/// Common result fields for every battle kind; each subclass passes its own BattleType, so only
/// direct users of this class choose the type freely.
/// </summary>
public class BattleResultData
{
    public BattleType _battleType;
    public BattleResultType _resultType;
    public int _maxDamage;
    public BattleRewardData _battleRewardData;

    public BattleResultData(
        BattleType battleType,
        BattleResultType resultType,
        int maxDamage,
        BattleRewardData battleRewardData
        )
    {
        _battleType = battleType;
        _resultType = resultType;
        _maxDamage = maxDamage;
        _battleRewardData = battleRewardData;
    }
}

public class PvpBattleResultData : BattleResultData
{
    /// <summary>
    /// Holds the same value as the base _resultType, since both are set from battleResultType.
    /// </summary>
    public BattleResultType _battleResult;
    public DnaPvpBattleResultDataCv _dnaPvpBattleResultDataCv;
    public int _exp;
    public int _rankPoint;
    public int _straightWinCount;
    public int _curTotalRankPnt;
    public RewardQuantity _stepReward;
    public int _nextStepRankPnt;
    public List<RewardQuantity> _nextStepRewards;

    /// <summary>
    /// The four trailing parameters are optional; when omitted, the rank points stay 0 and the
    /// reward references stay null, so readers of _stepReward and _nextStepRewards can get null.
    /// </summary>
    public PvpBattleResultData(
        BattleResultType battleResultType,
        int maxDamage,
        BattleRewardData battleRewardData,
        DnaPvpBattleResultDataCv dnaPvpBattleResultDataCv,
        int exp,
        int rankPoint,
        int straightWinCount,
        int curTotalRankPnt = 0,
        RewardQuantity stepReward = null,
        int nextStepRankPnt = 0,
        List<RewardQuantity> nextStepRewards = null)
        : base(BattleType.PvpBattle, battleResultType, maxDamage, battleRewardData)
    {
        _battleResult = battleResultType;
        _dnaPvpBattleResultDataCv = dnaPvpBattleResultDataCv;
        _exp = exp;
        _rankPoint = rankPoint;
        _straightWinCount = straightWinCount;
        _curTotalRankPnt = curTotalRankPnt;
        _stepReward = stepReward;
        _nextStepRankPnt = nextStepRankPnt;
        _nextStepRewards = nextStepRewards;
    }
}

public class RaidBattleResultData : BattleResultData
{
    /// <summary>
    /// Setters are private and only the constructor assigns them, so outside code can't change the
    /// object once it is built.
    /// </summary>
    public SceneId _prevSceneId { get; private set; }
    public MissionRaidEnterType _raidEnterType { get; private set; }
    public long _rewardMoney { get; private set; }
    public int _rewardExp { get; private set; }
    public int _rankingPoint { get; private set; }
    public RewardQuantity _stepReward { get; private set; }
    public int _curTotalRankPnt { get; private set; }
    public int _nextStepRankPnt { get; private set; }
    public List<RewardQuantity> _nextStepRewards { get; private set; }

    /// <summary>
    /// Every argument is required here, unlike in PvpBattleResultData, and passing
    /// BattleType.RaidBattle to the base ties _battleType to this class.
    /// </summary>
    public RaidBattleResultData(
        SceneId prevSceneId,
        MissionRaidEnterType raidEnterType,
        BattleResultType resultType,
        int maxDamage,
        BattleRewardData battleRewardData,
        long rewardMoney,
        int rewardExp,
        int rankingPoint,
        RewardQuantity stepReward,
        int curTotalRankPnt,
        int nextStepRankPnt,
        List<RewardQuantity> nextStepRewards)
        : base(BattleType.RaidBattle, resultType, maxDamage, battleRewardData)
    {
        _prevSceneId = prevSceneId;
        _raidEnterType = raidEnterType;
        _rewardMoney = rewardMoney;
        _rewardExp = rewardExp;
        _rankingPoint = rankingPoint;
        _stepReward = stepReward;
        _curTotalRankPnt = curTotalRankPnt;
        _nextStepRankPnt = nextStepRankPnt;
        _nextStepRewards = nextStepRewards;
    }
}

public class EventRaidBattleResultData : BattleResultData
{
    public long _rewardMoney { get; private set; }
    public int _rewardExp { get; private set; }

    public EventRaidBattleResultData(
        BattleResultType resultType,
        int maxDamage,
        BattleRewardData battleRewardData,
        long rewardMoney,
        int rewardExp)
        : base(BattleType.EventRaidBattle, resultType, maxDamage, battleRewardData)
    {
        _rewardMoney = rewardMoney;
        _rewardExp = rewardExp;
    }
}

public class BattleMissionBattleResultData : BattleResultData
{
    /// <summary>
    /// Round index and count are stored exactly as passed, with no range check in this class.
    /// </summary>
    public int _curRoundIndex { get; private set; }
    public int _maxRoundCount { get; private set; }
    public BattleMissionState _battleMissionState { get; private set; }

    public BattleMissionBattleResultData(
        BattleResultType resultType,
        int maxDamage,
        BattleRewardData battleRewardData,
        int curRoundIndex,
        int maxRoundCount,
        BattleMissionState battleMissionState)
        : base(BattleType.BattleMissionBattle, resultType, maxDamage, battleRewardData)
    {
        _curRoundIndex = curRoundIndex;
        _maxRoundCount = maxRoundCount;
        _battleMissionState = battleMissionState;
    }
}

// ユーザー操作はKaizinCardの値は変更しない前提とする
public struct StrikeConfirmDataCv
{
    public int _kaizinDnaCodeId;
    public long _leaderId;
    public string _leaderName;
    public int _leaderLv;
    public List<KaizinCard> _kaizinCardList;

    public StrikeConfirmDataCv(int kaizinDnaCodeId,
        long leaderId,
        string leaderName,
        int leaderLv,
        List<KaizinCard> kaizinCardList)
    {
        _kaizinDnaCodeId = kaizinDnaCodeId;
        _leaderId = leaderId;
        _leaderName = leaderName;
        _leaderLv = leaderLv;

        // A fresh list is built and filled, so later adds or removes on the caller's list don't
        // change this one; the cards are added as they are, not cloned, and a null list makes
        // AddRange throw.
        _kaizinCardList = new List<KaizinCard>();
        _kaizinCardList.AddRange(kaizinCardList);
    }
}

public class PopUpUiData
{
    /// <summary>
    /// Both values are fixed at construction; isCloseAfterDelayTime is false unless given.
    /// </summary>
    public PopUpUiData(UiId uiId, bool isCloseAfterDelayTime = false)
    {
        _uiId = uiId;
        _isCloseAfterDelayTime = isCloseAfterDelayTime;
    }

    public UiId _uiId { get; private set; }
    public bool _isCloseAfterDelayTime { get; private set; }
}

// 画面Cv用
public class CardDataCv
{
    public CardType _type;
    public int _id;
    public bool _isNewCard;


    public CardDataCv(CardType type, int id, bool isNewCard = false)
    {
        _type = type;
        _id = id;
        _isNewCard = isNewCard;
    }

    /// <summary>
    /// Takes only type and id from the drop item; _isNewCard keeps its default of false.
    /// </summary>
    public CardDataCv(DropItemData dropItemData)
    {
        _type = dropItemData._type;
        _id = dropItemData._id;
    }
}

public class WorldCvData
{
    public List<AreaCvData> _areaCvDataList { get; private set; }

    public WorldCvData(List<AreaCvData> areaCvDataList)
    {
        // Copies the area list so the caller's list can change afterward without affecting this
        // world; a null argument makes AddRange throw.
        _areaCvDataList = new List<AreaCvData>();
        _areaCvDataList.AddRange(areaCvDataList);
    }
}

public class AreaCvData
{
    private MissionArea _missionArea;

    public AreaCvData(MissionArea missionArea, List<StageCvData> stageCvDataList)
    {
        _missionArea = missionArea;

        // Reads heroes at indices 0 to 3 (HeroCountInAreaInfoUi) and casts each value to
        // HeroClearState; entries past index 3 are ignored, and fewer than four make the indexing
        // throw.
        _heroClearStateList = new HeroClearState[ClientViewDefine.HeroCountInAreaInfoUi];
        for (int tempIndex = 0; tempIndex < ClientViewDefine.HeroCountInAreaInfoUi; tempIndex++)
        {
            _heroClearStateList[tempIndex] = (HeroClearState)missionArea.heroes[tempIndex];
        }

        _stageCvDataList = new List<StageCvData>();
        _stageCvDataList.AddRange(stageCvDataList);
    }

    public int _areaDbId
    {
        get { return _missionArea.id; }
    }

    public List<StageCvData> _stageCvDataList { get; private set; }
    public HeroClearState[] _heroClearStateList { get; private set; }

    /// <summary>
    /// Linear search by _stageDbId; returns the first matching stage, or null when none matches, so
    /// callers need a null check.
    /// </summary>
    public StageCvData GetStageCvData(int stageDbId)
    {
        StageCvData stageCvData = null;
        int stageDataIndex = _stageCvDataList.FindIndex((StageCvData tempStageCvData) => 
        {
            return tempStageCvData._stageDbId == stageDbId;
        });

        if (stageDataIndex != -1)
        {
            stageCvData = _stageCvDataList[stageDataIndex];
        }

        return stageCvData;
    }

    public bool IsAllStageCleared()
    {
        bool isAllStageCleared = false;
        return isAllStageCleared;
    }
}

public class StageCvData
{
    private List<MissionCvData> _missionCvDataList;

    // カード数を超えた箇所には@-1（なし）を格納！
    public int[] _targetCardStateList = new int[ClientViewDefine.MaxTargetCardCount];

    /// <summary>
    /// The field initializer has already allocated the four-slot array before this body runs, so
    /// the loop below only fills it.
    /// </summary>
    public StageCvData(MissionStage missionStage, List<MissionCvData> missionCvDataList)
    {
        _missionStage = missionStage;

        // Copies up to four card values in order and pads the rest; for example cards [12, 7] give
        // [12, 7, -1, -1], while a six-card stage keeps only its first four.
        for (int tempIndex = 0; tempIndex < _targetCardStateList.Length; tempIndex++)
        {
            if (tempIndex < missionStage.cards.Count)
            {
                _targetCardStateList[tempIndex] = missionStage.cards[tempIndex];    
            }
            else
            {
                _targetCardStateList[tempIndex] = -1;    
            }
        }

        _missionCvDataList = new List<MissionCvData>();
        _missionCvDataList.AddRange(missionCvDataList);
    }

    public int _stageDbId
    {
        get { return _missionStage.id; }
    }

    public MissionStage _missionStage { get; private set; }

    /// <summary>
    /// Same linear search as AreaCvData.GetStageCvData, keyed on the mission id; returns null when
    /// missionDbId is not in this stage's list.
    /// </summary>
    public MissionCvData GetMissionCvData(int missionDbId)
    {
        MissionCvData missionCvData = null;
        int missionDataIndex = _missionCvDataList.FindIndex((MissionCvData tempMissionCvData) => 
        {
            return tempMissionCvData._id == missionDbId;
        });
    
        if (missionDataIndex != -1)
        {
            missionCvData = _missionCvDataList[missionDataIndex];
        }

        return missionCvData;
    }

    /// <summary>
    /// A stage counts as cleared when every non-Hirameki mission that MissionDbMgr lists for
    /// _stageDbId has an entry in _missionCvDataList; levels, repeat counts and scores are not
    /// checked.
    /// </summary>
    public bool IsAllMissionCleared()
    {
        bool isAllMissionCleared = true;

        // 閃き以外のMissionがすべてクリアされているか
        List<MissionDbData> missionDbDataList = new List<MissionDbData>();
        // A new list is filled on every call, so MissionDbMgr is asked afresh each time this
        // method runs.
        MissionDbMgr.Instance.GetMissionDbDataList(_stageDbId, missionDbDataList);

        // For example, database missions 101 and 102 plus a Hirameki mission 103, with player
        // entries 101 and 102, give true; entries 101 and 103 give false at 102 and end the loop.
        // An empty database list leaves the result true.
        foreach (MissionDbData missionDataDb in missionDbDataList)
        {
            if (missionDataDb.missionType == MissionType.Hirameki) continue;

            int missionDataIndex = _missionCvDataList.FindIndex((MissionCvData tempMissionCvData) => 
            {
                return tempMissionCvData._id == missionDataDb.id;
            });

            // 見つからなかった場合はfalse、見つかった場合はtrue（これは、プレイヤー情報の進行度チェック結果）
            if (missionDataIndex == -1)
            {
                isAllMissionCleared = false;
                break;
            }
        }

        return isAllMissionCleared;
    }
}

public class MissionCvData
{
    /// <summary>
    /// Wrapped entity; every property below reads it on each access, so later changes to the
    /// Mission show through.
    /// </summary>
    private Mission _entityMission;
    
    public MissionCvData(Mission entityMission)
    {
        _entityMission = entityMission;
    }

    public int _id
    {
        get { return _entityMission.id; }
    }

    public int _lv
    {
        get { return _entityMission.lv; }
    }

    public int _repeatCount
    {
        get { return _entityMission.repeat; }
    }

    public int _score
    {
        get { return _entityMission.score; }
    }

    /// <summary>
    /// Returns the entity's cards value directly; this getter makes no copy.
    /// </summary>
    public List<int> _cards
    {
        get { return _entityMission.cards; }
    }
}
