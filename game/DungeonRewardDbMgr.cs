/*
 * Reads dungeon reward entries from the JSON table and keys them by id. The first access to
 * Instance builds the singleton and calls PreInit, Init and PostInit in that order, so lookups
 * always see a filled dictionary.
 */
using UnityEngine;
using System.Collections.Generic;

public class DungeonRewardDbMgr : DbMgr {
    static DungeonRewardDbMgr _instance = null;

	Dictionary<long, DungenRewardDbData> _dungenRewardDbDataDic = new Dictionary<long, DungenRewardDbData>();
    
	private DungeonRewardDbMgr()
		: base(DbId.DungeonRewardDb)
	{
	}
	public static DungeonRewardDbMgr Instance
	{
		get
		{
			if (_instance == null)
			{
				_instance = new DungeonRewardDbMgr();
				_instance.PreInit();
				_instance.Init();
				_instance.PostInit();
			}
            
			return _instance;
		}
	}

	public void Init()
	{
		// db json -> instance
		string path = ResourcesPath.GetDbPath(_dbId);
		// The list only carries the loaded entries into the dictionary; nothing keeps it after
		// Init returns.
		List<DungenRewardDbData> dataList = new List<DungenRewardDbData>();
		DbLoader<DungenRewardDbData>.Load(path, dataList);

		foreach (DungenRewardDbData data in dataList)
		{
			// A duplicate id throws while loading; GetDungenRewardDbData throws on an unknown id.
			_dungenRewardDbDataDic.Add(data.id, data);
		}
	}

	public DungenRewardDbData GetDungenRewardDbData(long id)
	{
		return _dungenRewardDbDataDic [id];
	}
}
