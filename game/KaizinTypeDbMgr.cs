/*
 * Serves kaizin type rows either from a SQLite table, when RbDebug.newDbSystem is set, or from a
 * dictionary filled by Init from a data file. The two GetKaizinTypeDataDb overloads take an
 * integer id or a KaizinType, and GetKaizinType maps stored integers to the enum.
 */
using System.Collections.Generic;
using UnityEngine;


/// <summary>
/// 怪神ちゃんを発動したときに、特効で倍率がかかる可愛さAP属性テーブルManager
/// </summary>
public class KaizinTypeDbMgr : DbMgr
{
	private static KaizinTypeDbMgr _instance;
	
	/// <summary>
	/// key : id, value : KaizinTypeDataDb
	/// </summary>
	private Dictionary<int, KaizinTypeDataDb> _dbDataDic = new Dictionary<int, KaizinTypeDataDb>();
	
	private KaizinTypeDbMgr() : base(DbId.KaizinTypeDb)
	{
	}

	public static KaizinTypeDbMgr Instance
	{
		get {
			if (_instance == null)
			{
				_instance = new KaizinTypeDbMgr();
				_instance.PreInit();
				_instance.Init();
				_instance.PostInit();
			}
			return _instance;
		}
	}

	public void Init()
	{
		// With the flag set the dictionary stays empty, so GetDbDataDic returns nothing and the
		// flag must not change after first use.
		if (RbDebug.newDbSystem) {
			return;
		}
		
		string json = ResourcesPath.GetDbPath(_dbId);

		List<KaizinTypeDataDb> loadingDbList = new List<KaizinTypeDataDb>();

		DbLoader<KaizinTypeDataDb>.Load(json, loadingDbList);
		foreach (KaizinTypeDataDb db in loadingDbList)
		{
			_dbDataDic.Add(db.id, db);
		}
	}
	
	private KaizinTypeDataDb _GetDataFromQueryResult(SQLiteQuery q)
	{
		// Only the first matching row is read, and no row returns null.
		if (q.Step() == false) {
			return null;
		}
		
		KaizinTypeDataDb data = new KaizinTypeDataDb {
			id = q.GetInteger("id"),
			nameCapId = q.GetString("nameCapId"),
			iconWithBgSpName = q.GetString("iconWithBgSpName"),
			imageSpName = q.GetString("imageSpName"),
			iconSpName = q.GetString("iconSpName"),
			charSelImageSpName = q.GetString("charSelImageSpName"),
		};
		
		return data;
	}

	/// <summary>
	/// IDから怪神ちゃん属性のDataを引っ張ってくる
	/// </summary>
	/// <param name="kaizinTypeId"></param>
	/// <returns></returns>
	public KaizinTypeDataDb GetKaizinTypeDataDb(int kaizinTypeId)
	{
		if (RbDebug.newDbSystem) {
			SQLiteQuery q = new SQLiteQuery(Db.kaizinDb, "SELECT * FROM KaizinTypeDb where id = " + kaizinTypeId);
			// The finally block releases the query whether reading succeeds or throws.
			try {
				return _GetDataFromQueryResult(q);
			}
			finally {
				q.Release();
			}
		}
		else {
			// An id missing from the file throws KeyNotFoundException.
			KaizinTypeDataDb kaizinTypeDataDb = _dbDataDic[kaizinTypeId];
			return kaizinTypeDataDb;
		}
	}
	
	/// <summary>
	/// KaizinTypeからデータを引っ張ってくる
	/// </summary>
	/// <param name="kaizinType"></param>
	/// <returns></returns>
	public KaizinTypeDataDb GetKaizinTypeDataDb(KaizinType kaizinType)
	{
		// The enum's integer value is the table id, and the dictionary branch delegates to the
		// integer overload.
		int kaizinTypeId = (int)kaizinType;
		if (RbDebug.newDbSystem) {
			SQLiteQuery q = new SQLiteQuery(Db.kaizinDb, "SELECT * FROM KaizinTypeDb where id = " + kaizinTypeId);
			try {
				return _GetDataFromQueryResult(q);
			}
			finally {
				q.Release();
			}
		}
		else {
			return GetKaizinTypeDataDb(kaizinTypeId);
		}
	}
	
	public static KaizinType GetKaizinType(int kaizinTypeInt)
	{
		KaizinType kaizinType = KaizinType.InvalidType;

		// -1 and 0 both become None, 1 to 3 map to Super, Mechanic and Occult, and anything else
		// stays InvalidType, so 2 gives Mechanic.
		switch ((int)kaizinTypeInt)
		{
		case -1:
			kaizinType = KaizinType.None;
			break;
		case 0:
			kaizinType = KaizinType.None;
			break;
		case 1:
			kaizinType = KaizinType.Super;
			break;
		case 2:
			kaizinType = KaizinType.Mechanic;
			break;
		case 3:
			kaizinType = KaizinType.Occult;
			break;
		default:
			break;
		}
		
		return kaizinType;
	}
	
	/// <summary>
	/// KaizinTypeDbDataを取得
	/// </summary>
	/// <returns></returns>
	public Dictionary<int, KaizinTypeDataDb> GetDbDataDic()
	{
		// The internal dictionary is returned, not a copy.
		return _dbDataDic;
	}
}
