/*
 * Loads enemy records from JSON on first access, in every mode, and keeps them as EnemyDbData by
 * id. On top of that it derives level-scaled stats, each growing linearly from its level-1 value,
 * and picks drop item ids by grade. It also builds a CardDataDb from an enemy, maps race numbers
 * to RaceType and resolves which enemy replaces another at a given level.
 */
using UnityEngine;
using System;
using System.Linq;
using System.Collections.Generic;

/// <summary>
/// Enemy db用クラス
/// </summary>
public class EnemyDbMgr : DbMgr
{
    static EnemyDbMgr _instance = null;

	/// <summary>
	/// EnemyDbデータ
	/// </summary>
	Dictionary<long, EnemyDbData>	_enemyDbDic = new Dictionary<long, EnemyDbData>();

	private EnemyDbMgr()
		: base(DbId.EnemyDb)
	{
	}
	public static EnemyDbMgr Instance
	{
		get
		{
			if (_instance == null)
			{
				_instance = new EnemyDbMgr();
				_instance.PreInit();
				_instance.Init();
				_instance.PostInit();
			}

			return _instance;
		}
	}

	/// <summary>
	/// 初期化
	/// </summary>
	public void Init()
	{
		// db json -> instance
		string path = ResourcesPath.GetDbPath(_dbId);
        List<EnemyRecord> tmpEnemyDbRecord = new List<EnemyRecord>();
		DbLoader<EnemyRecord>.Load(path, tmpEnemyDbRecord);

		foreach (EnemyRecord record in tmpEnemyDbRecord)
		{
			EnemyDbData tmpData = new EnemyDbData(record);
			// Add throws ArgumentException on a repeated id.
			_enemyDbDic.Add (tmpData.id, tmpData);
		}
	}

	public EnemyDbData GetEnemyDbData(long id)
	{
		// Throws KeyNotFoundException for an unknown id; IsExistEnemyDbData lets callers check
		// first.
		return _enemyDbDic [id];
	}

	public bool IsExistEnemyDbData(long id)
	{
		return _enemyDbDic.ContainsKey (id);
	}
	
	public CardDataDb GetCardDataDb(long id)
	{
		EnemyDbData enemyDbData = GetEnemyDbData (id);

		// Uses the enemy's level-1 guts and attack power, with no level growth, plus values read
		// from its kaizin card.
		CardDataDb cardDb = new CardDataDb()
		{
			_kaizinType		 = enemyDbData.kaizinType,
            _maxGuts         = enemyDbData.guts,
            _atkPower        = enemyDbData.atkPower,
			_specialActionDbId	 = enemyDbData.skill,
			_attackType		 = enemyDbData.atkType,
		};

		return cardDb;
	}

	public long GetEnemyDropItemDbIdBySearch(long id, DropItemGrade dropItemGrade)
	{
		EnemyDbData enemyDbData = GetEnemyDbData (id);

		int count = enemyDbData.dropItemDbIdListBySearch.Count;
		// The grade's enum value is the list index, so each enemy's list needs an entry for every
		// grade callers pass; otherwise the indexer throws ArgumentOutOfRangeException.
		int index = (int)dropItemGrade;
		long dropItemDbId = enemyDbData.dropItemDbIdListBySearch[index];

		return dropItemDbId;
	}

	public long GetEnemyDropItemDbIdBySteal(long id, DropItemGrade dropItemGrade)
	{
		EnemyDbData enemyDbData = GetEnemyDbData (id);
		
		int count = enemyDbData.dropItemDbIdListBySteal.Count;
        int index = (int)dropItemGrade;


        long dropItemDbId = enemyDbData.dropItemDbIdListBySteal[index];

		return dropItemDbId;
	}

	public static RaceType GetRaceType(int raceInt)
	{
		RaceType retRaceType = RaceType.InvalidType;

		// Numbers outside 0 to 4 yield RaceType.InvalidType.
		switch (raceInt)
		{
			case 0:	retRaceType = RaceType.Human;		break;
			case 1:	retRaceType = RaceType.Kaizin;		break;
			case 2:	retRaceType = RaceType.Hero;		break;
			case 3:	retRaceType = RaceType.UniversalCop; break;
			case 4:	retRaceType = RaceType.MagnaJogger;		break;
			default:											break;
		}

		return retRaceType;
	}

	public bool GetChaneEnemyDbId(long id, int lv, ref long changeEnemyDbId)
	{
		EnemyDbData enemyDbData = GetEnemyDbData(id);

		// Lvチェンジが無い場合falseを返します
        bool isChange = false;

        // 周回数に対するLVをチェック、EnemyDbのchangeEnemyByLvを参照
        // BinarySearchを使うため、キーは昇順で並んでいる前提
        int[] lvKeyArray = enemyDbData.changeEnemyByLvDic.Keys.ToArray();

        // When lv is not a key, BinarySearch returns the bitwise complement of the insertion
        // point, so -1 means lv is below every key and no change applies.
        int retIndex = System.Array.BinarySearch(lvKeyArray, lv);

        if (retIndex != -1)
        {
            isChange = true;

            int changeKeyLv = 0;

            if (retIndex < 0)
            {
                // Turns ~n into n - 1, the index of the largest key below lv. Keys [1, 10, 20]
                // with lv 15 give -3, then 3, then 1, which selects key 10; lv 25 gives -4 and
                // selects key 20.
                retIndex *= -1;
                retIndex -= 2;
            }

            changeKeyLv = lvKeyArray [retIndex];

            changeEnemyDbId = enemyDbData.changeEnemyByLvDic [changeKeyLv];
        }

        return isChange;
	}

	public static int GetMaxGuts(int enemyDbId, int lv)
	{
		EnemyDbData enemyDbData = Instance.GetEnemyDbData(enemyDbId);
        // Growth is linear from level 1: guts 100, upGuts 5 and lv 10 give 100 + 5 * 9 = 145, and
        // lv 1 gives the base value.
        int maxGuts = enemyDbData.guts + enemyDbData.upGuts * (lv - 1);
        return maxGuts;
	}

    public static int GetMaxGuts(int enemyDbId, float lv)
    {
        EnemyDbData enemyDbData = Instance.GetEnemyDbData(enemyDbId);
        // This float overload truncates the growth toward zero; for example, upGuts 5 and lv 2.5
        // add (int)7.5 = 7.
        int maxGuts = enemyDbData.guts + (int)(enemyDbData.upGuts * (lv - 1f));
        return maxGuts;
    }

	public static int GetAttackPower(int enemyDbId, int lv)
	{
		EnemyDbData enemyDbData = Instance.GetEnemyDbData(enemyDbId);
        int attackPower = enemyDbData.atkPower + enemyDbData.upPower * (lv - 1);
        return attackPower;
	}

    public static int GetAttackPower(int enemyDbId, float lv)
    {
        EnemyDbData enemyDbData = Instance.GetEnemyDbData(enemyDbId);
        int attackPower = enemyDbData.atkPower + (int)(enemyDbData.upPower * (lv - 1f));
        return attackPower;
    }

	public static int GetSpeed(int enemyDbId, int lv)
	{
		EnemyDbData enemyDbData = Instance.GetEnemyDbData(enemyDbId);
        int speed = enemyDbData.spd + enemyDbData.upSpd * (lv - 1);
        return speed;
	}

    public void LoadEmpty() {  }
}
