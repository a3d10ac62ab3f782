using UnityEngine;

using System.CodeDom;
using System.Collections.Generic;

// ライブラリ
using JsonFx.Json;

// Const
using static CommonDefine;

/// <summary>
/// 戦闘NPCバフDB.
/// </summary>
public class BattleMissionBuffDbMgr : DbMgr
{
	/// <summary>
	/// The _instance.
	/// </summary>
	private static BattleMissionBuffDbMgr _instance;

	/// <summary>
	/// 戦闘NPCバフマスターデータ
	/// </summary>
	private Dictionary<long, BattleMissionBuffDbData> _battleMissionBuffDbDataDic = new Dictionary<long, BattleMissionBuffDbData>();

	/// <summary>
	/// Initializes a new instance of the <see cref="global::BattleMissionBuffDbMgr"/> class.
	/// </summary>
	private BattleMissionBuffDbMgr() : base(DbId.BattleMissionBuffDb)
	{
		// 処理なし.
	}

	/// <summary>
	/// Gets the instance.
	/// </summary>
	public static BattleMissionBuffDbMgr Instance
	{
		// The first access builds the table and runs PreInit, Init and PostInit in that order;
		// there is no lock, so first access from two threads could build it twice.
		get
		{
			if (_instance == null)
			{
				_instance = new BattleMissionBuffDbMgr();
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
		List<BattleMissionBuffDbRecord> dbRecordList = new List<BattleMissionBuffDbRecord>();
		// The loader fills the list passed to it, so the list must be created before this call.
		DbLoader<BattleMissionBuffDbRecord>.Load(path, dbRecordList);

		foreach (BattleMissionBuffDbRecord record in dbRecordList)
		{
			BattleMissionBuffDbData battleMissionNpcBuffData = new BattleMissionBuffDbData(record);
			// Dictionary.Add throws on a duplicate id, so two records sharing an id stop the load.
			_battleMissionBuffDbDataDic.Add(record.id, battleMissionNpcBuffData);
		}
	}

	/// <summary>
	/// 指定した戦闘NPCバフDBIDの設定データを返却.
	/// </summary>
	/// <returns>The battle mission npc buff data.</returns>
	/// <param name="battleMissionBuffDbId">Battle mission npc buff ID.</param>
	public BattleMissionBuffDbData GetBattleMissionBuffDbData(int battleMissionBuffDbId)
	{
		// The indexer throws KeyNotFoundException for an unknown id; nothing here returns null.
		BattleMissionBuffDbData battleMissionNpcBuffData = _battleMissionBuffDbDataDic[battleMissionBuffDbId];
		return battleMissionNpcBuffData;
	}
}
