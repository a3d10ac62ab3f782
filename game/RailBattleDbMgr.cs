/*
 * Loads rail battle stages into a singleton dictionary keyed by id. Each record becomes a
 * RailBattleDbData whose background path depends on whether asset bundles are in use.
 */
using System.Collections.Generic;

/// <summary>
/// レイルバトルDBデータレコード
/// </summary>
public class RaildBattleDbRecord
{
	public int    id;
	public int    no;
	public int reqEnergy;
	public string bgPath;
	public string bgName;
}

/// <summary>
/// レイルバトルDBデータ
/// </summary>
public class RailBattleDbData
{
	public int    _id;                      // id
	public int    _no;                      // No
	public int    _requiredEnergy;          // 必要電力量
	public string _bgPath;                   // 背景パス名

	public RailBattleDbData(RaildBattleDbRecord record)
	{
		_id              = record.id;
		_no              = record.no;

		_requiredEnergy = record.reqEnergy;

		// The choice is made once, when each record is converted, so useBundle must already be set
		// before the first call to Instance.
		if (RbResources.Instance.useBundle) {
			_bgPath = record.bgName;
		} else {
			// The two strings are joined without adding a separator, so any separator must already
			// be in bgPath. For example, "bg/" and "stage1" give "bg/stage1".
			_bgPath = record.bgPath + record.bgName;
		}
	}
}

/// <summary>
/// レイルバトルDB管理クラス
/// </summary>
public class RailBattleDbMgr : DbMgr
{

	private static RailBattleDbMgr _instance;  // レイルバトルDB
	
	// レイルバトルデータベース
	private Dictionary<int, RailBattleDbData>    _railBattleDbDataDic = new Dictionary<int, RailBattleDbData>();
	
	// コンストラクタ
	private RailBattleDbMgr() : base(DbId.RailBattleDb)
	{

	}

	// インスタンス取得
	public static RailBattleDbMgr Instance {
		get {
			if (_instance == null) {
				_instance = new RailBattleDbMgr();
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

		var filePath = ResourcesPath.GetDbPath(_dbId);
		List <RaildBattleDbRecord> recordList = new List <RaildBattleDbRecord>();

		// DBファイルのロード
		DbLoader<RaildBattleDbRecord>.Load(filePath, recordList);

		foreach (var record in recordList) {
			var data = new RailBattleDbData(record);
			// A repeated id makes Add throw and leaves the dictionary partly filled.
			this._railBattleDbDataDic.Add(record.id, data);
		}
	}

	// ゲットレイルバトルDBデータ
	public RailBattleDbData GetRailBattleDbData(int id)
	{
		// An unknown id throws KeyNotFoundException.
		return this._railBattleDbDataDic[id];
	}
}
