/*
 * Provides rarity display data by id: sprite names, icon paths, image font paths and border
 * texture paths. When RbDebug.newDbSystem is set, each lookup runs a SQLite query against
 * Db.kaizinDb. Otherwise Init loads the DB file once into a dictionary. Both sources build
 * RarityDbData from a RarityRecord, so bundle and non-bundle paths are resolved the same way
 * either way.
 */
using System.Collections.Generic;

/// <summary>
/// レアリティRDBレコード
/// </summary>
public class RarityRecord
{
	public int    id;                            // ID
	public string spName;                        // スプライト名
	public string kaizinThumbBorderSpName;       // KaizinThumb用のレアリティ枠のスプライト名
	public string partsThumbBorderSpName;       // PartsThumb用のレアリティ枠のスプライト名
	public string iconPath;
	public string kaizinIconName;
	public string partsIconName;
	public string imgFontPath;	//色付きのImage Font
	public string imgFontName;
	//テキストに付ける縁取りの画像データ
	public string borderTxPath;
	public string borderTxName;
}

/// <summary>
/// レアリティDBデータ
/// </summary>
public class RarityDbData
{
	public int    id;                            // ID
	public string spName;                        // スプライト名
	public string kaizinThumbBorderSpName;       // KaizinThumb用のレアリティ枠のスプライト名
	public string partsThumbBorderSpName;        // PartsThumb用のレアリティ枠のスプライト名
	public string kaizinIconPath;                // kazinICON
	public string partsIconPath;                // partsICON
	public string imgFontPath;	//色付きのImage Font
	public string borderTxPath;	//テキストに付ける縁取りの画像データ

	public RarityDbData(RarityRecord record)
	{
		id                        = record.id;
		spName                    = record.spName;
		kaizinThumbBorderSpName   = record.kaizinThumbBorderSpName;
		partsThumbBorderSpName    = record.partsThumbBorderSpName;

		// bundle仕様
		if (RbResources.Instance.useBundle) {
			kaizinIconPath = record.kaizinIconName;
			partsIconPath = record.partsIconName;
			imgFontPath = record.imgFontName;
			borderTxPath = record.borderTxName;
		} else {
			kaizinIconPath = record.iconPath + record.kaizinIconName;
			partsIconPath = record.iconPath + record.partsIconName;
			imgFontPath = record.imgFontPath + record.imgFontName;
			borderTxPath = record.borderTxPath + record.borderTxName;
		}
	}
};

/// <summary>
/// レアリティDB管理クラス
/// </summary>
public class RarityDbMgr : DbMgr
{
	private static RarityDbMgr _instance;        // レアリティDB管理クラス
	
	private Dictionary<int, RarityDbData>    _dbDataDic = new Dictionary<int, RarityDbData>();

	// コンストラクタ
	private RarityDbMgr() : base(DbId.RarityDb)
	{
	}

	// インスタンス取得
	public static RarityDbMgr Instance {
		get {
			if (_instance == null) {
				_instance = new RarityDbMgr();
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
		// With the SQLite source, the dictionary stays empty, so GetDbDataDic returns an empty
		// dictionary in that mode.
		if (RbDebug.newDbSystem) {
			return;
		}

		var filePath = ResourcesPath.GetDbPath(_dbId);

		List<RarityRecord> recordList = new List<RarityRecord>();
		DbLoader<RarityRecord>.Load(filePath, recordList);

		foreach (var record in recordList) {
			var data = new RarityDbData(record);
			this._dbDataDic.Add(data.id, data);
		}
	}
	
	private RarityDbData _GetDataFromQueryResult(SQLiteQuery q)
	{
		// Reads only the first row. When Step finds no row it returns null, and GetRarityDbData
		// passes that null on to its caller.
		RarityDbData data = null;

		bool result = q.Step();
		if (!result) {
			return data;
		}
		
		RarityRecord record = new RarityRecord();

		record.id                        = q.GetInteger("id");
		record.spName                    = q.GetString("spName");
		record.iconPath                  = q.GetString("iconPath");
		record.kaizinIconName            = q.GetString("kaizinIconName");
		record.partsIconName             = q.GetString("partsIconName");
		record.kaizinThumbBorderSpName   = q.GetString("kaizinThumbBorderSpName");
		record.partsThumbBorderSpName    = q.GetString("partsThumbBorderSpName");
		record.imgFontPath               = q.GetString("imgFontPath");
		record.imgFontName               = q.GetString("imgFontName");
		record.borderTxPath              = q.GetString("borderTxPath");
		record.borderTxName              = q.GetString("borderTxName");
		
		data = new RarityDbData(record);
		
		return data;
	}
	
	// ゲットレアリティデータDB
	public RarityDbData GetRarityDbData(int id)
	{
		if (RbDebug.newDbSystem) {

			var q = new SQLiteQuery(Db.kaizinDb, "SELECT * FROM RarityDb where id = " + id);
			var result = _GetDataFromQueryResult(q);
			// The query is released after the read on both the found and the not-found path.
			q.Release();
			return result;
		}
		
		// The dictionary source throws KeyNotFoundException for an unknown id, whereas the SQLite
		// source returns null.
		RarityDbData data = this._dbDataDic[id];
		return data;
	}

	public static RarityType GetRarity(int rarityDbId)
	{
		// Casts the id straight to RarityType with no range check, so DB ids and enum values are
		// expected to match one to one.
		return (RarityType)rarityDbId;
	}

	public static string GetSpName(int id)
	{
		// With the SQLite source, an id with no row returns null, and reading spName then throws.
		var dbData = RarityDbMgr.Instance.GetRarityDbData(id);
		return dbData.spName;
	}

	/// <summary>
	/// db data dicのgetter
	/// デバッグ用
	/// </summary>
	public Dictionary <int, RarityDbData> GetDbDataDic()
	{
		// Returns the internal dictionary itself, not a copy.
		return this._dbDataDic;
	}
}
