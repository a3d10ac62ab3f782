/*
 * Loads the raid table once, through a lazily created singleton, into two collections that share
 * the same RaidDbData objects: a list sorted by ascending no and a dictionary keyed by id. It also
 * maps a raid type to its caption text.
 */
using System;
using System.Collections.Generic;

/// <summary>
/// レイドDB
/// </summary>
public class RaidDbMgr : DbMgr
{
	private static RaidDbMgr _instance;

	public List<RaidDbData> _sortedRaidDbDataList { get; private set; }

	private Dictionary<int, RaidDbData> _raidDbDataDic = new Dictionary<int, RaidDbData>();

	private RaidDbMgr() : base(DbId.RaidDb)
	{
	}

	public static RaidDbMgr Instance {
		get {
			if (_instance == null) {
				_instance = new RaidDbMgr();
				_instance.PreInit();
				_instance.Init();
				_instance.PostInit();
			}
			return _instance;
		}
	}

	public void Init()
	{
		var filePath = ResourcesPath.GetDbPath(_dbId);
		List<RaidDbRecord> recordList = new List<RaidDbRecord>();
		DbLoader<RaidDbRecord>.Load(filePath, recordList);

		// データをnoの小さい順にソート
		recordList.Sort((RaidDbRecord left, RaidDbRecord right) =>
		{
			if (left.no > right.no)
				return 1;
			if (left.no == right.no)
				return 0;
			return -1;
		});

		// リストを作る
		_sortedRaidDbDataList = new List<RaidDbData>();
		foreach(var record in recordList) {
			var raidDbData = new RaidDbData(record);
			_sortedRaidDbDataList.Add(raidDbData);

			// DBを作る
			_raidDbDataDic.Add(record.id, raidDbData);
		}
	}

	/// <summary>
	/// An id that was never loaded throws KeyNotFoundException.
	/// </summary>
	public RaidDbData GetRaidDbData(int id)
	{
		return _raidDbDataDic[id];
	}
	
	public static string GetRaidTypeStr(RaidType raidType)
	{
		string str = string.Empty;
		// Any raid type other than Magnazoger returns an empty string.
		switch(raidType) {
		case RaidType.Magnazoger:
			str = CapDbMgr.GetCap("magnazoger");
			break;
		}
		return str;
	}
}
