/*
 * Wraps raid data from the server for the client. RaidRoomSimpleCvData exposes a RaidRoomBrief2:
 * it reads most values live from the brief and decodes the open state, close reason, join flag,
 * times and card counts once in its constructor. RaidRoomDetailCvData does the same for a
 * RaidRoomStatus, groups card counts by rarity and can produce a RaidBattleCvData summary.
 * OwnedRaidCvData holds one raid list entry, and RaidRewardCvData holds the rewards, built from
 * lists or from a UnifiedChanged.
 */
using System.Collections.Generic;

using static Entity;


public class RaidRoomSimpleCvData
{
	/// <summary>
	/// Pass-through properties read the brief on each access, so they reflect later changes to it.
	/// Only the values set in the constructor are snapshots.
	/// </summary>
	public int _railBattleDbId
	{
		get
		{
			return _raidRoomBrief.railBattleId;
		}
	}
	public long _raidRoomId
	{
		get
		{
			return _raidRoomBrief.roomId;
		}
	}
	public RaidState _raidState { get; private set; }
	/// <summary>
	/// Unlike _raidState, this has a public setter, so callers may overwrite the value decoded from
	/// the brief.
	/// </summary>
	public RaidCloseReason _closeReason { get; set; }

	public int _raidDbId
	{
		get
		{
			return _raidRoomBrief.raidId;
		}
	}

	public string _raidName
	{
		get
		{
			return _raidRoomBrief.raidName;
		}
	}
	public bool _joined { get; private set; }

	public int _maxGuts
	{
		get
		{
			return _raidRoomBrief.maxGuts;
		}
	}

	public int _curGuts
	{
		get
		{
			return _raidRoomBrief.currGuts;
		}
	}
	
	public string _finderName
	{
		get
		{
			return _raidRoomBrief.finderName;
		}
	}

	public System.DateTime _startDateTime { get; private set; }
	public System.DateTime _endDateTime { get; private set; }
	public System.TimeSpan _durationTimeSpan { get; private set; }
	
	public int _attackCount
	{
		get
		{
			return _raidRoomBrief.turnCnt;
		}
	}

	public bool _hasRewards
	{
		get
		{
			return _raidRoomBrief.hasRewards;
		}
	}

	public long _accCoin
	{
		get
		{
			return _raidRoomBrief.coinCnt;
		}
	}

	public RaidRoomBrief2 _raidRoomBrief { get; private set; }

	public List<int> _kaizinCardCnts;
	public List<int> _partsCardCnts;
	public bool _sentInvite;
	public long _damage;

	public RaidRoomSimpleCvData(RaidRoomBrief2 raidRoomBrief)
	{
		_raidRoomBrief = raidRoomBrief;

		// Maps openState 0, 1 and 2 to None, Opened and Closed; any other value leaves
		// InvalidState. For example, openState 3 gives InvalidState.
		RaidState raidState = RaidState.InvalidState;
		switch (raidRoomBrief.openState)
		{
			case 0:
				raidState = RaidState.NoneState;
				break;
			case 1:
				raidState = RaidState.OpenedState;
				break;
			case 2:
				raidState = RaidState.ClosedState;
				break;
			default:
				break;
		}
		_raidState = raidState;

		// closeReason is mapped the same way: 0 is time expired, 1 is boss dead, 2 is other, and
		// anything else is InvalidState.
		RaidCloseReason closeReason = RaidCloseReason.InvalidState;
		switch (raidRoomBrief.closeReason)
		{
			case 0:
				closeReason = RaidCloseReason.TimeExpired;
				break;
			case 1:
				closeReason = RaidCloseReason.BossDead;
				break;
			case 2:
				closeReason = RaidCloseReason.Other;
				break;
			default:
				break;
		}
		_closeReason = closeReason;

		_joined = false;
		// Only the exact value 1 means joined; 0 or any other number gives false.
		if (raidRoomBrief.joined == 1)
		{
			_joined = true;
		}
		
		_startDateTime = CommonFunc.ConvertServerTimeStampToDateTime(raidRoomBrief.ctime);
		_endDateTime = CommonFunc.ConvertServerTimeStampToDateTime(raidRoomBrief.etime);
		// duration is read as milliseconds; for example, 90000 gives a span of 1 minute 30
		// seconds.
		_durationTimeSpan = System.TimeSpan.FromMilliseconds(raidRoomBrief.duration);

		// The card count lists are copied and stay empty when the brief has none, so callers never
		// see null.
		_kaizinCardCnts = new List<int>();
		if (_raidRoomBrief.kaizinCardCnts != null)
		{
			_kaizinCardCnts.AddRange(_raidRoomBrief.kaizinCardCnts);
		}

		_partsCardCnts = new List<int>();
		if (_raidRoomBrief.partsCardCnts != null)
		{
			_partsCardCnts.AddRange(_raidRoomBrief.partsCardCnts);
		}

        _sentInvite = _raidRoomBrief.sentInvite;
        _damage = _raidRoomBrief.dmg;
	}

	public bool IsExistReward()
	{
		// A reward exists only for a closed room whose boss died and which this player joined and
		// damaged. A time-expired room or zero damage gives false.
		return _raidState == RaidState.ClosedState && _closeReason == RaidCloseReason.BossDead && _joined && _damage > 0;
	}
}


public class RaidRoomDetailCvData
{
	public string _raidName
	{
		get
		{
			return _raidRoomStatus.raidName;
		}
	}

	public System.DateTime _startDateTime { get; private set; }
	public System.DateTime _endDateTime { get; private set; }
	public System.TimeSpan _durationTimeSpan { get; private set; }

	public long _accCoin
	{
		get
		{
			return _raidRoomStatus.coinCnt;
		}
	}

	public Dictionary<RarityType, int> _kaizinCardCountDic { get; private set; }
	public Dictionary<RarityType, int> _partsCardCountDic { get; private set; }

	public int _spinCount
	{
		get
		{
			return _raidRoomStatus.turnCnt;
		}
	}

	public int _threeCriticalCount
	{
		get
		{
			return _raidRoomStatus.tripleCritCnt;
		}
	}
	
	public RaidRoomStatus _raidRoomStatus { get; private set; }



	public RaidRoomDetailCvData(RaidRoomStatus raidRoomStatus)
	{
		_raidRoomStatus = raidRoomStatus;

		_startDateTime = CommonFunc.ConvertServerTimeStampToDateTime(raidRoomStatus.ctime);
		_endDateTime = CommonFunc.ConvertServerTimeStampToDateTime(raidRoomStatus.etime);
		_durationTimeSpan = System.TimeSpan.FromMilliseconds(raidRoomStatus.duration);

		_kaizinCardCountDic = new Dictionary<RarityType, int>();
		// Each index i is turned into a rarity by ClientCommonFunc.GetRarityType. A null count
		// list throws here, and Add throws if two indexes map to the same rarity.
		for (int i = 0; i < _raidRoomStatus.kaizinCardCnts.Count; i++)
		{
			RarityType rarityType = ClientCommonFunc.GetRarityType(i);
			int cardCount = _raidRoomStatus.kaizinCardCnts[i];
			_kaizinCardCountDic.Add(rarityType, cardCount);
		}

		_partsCardCountDic = new Dictionary<RarityType, int>();
		for (int i = 0; i < _raidRoomStatus.partsCardCnts.Count; i++)
		{
			RarityType rarityType = ClientCommonFunc.GetRarityType(i);
			int cardCount = _raidRoomStatus.partsCardCnts[i];
			_partsCardCountDic.Add(rarityType, cardCount);
		}
	}

	/** @brief  レイド戦闘情報を取得する。
	 *  @return レイド戦闘情報 */
	public RaidBattleCvData GetRaidBattleCvData()
	{
		// Any triple-critical count above zero gives true: 0 gives false and 3 gives true. The
		// summary copies the dictionaries, so later edits here do not reach it.
		bool hasOccuredThreeCritical = _threeCriticalCount > 0;

		var raidBattleCvData = new RaidBattleCvData(
			_accCoin, _kaizinCardCountDic, _partsCardCountDic, _spinCount, hasOccuredThreeCritical);
		return raidBattleCvData;
	}
}


/** @brief レイド一覧から返却されるレイド情報。 */
public class OwnedRaidCvData
{
	public int _raidDbId { get; private set; }
	public bool _areaCleared { get; private set; }
	public bool _isExistMyRaid { get; private set; }



	public OwnedRaidCvData(int raidDbId, bool areaCleared, bool isExistMyRaid)
	{
		_raidDbId = raidDbId;
		_isExistMyRaid = isExistMyRaid;
		_areaCleared = areaCleared;
	}

	/// <summary>
	/// Only the area-cleared flag decides the result; _isExistMyRaid is not consulted.
	/// </summary>
	public bool IsAllConditionCleared()
	{
		return _areaCleared;
	}
}


/** @brief レイド戦闘情報 */
public class RaidBattleCvData
{
	public long _accCoin { get; private set; }
	public Dictionary<RarityType, int> _kaizinCardCountDic { get; private set; }
	public Dictionary<RarityType, int> _partsCardCountDic { get; private set; }
	public int _spinCount { get; private set; }
	public bool _hasOccuredThreeCritical { get; private set; }

	public RaidBattleCvData(
		long accCoin, Dictionary<RarityType, int> kaizinCardCountDic,
		Dictionary<RarityType, int> partsCardCountDic, int spinCount,
		bool hasOccuredThreeCritical)
	{
		_accCoin = accCoin;
		// The dictionaries are copied, so the summary does not depend on the detail object's
		// dictionaries.
		_kaizinCardCountDic = new Dictionary<RarityType, int>(kaizinCardCountDic);
		_partsCardCountDic = new Dictionary<RarityType, int>(partsCardCountDic);
		_spinCount = spinCount;
		_hasOccuredThreeCritical = hasOccuredThreeCritical;
	}
}


/** @brief レイド報酬情報 */
public class RaidRewardCvData
{
    public long _money;
	public int _exp;

	public List<int> _kaizinCardIdList;
	public List<int> _partsCardIdList;

	public List<ItemStackChanged> _normalItemList;
	
    public RaidRewardCvData(
        long money, int exp,
        List<int> kaizinCardIdList, List<int> partsCardIdList,
        List<ItemStackChanged> normalItemList)
	{
        _money = money;
		_exp = exp;
		// Every list argument is copied with AddRange, so each one must be non-null.
		_kaizinCardIdList = new List<int>();
		_kaizinCardIdList.AddRange(kaizinCardIdList);

		_partsCardIdList = new List<int>();
		_partsCardIdList.AddRange(partsCardIdList);

		_normalItemList = new List<ItemStackChanged>();
		_normalItemList.AddRange(normalItemList);
	}

	/// <summary>
	/// Builds the rewards from a UnifiedChanged; _exp is never set here and stays zero.
	/// </summary>
	public RaidRewardCvData(UnifiedChanged rewards)
	{
		if (rewards.money != null)
		{
			// Stores money.now. Without a money entry, _money stays zero.
			_money = rewards.money.now;
		}

		_kaizinCardIdList = new List<int>();
		if (rewards.createdItems != null)
		{
			if (rewards.createdItems.kaizinCards != null)
			{
				foreach (var kaizinCard in rewards.createdItems.kaizinCards)
				{
					_kaizinCardIdList.Add(kaizinCard.itemId);
				}
			}

			// _partsCardIdList is created only when createdItems exists, so otherwise it stays
			// null, while _kaizinCardIdList is always created.
			_partsCardIdList = new List<int>();
			if (rewards.createdItems.partsCards != null)
			{
				foreach (var partsCard in rewards.createdItems.partsCards)
				{
					_partsCardIdList.Add(partsCard.itemId);
				}
			}
		}

		if (rewards.createdGifts != null)
		{
			foreach (var giftBox in rewards.createdGifts)
			{
				foreach (var rewardQuantity in giftBox.rewards)
				{
					// クードラントカードはプレゼントボックスとして獲得するので、ここで取得。
					if (rewardQuantity.type == 2)
					{
						// Gift entries of type 2 are added to the same kaizin card id list as
						// created cards; other gift types are ignored.
						_kaizinCardIdList.Add(rewardQuantity.id);
					}
				}
			}
		}

		if (rewards.normalItemStacks != null)
		{
			// _normalItemList stays null when there are no normal item stacks.
			_normalItemList = new List<ItemStackChanged>();
			foreach (var itemStackChanged in rewards.normalItemStacks)
			{
				_normalItemList.Add(itemStackChanged);
			}
		}
	}
}
