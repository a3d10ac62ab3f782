/*
 * Holds the outcome of a slot spin in a conquest event, together with small value types for
 * rewards, mission events and drops. CmResultDataCv passes the slot fields up to SmResultDataCv
 * and adds the reward amounts, energy and event data. MissionEventSvResultDataCv adds nothing of
 * its own, and AcdBattleSmResultDataCv adds the cards won in a battle spin. AcdBattleEventCvData
 * extends MissionEventCvData with a level. The structs are copied by value when assigned or
 * passed.
 */
using System.Collections.Generic;
using static CommonDefine;

/// <summary>
/// コンクエストイベントクラス
/// スロットの実行結果を示すCV
/// </summary>
public class CmResultDataCv : SmResultDataCv
{
	/// <summary>
	/// The type is always CmResult. Setting _slotPatternId again repeats what the base constructor
	/// already did.
	/// </summary>
	public CmResultDataCv(
		MissionEventType missionEventType,
		int slotPatternId,
		List<SlotIdData> slotIdDataList,
		SlotMatchLineType slotMatchLine,
		long rewardMoney,
		int rewardExp,
		int rewardConquestValue,
		int curEnergy,
		ConquestEventCvData conquestEventCvData
		) : base(SmResultType.CmResult,
		         slotPatternId,
		         slotIdDataList,
		         slotMatchLine)
	{
		_missionEventType = missionEventType;
		_slotPatternId = slotPatternId;
		_rewardMoney = rewardMoney;
		_rewardExp = rewardExp;
		_rewardConquestValue = rewardConquestValue;
		_curEnergy = curEnergy;
		// The event object is stored by reference, so later changes to it by the caller show up
		// here.
		_conquestEventCvData = conquestEventCvData;
	}

	public MissionEventType _missionEventType;
	public long _rewardMoney;
	public int _rewardExp;
	public int _rewardConquestValue;
	public int _curEnergy;

	/// <summary>
	/// The private setter limits assignment to this class, so subclasses can only supply the value
	/// through the base constructor.
	/// </summary>
	public ConquestEventCvData _conquestEventCvData { get; private set; }
}

/// <summary>
/// Every argument goes to the base unchanged, so an instance's _smResultType is still CmResult.
/// </summary>
public class MissionEventSvResultDataCv : CmResultDataCv
{
	public MissionEventSvResultDataCv(
		MissionEventType missionEventType,
		int slotPatternId,
		List<SlotIdData> slotIdDataList,
		SlotMatchLineType slotMatchLine,
		long rewardMoney,
		int rewardExp,
		int rewardConquestValue,
		int curEnergy,
		ConquestEventCvData conquestEventCvData
		) : base(missionEventType,
		         slotPatternId,
		         slotIdDataList,
		         slotMatchLine,
		         rewardMoney,
		         rewardExp,
		         rewardConquestValue,
		         curEnergy,
		         conquestEventCvData)
	{

	}
}

/// <summary>
/// ガチャ結果（無料）用クラス
/// バトル中にガチャを回した時の結果
/// </summary>
public class AcdBattleSmResultDataCv : CmResultDataCv
{
	/// <summary>
	/// A null kaizinCardList throws; an empty one leaves _kaizinCardList empty.
	/// </summary>
	public AcdBattleSmResultDataCv(
		MissionEventType missionEventType,
		int slotPatternId,
		List<SlotIdData> slotIdDataList,
		SlotMatchLineType slotMatchLine,
		long rewardMoney,
		int rewardExp,
		int rewardConquestValue,
		int curEnergy,
		ConquestEventCvData conquestEventCvData,
		List<KaizinCardData> kaizinCardList
		) : base(missionEventType,
		         slotPatternId,
		         slotIdDataList,
		         slotMatchLine,
		         rewardMoney,
		         rewardExp,
		         rewardConquestValue,
		         curEnergy,
		         conquestEventCvData)
	{
		// The field initializer creates the list before any constructor runs, so AddRange always
		// has a list to fill; the card objects themselves are shared with the argument, not
		// copied.
		_kaizinCardList.AddRange(kaizinCardList);	
	}

	public List<KaizinCardData> _kaizinCardList = new List<KaizinCardData>();
}

/// <summary>
/// Money is a long and experience an int, so money can hold larger totals.
/// </summary>
public struct UserRewardData
{
	public UserRewardData(
		int exp,
		long money
		)
	{
		_exp = exp;
		_money = money;
	}
	public int _exp;
	public long _money;
}

/// <summary>
/// コンクエストイベント基底クラス
/// </summary>
public class MissionEventCvData
{
	public MissionEventCvData(MissionEventType type, int id)
	{
		_type = type;
		_id = id;
	}

	/// <summary>
	/// These are public fields, so a subclass's fixed type can still be overwritten after
	/// construction.
	/// </summary>
	public MissionEventType _type;
	public int _id;
}

/// <summary>
/// ガチャイベントクラス（無料）
/// </summary>
public class AcdBattleEventCvData : MissionEventCvData
{
	/// <summary>
	/// The base type is always AcdBattle; the type argument is not used.
	/// </summary>
	public AcdBattleEventCvData(MissionEventType type, int id, float lv) : base(MissionEventType.AcdBattle, id)
	{
		_lv = lv;
	}

	public float _lv;
}

public struct DropItemData
{
	public DropItemData(CardType type, int id)
	{
		_type = type;
		_id = id;
	}
	public CardType _type;
	public int _id;
}

/// <summary>
/// One entry counts the drops for a single pairing of card type and rarity.
/// </summary>
public struct DropItemCountData
{
	public DropItemCountData(CardType cardType, RarityType rarityType, int count)
	{
		_cardType = cardType;
		_rarityType = rarityType;
		_count = count;
	}
	public CardType _cardType;
	public RarityType _rarityType;
	public int _count;
}
