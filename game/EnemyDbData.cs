/*
 * Turns a raw enemy record into the runtime form used for lookups. The record's stats and drop id
 * lists are copied, and an ai of 0 becomes -1. The level-change table, read as string keys and
 * object values, is converted into an int-to-long dictionary. Card values such as name, type,
 * rarity, attack type, art paths, skill and quality are not stored; they are read from the
 * KaizinCardDbData of kaizinCardDbId on every property access.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class EnemyRecord
{
	public long id;
	public int race;
	public int kaizinCardDbId;
    public int atkPower;
    public int guts;
	public int spd;
	public int upPower;
	public int upGuts;
	public int upSpd;
    public List<long> dropItemDbIdListBySearch;
    public List<long> dropItemDbIdListBySteal;
	public long rewardCoin;
    public int ai;
	/// <summary>
	/// Keys are level numbers written as strings, and values are enemy ids of any numeric type;
	/// EnemyDbData converts both.
	/// </summary>
	public Dictionary<string /* 対象のLv */, object /* 対象のid */> changeEnemyByLv;
	public int dropKaizinCardDbIdByWin;
    public string heroDieSfxId;
}

// EnemyDbData(論理クラス)
public class EnemyDbData
{
	public long id;
	public int race;
	public int kaizinCardDbId;
    public int atkPower;
    public int guts;
	public int spd;
	public int upPower;
	public int upGuts;
	public int upSpd;
    public List<long> dropItemDbIdListBySearch;
    public List<long> dropItemDbIdListBySteal;
	public long rewardCoin;
    public int ai;
	public int dropKaizinCardDbIdByWin;
    public string heroDieSfxId;

	/// <summary>
	/// Maps a level to the enemy id to switch to from that level on; EnemyDbMgr.GetChaneEnemyDbId
	/// searches its keys.
	/// </summary>
	public Dictionary<int /* 対象のLv */, long /* 対象のid */> changeEnemyByLvDic = new Dictionary<int, long>();

    public EnemyDbData(EnemyRecord record)
    {
		id = record.id;
		race = record.race;
		kaizinCardDbId = record.kaizinCardDbId;
        atkPower = record.atkPower;
        guts = record.guts;
		spd = record.spd;
		upPower = record.upPower;
		upGuts = record.upGuts;
		upSpd = record.upSpd;

		// New lists are made so the data does not share list instances with the record.
		dropItemDbIdListBySearch = new List<long>();
        dropItemDbIdListBySearch.AddRange(record.dropItemDbIdListBySearch);
        dropItemDbIdListBySteal = new List<long>();
        dropItemDbIdListBySteal.AddRange(record.dropItemDbIdListBySteal);
		rewardCoin = record.rewardCoin;

        if (record.ai == 0)
        {
            ai = -1;
        }
        else
        {
            ai = record.ai;
        }
		AddToDbDataDic(record.changeEnemyByLv, changeEnemyByLvDic);
		dropKaizinCardDbIdByWin = record.dropKaizinCardDbIdByWin;
		heroDieSfxId = record.heroDieSfxId;
	}

	public string nameCapId
	{
		get
		{
			// Each of these properties fetches the card row through KaizinCardDbMgr on every read,
			// so they follow the current kaizinCardDbId and cost one lookup per access.
			KaizinCardDbData kaizinCardDbData = KaizinCardDbMgr.Instance.GetKaizinCardDbData(kaizinCardDbId);
			return kaizinCardDbData.nameCapId;
		}
	}

	public KaizinType kaizinType
	{
		get
		{
			KaizinCardDbData kaizinCardDbData = KaizinCardDbMgr.Instance.GetKaizinCardDbData(kaizinCardDbId);
			return kaizinCardDbData.kaizinType;
		}
	}

	public int rarityType
	{
		get
		{
			KaizinCardDbData kaizinCardDbData = KaizinCardDbMgr.Instance.GetKaizinCardDbData(kaizinCardDbId);
			return kaizinCardDbData.rarityType;
		}
	}

	public CommonDefine.AttackType atkType
	{
		get
		{
			KaizinCardDbData kaizinCardDbData = KaizinCardDbMgr.Instance.GetKaizinCardDbData(kaizinCardDbId);
            return kaizinCardDbData.attackType;
		}
	}

	public string portraitPath
	{
		get
		{
			KaizinCardDbData kaizinCardDbData = KaizinCardDbMgr.Instance.GetKaizinCardDbData(kaizinCardDbId);
			return kaizinCardDbData.portraitPath;
		}
	}

	public string illustPath
	{
		get
		{
			KaizinCardDbData kaizinCardDbData = KaizinCardDbMgr.Instance.GetKaizinCardDbData(kaizinCardDbId);
			return kaizinCardDbData.illustPath;
		}
	}

    public string illustBattlePath
    {
        get
        {
            KaizinCardDbData kaizinCardDbData = KaizinCardDbMgr.Instance.GetKaizinCardDbData(kaizinCardDbId);
            return kaizinCardDbData.illustBattlePath;
        }
    }

    public string nameSpPath
    {
        get
        {
            KaizinCardDbData kaizinCardDbData = KaizinCardDbMgr.Instance.GetKaizinCardDbData(kaizinCardDbId);
            return kaizinCardDbData.nameSpPath;
        }
    }

	public int skill
	{
		get
		{
			KaizinCardDbData kaizinCardDbData = KaizinCardDbMgr.Instance.GetKaizinCardDbData(kaizinCardDbId);
			return kaizinCardDbData.specialActionDbId;
		}
	}

	public CommonDefine.KaizinQualityType quaility
	{
		get
		{
			KaizinCardDbData kaizinCardDbData = KaizinCardDbMgr.Instance.GetKaizinCardDbData(kaizinCardDbId);
			return kaizinCardDbData.quality;
		}
	}
	
    private void AddToDbDataDic(Dictionary<string, object> recordDic, Dictionary<int, long> dbDataDic)
    {
		foreach (KeyValuePair<string, object> keyVal in recordDic)
		{
			// Convert.ToInt32 parses the string key, so a non-numeric key throws FormatException.
			// Two keys naming the same level, such as "1" and "01", make Add throw
			// ArgumentException.
			int keyLv = System.Convert.ToInt32(keyVal.Key);
			long valueId = System.Convert.ToInt64(keyVal.Value);
			dbDataDic.Add(keyLv, valueId);
		}
    }
}
