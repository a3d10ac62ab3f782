/*
 * Loads the daily mission table once and indexes each row by id; a repeated id throws
 * ArgumentException on load, and an unknown id throws KeyNotFoundException on lookup.
 */
using System.Collections.Generic;

public class DailyMissionDataDb
{
	public int id;
	public int dayOfWeek;
	public string descCapId;
}

public class DailyMissionDataDbMgr : DbMgr
{
	private static DailyMissionDataDbMgr _instance;
	
	private Dictionary<int, DailyMissionDataDb> _dbDic = new Dictionary<int, DailyMissionDataDb>();
	
	private DailyMissionDataDbMgr() : base(DbId.DailyMissionDataDb) {}
	
	public static DailyMissionDataDbMgr Instance 
	{
		get
		{
			if (_instance == null)
			{
				_instance = new DailyMissionDataDbMgr();
				_instance.PreInit();
				_instance.Init();
				_instance.PostInit();
			}
			return _instance;
		}
	}
	
	public void Init()
	{
		string path = ResourcesPath.GetDbPath(_dbId);
		List<DailyMissionDataDb> list = new List<DailyMissionDataDb>();
		DbLoader<DailyMissionDataDb>.Load(path, list);
		
		foreach (DailyMissionDataDb record in list)
		{
			_dbDic.Add(record.id, record);
		}
	}
	
	public DailyMissionDataDb GetDailyMissionDataDb(int id)
	{
		DailyMissionDataDb db = _dbDic[id];
		return db;
	}
}
