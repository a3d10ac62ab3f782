/*
 * Serves indicator event rows in one of two modes chosen by RbDebug.newDbSystem. With the flag
 * off, Init reads all rows from a data file into a list and an id-keyed dictionary. With it on,
 * Init loads nothing and each lookup runs a SQLite query instead. GetIndicatorUiPosType turns the
 * stored uiPosType integer into the enum.
 */
using System.Collections.Generic;


/// <summary>
/// IndicatorEventデータベースManager
/// </summary>
public class IndicatorEventDbMgr : DbMgr
{
	private static IndicatorEventDbMgr _instance;
	
	private List<IndicatorEventDataDb> _indicatorEventDataDbList = new List<IndicatorEventDataDb>();
	
	/// <summary>
	/// Key : id, Value : IndicatorEventDataDb
	/// </summary>
	private Dictionary<long , IndicatorEventDataDb> _indicatorEventDataDbDic = new Dictionary<long, IndicatorEventDataDb>();
	
	private IndicatorEventDbMgr() : base(DbId.IndicatorEventDb)
	{
	}

	public static IndicatorEventDbMgr Instance
	{
		get {
			if (_instance == null)
			{
				_instance = new IndicatorEventDbMgr();
				_instance.PreInit();
				_instance.Init();
				_instance.PostInit();
			}
			return _instance;
		}
	}

	public void Init()
	{
		// With the flag set the dictionary stays empty, so the flag must not change after first
		// Instance access.
		if (RbDebug.newDbSystem) {
			return;
		}
		
		string json = ResourcesPath.GetDbPath(_dbId);
		DbLoader<IndicatorEventDataDb>.Load(json, _indicatorEventDataDbList);
		
		foreach (IndicatorEventDataDb db in _indicatorEventDataDbList) {
			// A repeated id makes Add throw and stops loading the remaining rows.
			_indicatorEventDataDbDic.Add(db.id, db);
		}
	}
	
	private IndicatorEventDataDb _GetDataFromQueryResult(SQLiteQuery q)
	{
		// Only the first row is read, and a query with no rows returns null.
		if (q.Step() == false) {
			return null;
		}
		
		IndicatorEventDataDb data = new IndicatorEventDataDb {
			id = q.GetInteger("id"),
			speakerSide = q.GetInteger("speakerSide"),	//発言者
			dialogue = q.GetString("dialogue"),
			uiWithIndicatorName = q.GetString("uiWithIndicatorName"),
			uiPosType = q.GetInteger("uiPosType"),
		};
		
		return data;
	}
	
	/// <summary>
	/// IndicatorEventDBのデータを取得
	/// </summary>
	/// <param name="id">IndicatorEvent id</param>
	/// <returns></returns>
	public IndicatorEventDataDb GetIndicatorEventDataDb(long id)
	{
		// This branch queries the IndicatorEventDb table and returns null
		// when no row matches. The else branch throws for an unknown id.
		if (RbDebug.newDbSystem) {
			SQLiteQuery q = new SQLiteQuery(Db.kaizinDb, "SELECT * FROM IndicatorEventDb where id = " + id);
			IndicatorEventDataDb indicatorEventDataDb = _GetDataFromQueryResult(q);
			// The query is released only after the row's values have been read into the new
			// object.
			q.Release();
			
			return indicatorEventDataDb;
		}
		else {
			IndicatorEventDataDb indicatorEventDataDb = _indicatorEventDataDbDic[id];
			return indicatorEventDataDb;
		}
	}
	
	public static IndicatorUiPosType GetIndicatorUiPosType(int uiPosTypeInt)
	{
		// 0 maps to Top, 1 to Middle, and any other value stays InvalidType.
		IndicatorUiPosType uiPosType = IndicatorUiPosType.InvalidType;
		switch ((int)uiPosTypeInt)
		{
		case 0:
			uiPosType = IndicatorUiPosType.Top;
			break;
		case 1:
			uiPosType = IndicatorUiPosType.Middle;
			break;
		}
		
		return uiPosType;
	}
}
