/*
 * Serves general item data in one of two modes, chosen by RbDebug.newDbSystem. When the flag is
 * set, Init loads nothing and each lookup runs a SQLite query against Db.kaizinDb. Otherwise Init
 * reads the whole table into a dictionary keyed by id. NormalItemDbData turns a raw record into
 * usable form by casting the use type to ItemUseType and building the icon path in a way that
 * depends on asset-bundle use.
 */
using System.Collections.Generic;

/**
 * @brief 汎用アイテムのDbRecord
 */
public class NormalItemRecord
{
	public long			id;						//ID
	public int			itemCategory;			//アイテム大別
	public int			useType;				//使用時のエフェクトタイプ
	public int			rarityType;				//レアリティ
	public string		nameCapId;				//名前Id
	public string		iconTxPath;				//アイコンのパス フォルダちゃうよ
	public string		iconTxName;				//アイコンの名前
	public string		iconSpName;				//アイコンの名前
	public int			sellPrice;				//売値
	public string		descCapId;				//説明文
}

/**
 * @brief 汎用アイテムのDbData
 */
public class NormalItemDbData
{
	public long				id;							//ID
	public int				itemCategory;				//アイテム大別
	public ItemUseType		useType;					//使用時のエフェクトタイプ
	public int				rarityType;					//レアリティ
	public string			nameCapId;					//名前Id
	public string			iconPath;					//アイコンのパス
	public string			iconSpName;					// sp
	public int				sellPrice;					//売値
	public string			descCapId;					//説明文

	public NormalItemDbData( NormalItemRecord record )
	{
		id							= record.id;
		itemCategory				= record.itemCategory;
		// An unchecked cast: any int becomes an ItemUseType value, even one with no named member.
		useType						= ( ItemUseType )record.useType;
		rarityType					= record.rarityType;
		nameCapId					= record.nameCapId;
		// With bundles, only the icon name is kept. Otherwise, path and name are joined with no
		// separator, so iconTxPath must carry its own trailing separator.
		if (RbResources.Instance.useBundle) {
			iconPath = record.iconTxName;
		} else {
			iconPath					= record.iconTxPath + record.iconTxName;
		}

		iconSpName = record.iconSpName;
		sellPrice					= record.sellPrice;
		descCapId					= record.descCapId;
	}
}

public class NormalItemDbMgr : DbMgr
{
	////////////////////////////////////////////////////////////

	static NormalItemDbMgr _instance;

	/**
	 * @brief 生成
	 */
	NormalItemDbMgr() : base(DbId.NormalItemDb)
	{
	}

	////////////////////////////////////////////////////////////

	Dictionary<long, NormalItemDbData> _normalItemDbDataDic = new Dictionary<long, NormalItemDbData>();

	public static NormalItemDbMgr Instance{
		get {
			if (_instance == null) {
				_instance = new NormalItemDbMgr();
				_instance.PreInit();
				_instance.Init();			//データベースを初期化する
				_instance.PostInit();
			}
			
			return _instance;
		}
	}

	/**
	 * @brief NormalItemデータベースを初期化する
	 */
	public void Init()
	{
		if (RbDebug.newDbSystem) {
			return;
		}
		string path = ResourcesPath.GetDbPath(_dbId);
		List<NormalItemRecord> normalItemRecordList = new List<NormalItemRecord>();
		DbLoader<NormalItemRecord>.Load(path, normalItemRecordList);		//データベースをロードする
		
		foreach (NormalItemRecord ddd in normalItemRecordList) {
			NormalItemDbData ggdd = new NormalItemDbData(ddd);
			_normalItemDbDataDic.Add(ggdd.id, ggdd);
		}
	}

	private NormalItemDbData _GetDataFromQueryResult(SQLiteQuery q)
	{
		// Step moves to the first result row; with no row, the method returns null.
		if(!q.Step()){
			return null;
		}

		// The iconSpPath and iconSpName columns fill iconTxPath and iconTxName. The record's
		// iconSpName is never set, so in this mode NormalItemDbData.iconSpName stays null. Only
		// the first row is read.
		return new NormalItemDbData( new NormalItemRecord() {
			id				= q.GetInteger( "id" ),
			itemCategory	= q.GetInteger( "itemCategory" ),
			useType			= q.GetInteger( "useType" ),
			rarityType		= q.GetInteger( "rarityType" ),
			nameCapId		= q.GetString( "nameCapId" ),
			iconTxPath		= q.GetString( "iconSpPath" ),
			iconTxName		= q.GetString( "iconSpName" ),
			sellPrice		= q.GetInteger( "sellPrice" ),
			descCapId		= q.GetString( "descCapId" )
			// iconSpPath は TxPath で定義して作成してください。
			// column14 は　不要のため。
		});
	}

	/**
	 * @brief 一つのIDに対応する情報を返す
	 */
	public NormalItemDbData GetNormalItemDbData( long id )
	{
		if (RbDebug.newDbSystem) {
			// The id is a long, so the text joined into the SQL is only digits and a possible
			// minus sign. The query is released after the row is read.
			var q = new SQLiteQuery(Db.kaizinDb, "SELECT * FROM NormalItemDb where id = " + id);
			var result = _GetDataFromQueryResult(q);
			q.Release();
			return result;
		} else {
			// Throws KeyNotFoundException for an unknown id.
			return _normalItemDbDataDic[ id ];
		}
	}

	/**
	 * @brief すべてのIDに対応する情報をを返す
	 */
	public Dictionary<long, NormalItemDbData> GetDbDataDic()
	{
		// Returns the live dictionary rather than a copy, and it stays empty when newDbSystem is
		// set.
		return _normalItemDbDataDic;
	}
}
