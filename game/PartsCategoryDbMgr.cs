/*
 * Serves parts category rows, either from a dictionary filled at Init or, when RbDebug.newDbSystem
 * is set, through a SQLite query for each lookup. A static helper maps raw category ints to
 * PartsCategory.
 */
using System.Collections.Generic;

/**
 * @brief パーツカテゴリのレコード
 */
public class PartsCategoryDataDb
{
	public long id;
	public string bgSpName;	//背景SPネーム
	public string nameCapId;
	public string thumbIconSpName;
}

public class PartsCategoryDbMgr : DbMgr
{
	////////////////////////////////////////////////////////////

	static PartsCategoryDbMgr _instance;

	/**
	 * @brief 生成
	 */
	PartsCategoryDbMgr() : base(DbId.PartsCategoryDb)
	{
	}

	////////////////////////////////////////////////////////////

	List<PartsCategoryDataDb> _partsCategoryDataDbList = new List<PartsCategoryDataDb>();
	Dictionary<long, PartsCategoryDataDb> _partsCategoryDataDbDic = new Dictionary<long, PartsCategoryDataDb>();

	public static PartsCategoryDbMgr Instance{
		get {
			if (_instance == null) {
				_instance = new PartsCategoryDbMgr();
				_instance.PreInit();
				_instance.Init();			//データベースを初期化する
				_instance.PostInit();
			}
			
			return _instance;
		}
	}

	/**
	 * @brief パーツカテゴリのデータベースを初期化
	 */
	public void Init()
	{
		if (RbDebug.newDbSystem) {
			return;
		}
		string path = ResourcesPath.GetDbPath(_dbId);
		// DbLoader fills the list directly, and the dictionary then indexes the same objects by
		// id. A repeated id throws.
		DbLoader<PartsCategoryDataDb>.Load(path, _partsCategoryDataDbList);		//データベースをロードする
		
		foreach (PartsCategoryDataDb ddd in _partsCategoryDataDbList) {
			_partsCategoryDataDbDic.Add(ddd.id, ddd);
		}
	}

	private PartsCategoryDataDb _GetDataFromQueryResult(SQLiteQuery q)
	{
		if(!q.Step()){
			return null;
		}
		
		// In query mode, thumbIconSpName is not read and stays null. Only the first row is used,
		// and no row gives null.
		return new PartsCategoryDataDb() {
			id				= q.GetInteger( "id" ),
			bgSpName		= q.GetString( "bgSpName" ),
			nameCapId		= q.GetString( "nameCapId" )
		};
	}

	public PartsCategoryDataDb GetPartsCategoryDataDb(long partsCategoryId) 
	{
		if (RbDebug.newDbSystem) {
			var q = new SQLiteQuery(Db.kaizinDb, "SELECT * FROM PartsCategoryDataDb where id = " + partsCategoryId);
			var result = _GetDataFromQueryResult(q);
			q.Release();
			return result;
		} else {
			// Throws KeyNotFoundException for an unknown id.
			PartsCategoryDataDb partsCatgoryDbData = _partsCategoryDataDbDic[partsCategoryId];
			return partsCatgoryDbData;
		}
	}
	
	/// <summary>
	/// Maps 0 to 3, where 3 is Class. Other values give InvalidCat.
	/// </summary>
	public static PartsCategory GetPartsCategory(int partsCatInt)
	{
		PartsCategory partsCat = PartsCategory.InvalidCat;
		switch( partsCatInt )
		{
		case 0:	partsCat = PartsCategory.Weapon;		break;
		case 1:	partsCat = PartsCategory.Armor;			break;
		case 2:	partsCat = PartsCategory.Accessory;		break;
		case 3:	partsCat = PartsCategory.Class;			break;
		}
		return partsCat;
	}
}
