using UnityEngine;

using System.CodeDom;
using System.Collections.Generic;

// ライブラリ
using JsonFx.Json;

// Const
using static CommonDefine;

/// <summary>
/// 戦闘NPCデータ.
/// </summary>
public class BattleMissionInfoRecord
{
	/// <summary>
	/// ID.
	/// </summary>
	public int	id;

	/// <summary>
	/// 情報種別.
	/// </summary>
	public int	infoType;

	/// <summary>
	/// 戦闘NPCバフデータDBのID.
	/// </summary>
	public int	battleMissionBuffDbId;

	/// <summary>
	/// 戦闘NPCスロットパターンデータDBのID.
	/// </summary>
	public int	battleMissionTmSlotPatternProbDbId;
}

/// <summary>
/// 戦闘NPCデータ.
/// </summary>
public class BattleMissionInfoDbData
{
	/// <summary>
	/// ID.
	/// </summary>
	public int	id;


	/// <summary>
	/// 情報種別.
	/// </summary>
	public BattleMissionInfoType battleMissionInfoType;

	/// <summary>
	/// 戦闘NPCバフデータDBのID.
	/// </summary>
	public int	battleMissionBuffDbId;

	/// <summary>
	/// 戦闘NPCスロットパターンデータDBのID.
	/// </summary>
	public int	battleMissionTmSlotPatternProbDbId;

	/// <summary>
	/// Initializes a new instance of the <see cref="global::BattleMissionInfoDbData"/> class.
	/// </summary>
	/// <param name="record">Record.</param>
	public BattleMissionInfoDbData(BattleMissionInfoRecord record)
	{
		id = record.id;
		// The raw int is mapped at load time, so a value outside -1, 0 and 1 is stored as
		// InvalidType rather than failing.
		battleMissionInfoType = BattleMissionInfoDbMgr.GetBattleMissionInfoType(record.infoType);
		battleMissionBuffDbId = record.battleMissionBuffDbId;
		battleMissionTmSlotPatternProbDbId = record.battleMissionTmSlotPatternProbDbId;
	}
}

/// <summary>
/// 戦闘NPC情報.
/// </summary>
public class BattleMissionInfoDbMgr : DbMgr
{
	/// <summary>
	/// The _instance.
	/// </summary>
	private static BattleMissionInfoDbMgr _instance;

	/// <summary>
	/// 戦闘NPC情報マスターデータ.
	/// </summary>
	private Dictionary<long, BattleMissionInfoDbData> _battleMissionInfoDbDataDic = new Dictionary<long, BattleMissionInfoDbData>();

	/// <summary>
	/// Initializes a new instance of the <see cref="global::BattleMissionInfoDbMgr"/> class.
	/// </summary>
	private BattleMissionInfoDbMgr() : base(DbId.BattleMissionInfoDb)
	{
		// 処理なし.
	}

	/// <summary>
	/// Gets the instance.
	/// </summary>
	public static BattleMissionInfoDbMgr Instance
	{
		// Built on first access; PreInit, Init and PostInit run once, in that order, with no lock.
		get
		{
			if (_instance == null)
			{
				_instance = new BattleMissionInfoDbMgr();
				_instance.PreInit();
				_instance.Init();
				_instance.PostInit();
			}

			return _instance;
		}
	}

	/// <summary>
	/// 初期化.
	/// </summary>
	public void Init()
	{
		string path = ResourcesPath.GetDbPath(_dbId);
		List<BattleMissionInfoRecord> dbRecordList = new List<BattleMissionInfoRecord>();
		DbLoader<BattleMissionInfoRecord>.Load(path, dbRecordList);

		foreach (BattleMissionInfoRecord record in dbRecordList)
		{
			BattleMissionInfoDbData battleMissionNpcData = new BattleMissionInfoDbData(record);
			// A duplicate record id throws from Dictionary.Add and stops the load.
			_battleMissionInfoDbDataDic.Add(record.id, battleMissionNpcData);
		}
	}

	/// <summary>
	/// 指定した戦闘NPCID情報の設定データを返却.
	/// </summary>
	/// <returns>The battle mission npc data.</returns>
	/// <param name="battleMissionInfoDbId">Battle mission npc ID.</param>
	public BattleMissionInfoDbData GetBattleMissionInfoDbData(int battleMissionInfoDbId)
	{
		// Throws KeyNotFoundException for an id missing from the table.
		BattleMissionInfoDbData battleMissionNpcData = _battleMissionInfoDbDataDic[battleMissionInfoDbId];
		return battleMissionNpcData;
	}

	/// <summary>
	/// Intを戦闘NPC情報タイプに変換する.
	/// </summary>
	/// <returns>The battle mission info type.</returns>
	/// <param name="battleMissionInfoTypeInt">Battle mission info type.</param>
	public static BattleMissionInfoType GetBattleMissionInfoType(int battleMissionInfoTypeInt)
	{
		// Any unlisted number, not only -1, falls through to InvalidType; for example 2 becomes
		// InvalidType.
		BattleMissionInfoType battleMissionInfoType = BattleMissionInfoType.InvalidType;

		switch (battleMissionInfoTypeInt)
		{
			case -1:
				battleMissionInfoType = BattleMissionInfoType.InvalidType;
				break;
			case 0:
				battleMissionInfoType = BattleMissionInfoType.BattleMissionBuff;
				break;
			case 1:
				battleMissionInfoType = BattleMissionInfoType.TmSlotPatternAttack;
				break;
			default:
				break;
		}
		return battleMissionInfoType;
	}

}
