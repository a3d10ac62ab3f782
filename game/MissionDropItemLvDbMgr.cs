/*
 * Loads every drop-item level row into a dictionary keyed by id on first access to the singleton.
 * Its only lookup returns the row with id 1.
 */
using System.Collections.Generic;

/// <summary>
/// A plain row that DbLoader fills directly from the database file, with no conversion step.
/// </summary>
public class MissionDropItemLvDbData {
	public long id;
	public float prob;
	public int increaseLv;
	public int enableChangeBg;
}

public class MissionDropItemLvDbMgr : DbMgr
{
	////////////////////////////////////////////////////////////

	static MissionDropItemLvDbMgr _instance;

	/**
	 * @brief 生成
	 */
	MissionDropItemLvDbMgr() : base(DbId.MissionDropItemLvDb)
	{
	}

	////////////////////////////////////////////////////////////

	Dictionary<long, MissionDropItemLvDbData> _dbDataDic = new Dictionary<long, MissionDropItemLvDbData>();

	public static MissionDropItemLvDbMgr Instance{
		get {
			if (_instance == null) {
				_instance = new MissionDropItemLvDbMgr();
				_instance.PreInit();
				_instance.Init();			//データベースを初期化する
				_instance.PostInit();
			}
			
			return _instance;
		}
	}

	/**
	 * @brief Itemデータベースを初期化する
	 */
	public void Init()
	{
		string path = ResourcesPath.GetDbPath(_dbId);
		List<MissionDropItemLvDbData> missionDropItemLvDbDataList = new List<MissionDropItemLvDbData>();
		DbLoader<MissionDropItemLvDbData>.Load(path, missionDropItemLvDbDataList);		//データベースをロードする
		
		foreach (MissionDropItemLvDbData ddd in missionDropItemLvDbDataList) {
			// Add throws if two rows share an id.
			_dbDataDic.Add(ddd.id, ddd);
		}
	}

	public MissionDropItemLvDbData GetMissionDropItemLvDbDataByMatchSlot(){
		// This always reads row 1; the int literal widens to the long key, and a table without
		// that row throws KeyNotFoundException.
		MissionDropItemLvDbData missionDropItemLvDbData = _dbDataDic[1];
		return missionDropItemLvDbData;
	}

	public void LoadEmpty()
	{
	}
}
