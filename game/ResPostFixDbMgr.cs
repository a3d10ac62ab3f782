/*
 * Maps each language type to a resource postfix string. The table is loaded once into a singleton
 * dictionary keyed by the integer value of the enum.
 */
using System.Collections.Generic;

public class ResPostFixDb
{
	public int id;
	public string postFix;
}

public class ResPostFixDbMgr : DbMgr
{
	private static ResPostFixDbMgr _instance;

	private Dictionary<int, ResPostFixDb> _dbDic = new Dictionary<int, ResPostFixDb>();

	private ResPostFixDbMgr() : base(DbId.ResPostFixDb)
	{
	}

	public static ResPostFixDbMgr Instance {
		get {
			if (_instance == null) {
				_instance = new ResPostFixDbMgr();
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
		List<ResPostFixDb> recordList = new List<ResPostFixDb>();
		DbLoader<ResPostFixDb>.Load(filePath, recordList);
		foreach(var record in recordList) {
			_dbDic.Add(record.id, record);
		}
	}

	public static string GetPostFix(CommonDefine.LangType langType)
	{
		// A static shortcut through the singleton. A language with no record throws
		// KeyNotFoundException.
		return Instance.GetResPostFixDb(langType).postFix;
	}
	
	public ResPostFixDb GetResPostFixDb(CommonDefine.LangType langType)
	{
		// A record's id must equal (int)langType. For example, a language whose enum value is 2
		// reads the record with id 2.
		var id = (int)langType;
		var data = _dbDic[id];
		return data;
	}
}
