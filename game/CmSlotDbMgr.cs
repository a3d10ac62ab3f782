/*
 * Loads the slot master table into the slot list and id dictionary held by the SlotDbMgr base, and
 * exposes that data along with a string-to-MissionEventType mapping that the slot pattern data
 * constructor calls. Instance builds the singleton on first access and runs PreInit, Init and
 * PostInit in that order.
 */
using UnityEngine;

using System.CodeDom;
using System.Collections.Generic;

// ライブラリ
using JsonFx.Json;

// Const
using static CommonDefine;

public class CmSlotDbMgr : SlotDbMgr {

	/// <summary>
	/// The _instance.
	/// </summary>
	private static CmSlotDbMgr _instance;

	private CmSlotDbMgr() : base(DbId.CmSlotDb)
	{
	}

	public static CmSlotDbMgr Instance
	{
		get
		{
			if (_instance == null)
			{
				_instance = new CmSlotDbMgr();
				_instance.PreInit();
				_instance.Init();
				_instance.PostInit();
			}

			return _instance;
		}
	}

	public override void Init()
	{
		// When the SQLite path is active nothing is loaded here, so the list and dictionary stay
		// empty.
		if(RbDebug.newDbSystem) {
			return;
		}

		string path = ResourcesPath.GetDbPath(_dbId);
		
		List<CmSlotDataDb> dbDataList = new List<CmSlotDataDb>();
		DbLoader<CmSlotDataDb>.Load(path, dbDataList);
		
		foreach (CmSlotDataDb slotDataDb in dbDataList)
		{
			// Bundled assets are addressed by bare name; otherwise the directory and name are
			// joined, e.g. "Icons/" and "slot01" give "Icons/slot01".
			if (RbResources.Instance.useBundle) {
				slotDataDb.iconTxPath = slotDataDb.iconTxName;
				slotDataDb.iconMatPath = slotDataDb.iconMatName;
			} else {
				slotDataDb.iconTxPath = string.Format("{0}{1}", slotDataDb.iconTxPath, slotDataDb.iconTxName);
				slotDataDb.iconMatPath = string.Format("{0}{1}", slotDataDb.iconMatPath, slotDataDb.iconMatName);
			}
			_slotDataDbList.Add(slotDataDb);
		}
		
		foreach (CmSlotDataDb slotDataDb in dbDataList)
		{
			// Add throws on a repeated id, and by then every record is already in the list.
			_slotDataDbDic.Add(slotDataDb.id, slotDataDb);
		}
	}

	private CmSlotDataDb _GetDataFromQueryResult(SQLiteQuery q)
	{
		// Reads only the current row and returns null when the query has no row; columns not read
		// here, such as the material path and name, stay unset.
		if(!q.Step()) return null;
		return new CmSlotDataDb(){
			id = q.GetInteger("id"),
			name = q.GetString("name"),
			iconAtlasSpName = q.GetString("iconAtlasSpName"),
			iconTxPath = q.GetString("iconTxPath"),
			iconTxName = q.GetString("iconTxName"),
		};
	}



	/// <summary>
	/// Strからミッションイベントタイプに変換する.
	/// </summary>
	/// <returns>The mission event type.</returns>
	/// <param name="eventType">Event type.</param>
	public static MissionEventType GetMissionEventType(string eventType)
	{
		// Unmatched or null strings keep InvalidType.
		MissionEventType missionEventType = MissionEventType.InvalidType;

		switch (eventType)
		{
		case "ConquestEvent":
			missionEventType = MissionEventType.ConquestEvent;
			break;
		case "PartsCardRewardEvent":
			missionEventType = MissionEventType.PartsCardReward;
			break;
		case "KaizinCardRewardEvent":
			missionEventType = MissionEventType.KaizinCardReward;
			break;
		case "AccidentBattleEvent":
			missionEventType = MissionEventType.AcdBattle;
			break;
		case "RecoveryCoinEvent":
			missionEventType = MissionEventType.RecoveryCoin;
			break;
		case "ReplayEvent":
			missionEventType = MissionEventType.ReplayEvent;
			break;
		default:
			break;
		}
		
		return missionEventType;
	}

	/// <summary>
	/// 所有スロットIDリストを外部出力.
	/// </summary>
	public void GetSlotIdList(List<int> slotIdList)
	{
		// Appends to the caller's list without clearing it first.
		foreach (int slotId in _slotDataDbDic.Keys)
		{
			slotIdList.Add(slotId);
		}
	}

	/// <summary>
	/// 所有スロットデータDictをを外部出力.
	/// </summary>
	public Dictionary<int, SlotDataDb> GetSlotDataDbDict()
	{
		// Returns the live dictionary, so edits made by the caller change the manager's data.
		return _slotDataDbDic;
	}
}
