/*
 * Holds raid event definitions. RaidDbRecord is the raw row, and RaidDbData is the converted form.
 * The constructor maps the raid type, turns the string keys of the coin-count table into ints, and
 * copies the drop lists. GetRandomCoinByAccCoinGetLv later draws a coin count from the min and max
 * stored for a level.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

/**
 * @brief ドロップ品の確率
 */
public class CardDropRatioData {

	//　レアリティごとにアイテムを適応していく@
	public List<int>			items;
	//　レアリティの確率保存用 6% 9% 89% = [0.06, 0.15, 1.0]
	public List<float>			ratio;
}

/**
 * @brief レイドイベント定義
 */
public class RaidDbRecord
{
	public int					id;
	public int					no;
	/// <summary>
	/// Only the value 1 is mapped when converting to RaidDbData.
	/// </summary>
	public int					raidType;				//loop=1 rush=2
	public int					enemyId;
	public string				defaultName;
	public int					findCond1;
	public int					findCond2Point;
	public int					findCond2Money;
	public int					condHonor;				//find condition
	public int					condMoney;				//find money
	public int					duration;
	public int					reqEnergy;
	public int					reqMoney;
	public string				descCap;
	public int					exchangeOnCheckout;		//checkout buy item
	/// <summary>
	/// Keys are level numbers stored as strings; each value holds a min and a max.
	/// </summary>
	public Dictionary<string, int[]>	accCoinGetCount;		//min,max
	public List<float>			kcardRarityDrop;
	public List<float>			pcardRarityDrop;
	public List<CardDropRatioData>	kcardDrop;
	public List<CardDropRatioData>	pcardDrop;
}

public class DropItemProbData
{
	public long		_itemId;	//DropTableから取得
	public float	_prob;		//DropTableから取得
	
	public DropItemProbData(long itemId, float prob)
	{
		_itemId	= itemId;
		_prob	= prob;
	}
}

/**
 * @brief レイドイベント情報
 */
public class RaidDbData
{
	public int				_id;
	public int				_no;
	public RaidType			_raidType;				//loop=1 rush=2
	public int				_enemyDbId;
	public string			_defaultNameCap;
	public int				_findCond1;
	public int				_findCond2Point;
	public int				_findCond2Money;
	public int				_honorPointToFind;
	public int				_moneyToFind;
	public long				_durationMin;
	public int				_requiredEnergy;
	public int				_requiredMoney;
	public int				_exchangeOnCheckout;
	/// <summary>
	/// Keyed by the int form of the record's string keys; each list holds min and max.
	/// </summary>
	private Dictionary<int, List<int>>	_accCoinGetCountDic;	// min,max.
	
	public List<float>		_kaizinCardDropProbList;	//DropTableから取得
	public List<float>		_partsCardDropProbList;		//DropTable@

	//カイザーカードとパーツカードのドロップ確率リストを保存　@
	public List<CardDropRatioData> _kaizinCardDropRatioDataList;
	public List<CardDropRatioData> _partsCardDropRatioDataList;

	public RaidDbData(RaidDbRecord raidDbRecord)
	{
		_id						= raidDbRecord.id;
		_no						= raidDbRecord.no;
		// Only 1 maps to Magnazoger. Any other value leaves _raidType at the enum's default value.
		switch( raidDbRecord.raidType ){
		case 1:	_raidType		= RaidType.Magnazoger;		break;
		}	//現在ISTはロードしてないです。
		
		_enemyDbId				= raidDbRecord.enemyId;
		_defaultNameCap			= raidDbRecord.defaultName;
		_findCond1				= raidDbRecord.findCond1;
		_findCond2Point			= raidDbRecord.findCond2Point;
		_findCond2Money			= raidDbRecord.findCond2Money;
		_honorPointToFind		= raidDbRecord.condHonor;
		_moneyToFind			= raidDbRecord.condMoney;
		// The int duration widens to long.
		_durationMin			= raidDbRecord.duration;
		_requiredEnergy			= raidDbRecord.reqEnergy;
		_requiredMoney			= raidDbRecord.reqMoney;
		_exchangeOnCheckout		= raidDbRecord.exchangeOnCheckout;
		
		_accCoinGetCountDic	= new Dictionary<int, List<int>>();
		foreach (KeyValuePair<string, int[]> pair in raidDbRecord.accCoinGetCount) {
			// A key of "3" becomes level 3. A non-numeric key throws FormatException, and two keys
			// that convert to the same int make Add throw.
			int accCountGetCountLv = Convert.ToInt32(pair.Key);
			List<int> accCoinNumList = new List<int>();
			accCoinNumList.AddRange(pair.Value);
			_accCoinGetCountDic.Add(accCountGetCountLv, accCoinNumList);
		}
		
		_kaizinCardDropProbList = new List<float>();
		foreach (float temp in raidDbRecord.kcardRarityDrop) {
			_kaizinCardDropProbList.Add(temp);
		}
		_partsCardDropProbList = new List<float>();
		foreach (float temp in raidDbRecord.pcardRarityDrop) {
			_partsCardDropProbList.Add(temp);
		}

		//ドロップ保存用　@
		_kaizinCardDropRatioDataList = new List<CardDropRatioData>();
		// Only the list is new; the CardDropRatioData objects are shared with the record.
		foreach( CardDropRatioData tmp in raidDbRecord.kcardDrop ){
			_kaizinCardDropRatioDataList.Add(tmp);
		}
		
		_partsCardDropRatioDataList = new List<CardDropRatioData>();
		foreach( CardDropRatioData tmp in raidDbRecord.pcardDrop ){
			_partsCardDropRatioDataList.Add(tmp);
		}
	}

	/// <summary>
	/// The inverse of the constructor's mapping: Magnazoger gives 1, and every other type gives -1.
	/// </summary>
	public int _raidTypeInt
	{
		get { 
			int retInt = -1;
			switch( _raidType ){
			case RaidType.Magnazoger:		retInt = 1;	break;
			}
			return retInt;
		}
	}
	
	public int GetRandomCoinByAccCoinGetLv(int accCoinGetLv)
	{
		// Throws for an unknown level. The list needs at least two entries.
		List<int> accCoinGetList = _accCoinGetCountDic[accCoinGetLv];
		
		int minCount	= accCoinGetList[0];
		int maxCount	= accCoinGetList[1];
		// maxCount + 1 is passed as the upper argument, so if that bound is exclusive, a pair of
		// {2, 5} yields 2 to 5 inclusive.
		int cnt			= ClientCommonFunc.GetRandomInt(minCount, maxCount + 1);
		return cnt;
	}
	
}
