/*
 * Collects what a mission run yielded: coin, money, experience, cards, parts card ids, DNA code
 * counts and clear rewards. Every collection is copied, so the caller's lists and dictionary stay
 * independent of this object.
 */
using System.Collections.Generic;

public class MissionAcquiredItemCvData
{
	public long _coin;
	public long _money;
	public int _exp;

	public List<CardDataCv> _kaizinCardDataList;
	public List<int> _partsCardIdList;

	public Dictionary<int, int> _dnaCodeCountDic;

	public int _clearMoney;
	public List<int> _clearItem;

	public MissionAcquiredItemCvData(
		long coin, long money, int exp,
		List<CardDataCv> kaizinCardIdList, List<int> partsCardIdList,
		Dictionary<int, int> dnaCodeCountDic, int clearMoney, List<int> clearItem)
	{
		_coin = coin;
		_money = money;
		_exp = exp;

		_kaizinCardDataList = new List<CardDataCv>();
		_kaizinCardDataList.AddRange(kaizinCardIdList);

		_partsCardIdList = new List<int>();
		_partsCardIdList.AddRange(partsCardIdList);

		_dnaCodeCountDic = new Dictionary<int, int>(dnaCodeCountDic);

		_clearMoney = clearMoney;
		_clearItem = new List<int>();
		// A null kaizinCardIdList, partsCardIdList or dnaCodeCountDic throws above. Only clearItem
		// may be null, and then it leaves an empty list.
		if (clearItem != null)
		{
			_clearItem.AddRange(clearItem);
		}
	}
}
