/*
 * Turns a server battle player into a flat record of a PvP target's profile numbers and its
 * non-null kaizin and parts cards, all read once in the constructor; a small struct pairs a slot
 * index with a kaizin card id.
 */
using System.Collections.Generic;

using static Entity;


public class PvpTargetDetailData
{
	public string _name;
	public long _playerId;
	public KaizinType _kaizinType;
	public int _lv;
	public int _rank;
	public int _offensePower;
	public int _defensePower;
	public int _agitDbId;
	public int _costumeId;

	public List<Entity.KaizinCard> _kaizinCardList;
	public List<Entity.PartsCard> _partsCardList;

	public string _countryCode;

	/// <summary>
	/// Null entries in the server card lists are dropped, so indices here need not match the
	/// server's slot positions.
	/// </summary>
	public PvpTargetDetailData(BattlePlayer battlePlayer)
	{
		_name = battlePlayer.name;
		_playerId = battlePlayer.playerId;
		// The numeric kaizin type is cast without a range check, so an unknown code becomes an
		// unnamed enum value.
		_kaizinType = (KaizinType)battlePlayer.kaizinType;
		_lv = battlePlayer.lv;
		_rank = battlePlayer.strikeRank;
		_offensePower = battlePlayer.ofsPower;
		_defensePower = battlePlayer.dfsPower;
		_agitDbId = battlePlayer.agitId;
		_costumeId = battlePlayer.costumeId;

		_kaizinCardList = new List<Entity.KaizinCard>();
		// A null card list from the server throws here rather than giving an empty list.
		for (int i = 0; i < battlePlayer.kaizinCards.Count; i++)
		{
			Entity.KaizinCard kaizinCard = battlePlayer.kaizinCards[i];
			if (kaizinCard != null)
			{
				_kaizinCardList.Add(kaizinCard);
			}
		}
		_partsCardList = new List<Entity.PartsCard>();
		// For example, server parts [A, null, B] become [A, B], so B moves from index 2 to 1.
		for (int i = 0; i < battlePlayer.partsCards.Count; i++)
		{
			Entity.PartsCard partsCard = battlePlayer.partsCards[i];
			if (partsCard != null)
			{
				_partsCardList.Add(partsCard);
			}
		}

		_countryCode = battlePlayer.countryCode;
	}
}

/// <summary>
/// A struct, so copies are independent values.
/// </summary>
public struct StrikeTargetKaizinCardDataCv
{
	public int _slotIndex;
	public long _kaizinCardId;

	public StrikeTargetKaizinCardDataCv(int slotIndex, long kaizinCardId)
	{
		_slotIndex = slotIndex;
		_kaizinCardId = kaizinCardId;
	}
}
