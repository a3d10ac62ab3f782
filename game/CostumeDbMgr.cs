/*
 * Serves costume rows by costume id and leader id from one of two sources, chosen by
 * RbDebug.newDbSystem. With it off, Init loads every row and files it under its leaderId, in
 * dictionaries pre-created for leader ids 1 through LeaderDbMgr's count. With it on, Init returns
 * early and each GetCostumeDbData call runs an SQLite query instead. Either way, CostumeRecord
 * rows become CostumeDbData, which merges each path and name pair into one asset path.
 */
using System.Collections.Generic;

public class CostumeRecord
{
	public long 		id;
	public string		nameCapId;
	public string		leaderClassNameCapId;
	public long			leaderId;
	public string		iconSpPath;
	public string		iconSpName;
	public string		illustSpPath;
	public string		illustSpName;
	public string		illustMatPath;
	public string		illustMatName;
	public string		portraitSpPath;
	public string		portraitSpName;
	public int			offensePower;
	public int			defensePower;
	public string		descCapId;
}

public class CostumeDbData
{
	public long 	id;
	public string	nameCapId;
	public string	leaderClassNameCapId;
	public long		leaderId;
	public string	iconPath;
	public string	illustPath;
	public string	illustMatPath;
	public string	portraitPath;
	public int		offensePower;
	public int		defensePower;
	public string	descCapId;
	
	public CostumeDbData(CostumeRecord record) 
	{
		id = record.id;
		nameCapId = record.nameCapId;
		leaderClassNameCapId = record.leaderClassNameCapId;
		leaderId = record.leaderId;
		// With bundles on, only the asset name is kept; otherwise the folder path and the name are
		// concatenated into one string.
		if (RbResources.Instance.useBundle)
		{
			iconPath = record.iconSpName;
			illustPath = record.illustSpName;
			illustMatPath = record.illustMatName;
			portraitPath = record.portraitSpName;
		}
		else
		{
			iconPath = record.iconSpPath + record.iconSpName;
			illustPath = record.illustSpPath + record.illustSpName;
			illustMatPath = record.illustMatPath + record.illustMatName;
			portraitPath = record.portraitSpPath + record.portraitSpName;
		}
		offensePower = record.offensePower;
		defensePower = record.defensePower;
		descCapId = record.descCapId;
	}
}

public class CostumeDbDicData
{
	public Dictionary<long, CostumeDbData> _costumeDbDataDic = new Dictionary<long, CostumeDbData>();
}

public class CostumeDbMgr : DbMgr
{
	private static CostumeDbMgr _instance;
	
	private Dictionary<long, CostumeDbDicData> _costumeDbDataOfkaizinTypeDic = new Dictionary<long, CostumeDbDicData>();
	
	private CostumeDbMgr() : base(DbId.CostumeDb) {}
	
	public static CostumeDbMgr Instance 
	{
		get
		{
			if (_instance == null)
			{
				_instance = new CostumeDbMgr();
				// Only Init runs here; PreInit and PostInit are not called for this manager.
				_instance.Init(LeaderDbMgr.Instance);
			}
			return _instance;
		}
	}
	
	public void Init(LeaderDbMgr leaderDbMgr)
	{
		if (RbDebug.newDbSystem)
		{
			return;
		}

		string path = ResourcesPath.GetDbPath(_dbId);
		List<CostumeRecord> list = new List<CostumeRecord>();
		DbLoader<CostumeRecord>.Load(path, list);
		// Buckets exist only for leader ids 1 to GetLeaderCount(), for example 1 to 5 for five
		// leaders, so a row with leaderId 0 or 6 throws KeyNotFoundException below.
		for (long i = 1; i <= leaderDbMgr.GetLeaderCount(); i++)
		{
			CostumeDbDicData costumeDbDicData = new CostumeDbDicData();
			_costumeDbDataOfkaizinTypeDic.Add(i, costumeDbDicData);
		}
		
		foreach (CostumeRecord record in list)
		{
			CostumeDbData db = new CostumeDbData(record);
			CostumeDbDicData costumeDbDicData = _costumeDbDataOfkaizinTypeDic[db.leaderId];
			// A duplicate costume id under one leader throws ArgumentException.
			costumeDbDicData._costumeDbDataDic.Add(db.id, db);
		}
	}
	
	private CostumeDbData _GetDataFromQueryResult(SQLiteQuery q)
	{
		// Only the first result row is read; when there is no row, the result is null.
		if (!q.Step())
		{
			return null;
		}
		
		return new CostumeDbData(new CostumeRecord()
		{
		    id = q.GetInteger("id"),
			nameCapId = q.GetString("nameCapId"),
			leaderClassNameCapId = q.GetString("leaderClassNameCapId"),
			leaderId = q.GetInteger("leaderId"),
			iconSpPath = q.GetString("iconSpPath"),
			iconSpName = q.GetString("iconSpName"),
			illustSpPath = q.GetString("illustSpPath"),
			illustSpName = q.GetString("illustSpName"),
			illustMatPath = q.GetString("illustMatPath"),
			illustMatName = q.GetString("illustMatName"),
			portraitSpPath = q.GetString("portraitSpPath"),
			portraitSpName = q.GetString("portraitSpName"),
			offensePower = q.GetInteger("offensePower"),
			defensePower = q.GetInteger("defensePower"),
			descCapId = q.GetString("descCapId")
		});
	}
	
	public CostumeDbData GetCostumeDbData(long id, long leaderId)
	{
		if (RbDebug.newDbSystem)
		{
			// The query is built by concatenating the two numbers and is released after the row is
			// read; a missing row returns null instead of throwing.
			SQLiteQuery q = new SQLiteQuery(Db.kaizinDb, "SELECT * FROM CostumeDb where id = " + id + " and leaderId = " + leaderId);
			CostumeDbData result = _GetDataFromQueryResult(q);
			q.Release();
			return result;
		}
		else
		{
			// The in-memory lookup throws KeyNotFoundException for an unknown leader id or costume
			// id.
			CostumeDbDicData costumeDbDicData = _costumeDbDataOfkaizinTypeDic[leaderId];
			CostumeDbData costumeDbData = costumeDbDicData._costumeDbDataDic[id];
			return costumeDbData;
		}
	}
}
