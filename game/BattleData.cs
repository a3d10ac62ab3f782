/*
 * Holds the inputs of a battle and the rewards that come out of it. BattleData copies the user's
 * and opponent's card lists and records the battle type, the opponent type and energy bookkeeping;
 * the PvP, raid and event raid subclasses add their own constructor arguments. BattleRewardData
 * accumulates coin and card ids through its Add methods and hands them out through its Get
 * methods, and Clear returns it to its freshly constructed state. The raid and mission reward
 * subclasses add further lists and extend Clear by calling the base version first.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Only the constructor fills the two card lists; their setters are private, so after construction
/// only the contents of those lists can change.
/// </summary>
public class BattleData {
    public OpponentType _opponentType;
    /// <summary>
    /// The InvalidType initializer is always replaced by the constructor argument, since every
    /// subclass goes through the one constructor.
    /// </summary>
    public BattleType _battleType = BattleType.InvalidType;

    public BattleData(BattleType battleType, 
                      List<BattleKaizinCardData> userBattleKaizinCardDataList,
                      OpponentType opponentType,
                      List<BattleKaizinCardData> opponentKaizinCardDataList) {
        _battleType = battleType;

        // Each list is a new List filled from the argument, so later adds or removes on the
        // caller's list do not reach this object; the entries themselves are added as given, with
        // no copy constructor applied. A null argument makes AddRange throw ArgumentNullException.
        _userBattleKaizinCardDataList = new List<BattleKaizinCardData>();
        _userBattleKaizinCardDataList.AddRange(userBattleKaizinCardDataList);

        _opponentType = opponentType;
        _opponentBattleKaizinCardDataList = new List<BattleKaizinCardData>();
        _opponentBattleKaizinCardDataList.AddRange(opponentKaizinCardDataList);
    }

    public List<BattleKaizinCardData> _userBattleKaizinCardDataList { get; private set; }
    public List<BattleKaizinCardData> _opponentBattleKaizinCardDataList { get; private set; }

    /// <summary>
    /// Set by the PvP and raid constructors; the event raid constructor leaves it at 0 unless it is
    /// assigned through the public setter.
    /// </summary>
    public int _consumedBattleEnergy { get; set; }
    /// <summary>
    /// No constructor sets this, so it holds default(DateTime) until something assigns it.
    /// </summary>
    public DateTime _recentBattleEnergyChangeDateTime { get; set; }
}

public class PvpBattleData : BattleData {
    public PvpBattleData(BattleType battleType, 
                         PvpBattleType pvpBattleType,
                         List<BattleKaizinCardData> userBattleKaizinCardDataList, 
                         OpponentType opponentType,
                         List<BattleKaizinCardData> opponentBattleKaizinCardDataList, 
                         int dnaSetDbId, 
                         int dnaCodeDbId, 
                         PvpTargetDetailData pvpTargetDetailData,
                         int consumedBattleEnergy)
            : base(battleType, userBattleKaizinCardDataList, opponentType, opponentBattleKaizinCardDataList) {
        _pvpBattleType = pvpBattleType;

        _dnaSetDbId = dnaSetDbId;
        _dnaCodeDbId = dnaCodeDbId;
        _pvpTargetDetailData = pvpTargetDetailData;

        // 사용된 배틀에너지
        _consumedBattleEnergy = consumedBattleEnergy;
    }

    public PvpBattleType _pvpBattleType { get; private set; }
    public int _dnaSetDbId { get; private set; }
    public int _dnaCodeDbId { get; private set; }

    /// <summary>
    /// A public field, unlike the other members here, so it can be reassigned after construction.
    /// </summary>
    public PvpTargetDetailData _pvpTargetDetailData;
}


public class RaidBattleData : BattleData {
    public RaidBattleData(BattleType battleType, 
                          List<BattleKaizinCardData> userBattleKaizinCardDataList, 
                          OpponentType opponentType,
                          List<BattleKaizinCardData> opponentBattleKaizinCardDataList, 
                          int consumedBattleEnergy)
            : base(battleType, userBattleKaizinCardDataList, opponentType, opponentBattleKaizinCardDataList) {

        // 사용된 배틀에너지
        _consumedBattleEnergy = consumedBattleEnergy;
    }
}


/// <summary>
/// Carries a raid id but, unlike the PvP and raid variants, no consumed energy value.
/// </summary>
public class EventRaidBattleData : BattleData {
    public EventRaidBattleData(BattleType battleType,
                          List<BattleKaizinCardData> userBattleKaizinCardDataList,
                          OpponentType opponentType,
                          List<BattleKaizinCardData> opponentBattleKaizinCardDataList,
                          int raidDbId )
            : base(battleType, userBattleKaizinCardDataList, opponentType, opponentBattleKaizinCardDataList) {

        _raidDbId = raidDbId;
    }

    public int _raidDbId { get; private set; }
}




/// <summary>
/// Starts empty: coin and event points at 0 and both card id lists empty.
/// </summary>
public class BattleRewardData {

    public BattleRewardData() {
        _coin = 0;
        _kaizinCardIdList = new List<int>();
        _partsCardIdList = new List<int>();
        _collectionEventPoint = 0;
    }

    public long _coin { get; private set; }
    public List<int> _kaizinCardIdList { get; private set; }
    public List<int> _partsCardIdList { get; private set; }
    // 배틀에서 획득하는 이벤트포인트
    public int _collectionEventPoint { get; private set; }

    /// <summary>
    /// Accumulates rather than replaces: adding 100 and then 250 leaves 350. Negative values are
    /// added as given.
    /// </summary>
    public void AddRewardCoin( long coin ) {
        _coin += coin;
    }

    /// <summary>
    /// Appends this reward's card ids to the caller's list instead of returning a list, so ids
    /// already in that list stay and calling twice lists every id twice; the list passed in must
    /// not be null.
    /// </summary>
    public void GetKaizinCardIdList(List<int> kaizinCardIdList) {
        kaizinCardIdList.AddRange(_kaizinCardIdList);
    }

    /// <summary>
    /// Duplicates are kept; adding the same id twice stores it twice.
    /// </summary>
    public void AddKaizinCardDbIdList( List<int> kaizinCardDbIdList ) {
        _kaizinCardIdList.AddRange( kaizinCardDbIdList );
    }

    public void AddKaizinCard( int kaizinCardId ) {
        _kaizinCardIdList.Add( kaizinCardId );
    }

    /// <summary>
    /// Appends into the caller's list in the same way as GetKaizinCardIdList.
    /// </summary>
    public void GetPartsCardIdList( List<int> partsCardIdList ) {
        partsCardIdList.AddRange( _partsCardIdList );
    }

    public void AddPartsCardDbIdList( List<int> partsCardDbIdList ) {
        _partsCardIdList.AddRange( partsCardDbIdList );
    }

    public void AddPartsCard( int partsCardId ) {
        _partsCardIdList.Add( partsCardId );
    }

    /// <summary>
    /// Overwrites, unlike AddRewardCoin: setting 5 and then 3 leaves 3.
    /// </summary>
    public void SetCollectionEventPoint( int collectionEventPoint ) {
        _collectionEventPoint = collectionEventPoint;
    }

    /// <summary>
    /// Empties the existing lists rather than replacing them, so a list reference read earlier from
    /// a property is emptied too. Subclasses override this and call it first.
    /// </summary>
    public virtual void Clear() {
        _coin = 0;
        _kaizinCardIdList.Clear();
        _partsCardIdList.Clear();
        _collectionEventPoint = 0;
    }
}

/// <summary>
/// Keeps the acquired card and item lists apart from the base reward lists; Clear empties both
/// sets.
/// </summary>
public class RaidBattleRewardData : BattleRewardData {
    public RaidBattleRewardData() {
        _acquiredKaizinCardIdList = new List<int>();
        _acquiredPartsCardDbIdList = new List<int>();
        _acquiredNormalItemDbIdList = new List<Entity.ItemStackChanged>();
    }

    public List<int> _acquiredKaizinCardIdList { get; private set; }
    public List<int> _acquiredPartsCardDbIdList { get; private set; }

    public List<Entity.ItemStackChanged> _acquiredNormalItemDbIdList { get; private set; }

    /// <summary>
    /// Unlike the base Get methods, this allocates a new list into the out parameter on each call,
    /// so the caller gets a copy that later Add calls here do not change.
    /// </summary>
    public void GetAcquiredKaizinCardIdList( out List<int> acquiredKaizinCardDbIdList ) {
        acquiredKaizinCardDbIdList = new List<int>();
        acquiredKaizinCardDbIdList.AddRange( _acquiredKaizinCardIdList );
    }

    public void AddAcquiredKaizinCardId( int acquiredKaizinCardDbId ) {
        _acquiredKaizinCardIdList.Add( acquiredKaizinCardDbId );
    }

    public void GetAcquiredPartsCardIdList( out List<int> acquiredPartsCardDbIdList ) {
        acquiredPartsCardDbIdList = new List<int>();
        acquiredPartsCardDbIdList.AddRange( _acquiredPartsCardDbIdList );
    }

    public void AddAcquiredPartsCardId( int acquiredPartsCardDbId ) {
        _acquiredPartsCardDbIdList.Add( acquiredPartsCardDbId );
    }

    /// <summary>
    /// Hands out a copy of the item stack changes in the same way.
    /// </summary>
    public void GetAcquiredNormalItemIdList( out List<Entity.ItemStackChanged> acquiredNormalItemDbIdList ) {
        acquiredNormalItemDbIdList = new List<Entity.ItemStackChanged>();
        acquiredNormalItemDbIdList.AddRange(_acquiredNormalItemDbIdList);
    }

    public void AddAcquiredNormalItemId(Entity.ItemStackChanged acquiredNormalItemDbId) {
        _acquiredNormalItemDbIdList.Add(acquiredNormalItemDbId);
    }

    /// <summary>
    /// The base fields are reset first, then the three raid lists.
    /// </summary>
    public override void Clear() {
        base.Clear();
        _acquiredKaizinCardIdList.Clear();
        _acquiredPartsCardDbIdList.Clear();
        _acquiredNormalItemDbIdList.Clear();
    }
}

// 미션배틀 전용 ( Normal Item 추가됐기 때문이다. )
public class BattleMissionBattleRewardData : BattleRewardData {

    /// <summary>
    /// Adds a list of RewardQuantity entries on top of the base rewards.
    /// </summary>
    public BattleMissionBattleRewardData() {
        _normalItemRewardList = new List<Entity.RewardQuantity>();
        _rewardMoney = 0;
    }

    public List<Entity.RewardQuantity> _normalItemRewardList { get; private set; }
    public int _rewardMoney { get; private set; }

    /// <summary>
    /// Entries are appended in call order; equal rewards are not merged.
    /// </summary>
    public void AddReward( Entity.RewardQuantity reward ) {
        _normalItemRewardList.Add( reward );
    }

    public override void Clear() {
        base.Clear();
        _normalItemRewardList.Clear();
    }
}
