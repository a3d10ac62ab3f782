/*
 * Holds battle card data behind public getters with private setters. A card record pairs a set
 * index and a slot index with a BattleKaizinCardData. A set record wraps a list of card records.
 * The deck record holds a list of sets, a flat card list, a current set index and two guts values.
 * The deck constructors copy the incoming lists, so later edits to the caller's lists do not reach
 * the deck, but the card objects are shared. The current set index starts at 0 and is changed only
 * through SetCurKaizinCardSetIndex. A separate record carries a message id, a log type and a time.
 */
using System.Collections.Generic;
using static Entity;
using static CommonDefine;

public class BattleKaizinCardCvData
{
	public BattleKaizinCardCvData(
		int kzCardSetIndex,
		int battleSlotIndex,
		BattleKaizinCardData battlekaizinCardData)
	{
		_kzCardSetIndex = kzCardSetIndex;
		_battleSlotIndex = battleSlotIndex;
		_battlekaizinCardData = battlekaizinCardData;
	}
	public int _kzCardSetIndex {get; private set;}
	public int _battleSlotIndex {get; private set;}
	public BattleKaizinCardData _battlekaizinCardData {get; private set;}

	/// <summary>
	/// 互換性維持のため
	/// 廃止予定
	/// </summary>
	/// <returns>The kaizin card data cv.</returns>
	public KaizinCardDataCv GetKaizinCardDataCv()
	{
		// Only number, id and skill level come from the battle data. Every other argument is a
		// fixed false, null, zero or None, so those fields of the result do not describe this
		// card.
		return new KaizinCardDataCv(
			_battlekaizinCardData._no,
			_battlekaizinCardData._id,
			false,
	        null,
			_battlekaizinCardData._skillLv,
			0,
			0,
			0,
			false,
			SupporterType.None,
			null,
			KaizinCardLockType.None);
	}
}


public class BattleKaizinCardSetCvData
{
	public BattleKaizinCardSetCvData(
		List<BattleKaizinCardCvData> battleKaizinCardCvDataList)
	{
		// The argument is copied into a fresh list, so later edits to the caller's list do not
		// reach this set. A null argument makes AddRange throw.
		_battleKaizinCardCvDataList = new List<BattleKaizinCardCvData>();
		_battleKaizinCardCvDataList.AddRange(battleKaizinCardCvDataList);	
	}
	public List<BattleKaizinCardCvData> _battleKaizinCardCvDataList {get; private set;}

}

public class BattleKaizinCardDeckData
{
	public BattleKaizinCardDeckData(
		List<BattleKaizinCardSetCvData> battleKaizinCardSetCvDataList,
		List<BattleKaizinCardCvData> battleKaizinCardCvDataList,
		int curGuts,
		int maxGuts)
	{
		_battleKaizinCardSetCvDataList = new List<BattleKaizinCardSetCvData>(battleKaizinCardSetCvDataList);
		_battleKaizinCardCvDataList = new List<BattleKaizinCardCvData>(battleKaizinCardCvDataList);
		_curKaizinCardSetIndex = 0;
		_curGuts = curGuts;
		_maxGuts = maxGuts;
	}

	/// <summary>
	/// Goes through the main constructor, so the lists are copied again. The current set index is
	/// reset to 0 and is not taken from the source deck.
	/// </summary>
	public BattleKaizinCardDeckData(
		BattleKaizinCardDeckData deckData
		) : this(
		deckData._battleKaizinCardSetCvDataList,
		deckData._battleKaizinCardCvDataList,
		deckData._curGuts,
		deckData._maxGuts)
	{}

	public List<BattleKaizinCardSetCvData> _battleKaizinCardSetCvDataList {get; private set;}
	public List<BattleKaizinCardCvData> _battleKaizinCardCvDataList {get; private set;}
	public int _curKaizinCardSetIndex {get; private set;}
	public int _curGuts {get; private set;}
	public int _maxGuts {get; private set;}



	public BattleKaizinCardSetCvData GetCurKaizinCardSetCvData()
	{
		// The index is not checked here, so the list indexer throws when it is out of range, for
		// example index 3 with three sets.
		return _battleKaizinCardSetCvDataList[_curKaizinCardSetIndex];
	}

	public void SetCurKaizinCardSetIndex(int index)
	{
		// Any int is accepted. A bad value fails only later, when GetCurKaizinCardSetCvData reads
		// it.
		_curKaizinCardSetIndex = index;
	}

	public int GetMaxGuts()
	{
		return _maxGuts;
	}

	public int GetCurGuts()
	{
		return _curGuts;
	}

	public void GetBattleKaizinCardCvDataList(out List<BattleKaizinCardCvData> cardList)
	{
		// Returns a new list on each call, so the caller can add or remove entries without
		// touching the deck's list.
		cardList = new List<BattleKaizinCardCvData>(_battleKaizinCardCvDataList);
	}
}

public class AideDnaBattleResultCvData
{
	public AideDnaBattleResultCvData(
		long msgId,
		int strikeLogType,
		long time)
	{
		_msgId = msgId;
		_strikeLogType = strikeLogType;
		_time = time;
	}
	public long _msgId {get; private set;}
	public int _strikeLogType {get; private set;}
	public long _time {get; private set;}
}
