/*
 * Supplies reward type data by id: an isRefDb flag parsed from text, an icon path resolved for
 * bundle or non-bundle use, and a caption id. RbDebug.newDbSystem switches between a SQLite query
 * on each call and a dictionary filled once by Init.
 */
using System.Collections.Generic;

/// <summary>
/// リワードRDBレコード
/// </summary>
public class RewardTypeRecord
{
	public int    id;
	public string isRefDb;
	public string iconSpPath;
	public string iconSpName;
	public string nameCapId;
}

public class RewardTypeDbData
{
	public int    id;
	public bool   isRefDb;
	public string iconPath;
	public string nameCapId;

	public RewardTypeDbData(RewardTypeRecord record)
	{
		id         = record.id;
		nameCapId = record.nameCapId;

		// Only the exact lowercase string "true" sets the flag. "True", "1" or null all give
		// false.
		if (record.isRefDb == "true") {
			isRefDb = true;
		} else {
			isRefDb = false;
		}

		if (RbResources.Instance.useBundle) {
			iconPath = record.iconSpName;
		} else {
			// The sprite path and name are joined with no separator added.
			iconPath = record.iconSpPath + record.iconSpName;
		}
	}
};

public class RewardTypeDbMgr : DbMgr
{
	private static RewardTypeDbMgr _instance;

	private Dictionary<int, RewardTypeDbData>    _rewardTypeDbDataDic = new Dictionary<int, RewardTypeDbData>();

	private RewardTypeDbMgr() : base(DbId.RewardTypeDb)
	{
	}

	public static RewardTypeDbMgr Instance {
		get {
			if (_instance == null) {
				_instance = new RewardTypeDbMgr();
				_instance.PreInit();
				_instance.Init();
				_instance.PostInit();
			}
			return _instance;
		}
	}

	// データベースファイルからデータベースを作る
	public void Init()
	{
		// In SQLite mode the dictionary is never filled.
		if (RbDebug.newDbSystem) {
			return;
		}

		var filePath = ResourcesPath.GetDbPath(_dbId);

		List<RewardTypeRecord> recordList = new List<RewardTypeRecord>();
		DbLoader<RewardTypeRecord>.Load(filePath, recordList);

		foreach (var record in recordList) {
			var data = new RewardTypeDbData (record);
			this._rewardTypeDbDataDic.Add(data.id, data);
		}
	}
	
	
	private RewardTypeDbData _GetDataFromQueryResult(SQLiteQuery q)
	{
		// Only the first row is read, and null is returned when the query finds none.
		bool result = q.Step();
		if (!result) {
			return null;
		}

		var record = new RewardTypeRecord() {
			id = q.GetInteger("id"),
			isRefDb = q.GetString("isRefDb"),
			iconSpPath = q.GetString("iconSpPath"),
			iconSpName = q.GetString("iconSpName"),
			nameCapId = q.GetString("nameCapId")
		};
		
		var data = new RewardTypeDbData(record);
	
		return data;
	}

	// ゲットリワードタイプDBデータ
	public RewardTypeDbData GetRewardTypeDataDb(int id)
	{
		if (RbDebug.newDbSystem) {
			var q = new SQLiteQuery(Db.kaizinDb, "SELECT * FROM RewardTypeDb where id = " + id);
			var result = _GetDataFromQueryResult(q);
			q.Release();
			return result;
		}

		// An unknown id throws KeyNotFoundException in file mode.
		var data = this._rewardTypeDbDataDic[id];
		return data;
	}
	
	/// <summary>
	/// cardType is never read, so every call returns 2.
	/// </summary>
	public int GetRewardTypeDbId(CardType cardType)
	{
		int data;
		
		data = 2;
		
		return data;
	}
	
	public string GetInvalidRewardIconPath()
	{
		int data;
		
		data = 0;
		
		// Reads the reward type with id 0 and returns its icon path.
		RewardTypeDbData dbData = GetRewardTypeDataDb(data);
		
		return dbData.iconPath;
	}
}
