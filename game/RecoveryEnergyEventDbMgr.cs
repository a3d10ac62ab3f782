/*
 * Supplies energy-recovery event records by long id. The data comes either from the DB file,
 * loaded once by Init into a list and a dictionary, or, when RbDebug.newDbSystem is set, from a
 * SQLite query on Db.kaizinDb run on each call.
 */
using System.Collections.Generic;

public class RecoveryEnergyEventDataDb
{
	public long id;
	public float recoveryRatio; // 回復倍率
	
	public RecoveryEnergyEventDataDb()
	{
	}
}

public class RecoveryEnergyEventDbMgr : DbMgr
{
	private static RecoveryEnergyEventDbMgr _instance;
	
	private List<RecoveryEnergyEventDataDb>    _recoveryEnergyEventDataDbList = new List<RecoveryEnergyEventDataDb>();
	
	private Dictionary<long, RecoveryEnergyEventDataDb> _recoveryEnergyEventDataDbDic = new Dictionary<long, RecoveryEnergyEventDataDb>();
	
	private RecoveryEnergyEventDbMgr() : base(DbId.RecoveryEnergyEventDb)
	{
	}
	
	public static RecoveryEnergyEventDbMgr Instance {
		get {
			if (_instance == null) {
				_instance = new RecoveryEnergyEventDbMgr();
				_instance.PreInit();
				_instance.Init();
				_instance.PostInit();
			}
			return _instance;
		}
	}
	
	public void Init()
	{
		// In SQLite mode nothing is loaded, and both collections stay empty.
		if (RbDebug.newDbSystem) {
			return;
		}

		var filePath = ResourcesPath.GetDbPath(_dbId);
		DbLoader<RecoveryEnergyEventDataDb>.Load(filePath, _recoveryEnergyEventDataDbList);
		foreach (var recordData in _recoveryEnergyEventDataDbList) {
			_recoveryEnergyEventDataDbDic.Add(recordData.id, recordData);
		}
	}
	
	private RecoveryEnergyEventDataDb _GetDataFromQueryResult(SQLiteQuery q)
	{
		// Only the first matching row is read, and null is returned when there is none.
		// recoveryRatio is read as a double and narrowed to float.
		bool result = q.Step();
		if (!result) {
			return null;
		}

		var recordData = new RecoveryEnergyEventDataDb() {
			id = q.GetInteger("id"),
			recoveryRatio = (float)q.GetDouble("recoveryRatio")
		};

		return recordData;
	}
	
	public RecoveryEnergyEventDataDb GetRecoveryEnergyEventDataDb(long id)
	{
		if (RbDebug.newDbSystem) {
			var q = new SQLiteQuery(Db.kaizinDb, "SELECT * FROM RecoveryEnergyEventDb where id = " + id);
			var result = _GetDataFromQueryResult(q);
			q.Release();
			return result;
		}
		// The file-based source throws KeyNotFoundException for an unknown id.
		return _recoveryEnergyEventDataDbDic[id];
	}
}
