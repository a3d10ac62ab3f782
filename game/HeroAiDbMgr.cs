/*
 * Loads hero AI records from one data file on first Instance access, wraps each in HeroAiDbData
 * and stores it by its _id for direct lookup.
 */
using System.Collections.Generic;


/// <summary>
/// 英雄AIデータベースManager
/// </summary>
public class HeroAiDbMgr : DbMgr
{
	private static HeroAiDbMgr _instance;
	
	Dictionary<int, HeroAiDbData> _dbDataDic = new Dictionary<int, HeroAiDbData>();

	private HeroAiDbMgr() : base(DbId.HeroAiDb)
	{
	}

	public static HeroAiDbMgr Instance
	{
		get {
			if (_instance == null)
			{
				_instance = new HeroAiDbMgr();
				_instance.PreInit();
				_instance.Init();
				_instance.PostInit();
			}
			return _instance;
		}
	}

	public void Init()
	{
		string json = ResourcesPath.GetDbPath(_dbId);
		
		List<HeroAiRecord> records = new List<HeroAiRecord>();
		DbLoader<HeroAiRecord>.Load(json, records);
		foreach (HeroAiRecord record in records) {
			
			HeroAiDbData data = new HeroAiDbData(record);
			// Add throws ArgumentException when two records share an _id.
			_dbDataDic.Add(data._id, data);
		}
	}
	
	public HeroAiDbData GetHeroAiDbData(int heroAiDbId)
	{
		// The indexer throws KeyNotFoundException for an id not in the file.
		HeroAiDbData data = _dbDataDic[heroAiDbId];
		return data;
	}
}
