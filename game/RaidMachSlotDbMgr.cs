/*
 * Loads raid-mode slot definitions into a singleton dictionary keyed by id, storing the loaded
 * records as they are. Slots can then be looked up by id or by name, and a fixed mapping turns an
 * action type into a slot id. Callers get the same objects the dictionary holds.
 */
using System.Collections.Generic;

using DbData = RaidMachSlotDbData;

public class RaidMachSlotDbData : SlotDataDb
{
	// 連続ゲット数
	public int accCoinLv;
}

public class RaidMachSlotDbMgr : SlotDbMgr
{
	private static RaidMachSlotDbMgr _instance;

	private Dictionary<int, DbData> _dbDataDic = new Dictionary<int, DbData>();

	private RaidMachSlotDbMgr() : base(DbId.RmSlotDb)
	{
	}

	public static RaidMachSlotDbMgr Instance {
		get {
			if (_instance == null) {
				_instance = new RaidMachSlotDbMgr();
				_instance.PreInit();
				_instance.Init();
				_instance.PostInit();
			}
			return _instance;
		}
	}

	public override void Init()
	{
		var filePath = ResourcesPath.GetDbPath(_dbId);
		List<RaidMachSlotDbData> recordList = new List<RaidMachSlotDbData>();
		DbLoader<RaidMachSlotDbData>.Load(filePath, recordList);

		// DBを作る
		foreach(var record in recordList) {
			// A repeated id in the file makes Add throw and stops the load part way through.
			_dbDataDic.Add(record.id, record);
		}
	}

	public RaidMachSlotDbData GetRaidMachSlotDbData(int id)
	{
		var data = _dbDataDic[id];
		return data;
	}
	
	/// <summary>
	/// Scans the dictionary and returns the first entry whose name matches, in enumeration order,
	/// or null when no slot has that name.
	/// </summary>
	public override SlotDataDb GetSlotDataDb(string slotName)
	{
		SlotDataDb slotDataDb = null;
		foreach(var kv in _dbDataDic) {
			if(kv.Value.name == slotName) {
				slotDataDb = kv.Value;
				break;
			}
		}
		return slotDataDb;
	}

	/// <summary>
	/// Special gives 1, Support 2, Search 3, Evade 4, Recovery 5, Chance 6 and Critical 7. Any
	/// other action type gives 0.
	/// </summary>
	public static int GetSlotId(ActionType actionType)
	{
		int slotId = 0;
		switch (actionType) {
		case ActionType.Special:
			slotId = 1;
			break;
		case ActionType.Support:
			slotId = 2;
			break;
		case ActionType.Search:
			slotId = 3;
			break;
		case ActionType.Evade:
			slotId = 4;
			break;
		case ActionType.Recovery:
			slotId = 5;
			break;
		case ActionType.Chance:
			slotId = 6;
			break;
		case ActionType.Critical:
			slotId = 7;
			break;
		default:
			break;
		}
		return slotId;
	}

	public override string GetSlotName(int id)
	{
		// Unlike the lookup by name, an unknown id here throws KeyNotFoundException instead of
		// returning null.
		var data = _dbDataDic[id];
		return data.name;
	}

	public override SlotDataDb GetSlotDataDb(int id)
	{
		var data = _dbDataDic[id];
		return data;
	}

	/// <summary>
	/// Returns the internal dictionary itself, so anything a caller changes also changes later
	/// lookups.
	/// </summary>
	public Dictionary<int, RaidMachSlotDbData> GetSlotDataDbDict()
	{
		return _dbDataDic;
	}
}
