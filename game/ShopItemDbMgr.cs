/*
 * Serves shop item rows by id in one of two modes chosen by RbDebug.newDbSystem. In the older mode
 * Init loads the whole table into a dictionary once. In the newer mode Init stores nothing and
 * each lookup runs a SQLite query.
 */
using UnityEngine;
using System.Collections.Generic;


public class ShopItemDbMgr : DbMgr
{
	// プロパティ
	public static ShopItemDbMgr Instance
	{
		get
		{
			if (_instance == null)
			{
				_instance = new ShopItemDbMgr();
				_instance.PreInit();
                _instance.Init();
                _instance.PostInit();
            }

			return _instance;
		}
	}
	//---------------------------------------
	public void Init()
	{
		// 新方式ではデータ登録しない
		if (RbDebug.newDbSystem)
		{
			return;
		}

		string dbPath = ResourcesPath.GetDbPath(this._dbId);

		List<ShopItemDbData> recordList = new List<ShopItemDbData>();
		DbLoader<ShopItemDbData>.Load(dbPath, recordList, false);

		foreach (ShopItemDbData record in recordList)
		{
			_shopItemDbDataDic.Add(record.id, record);
		}
	}
	// レコードからデータを作成
	private ShopItemDbData _GetDataFromQueryResult(SQLiteQuery q)
	{
		// 結果取得
		if (q.Step() == false)
		{
			// Step returning false means no row matched, so callers get null; only the first row
			// is read.
			return null;
		}

		ShopItemDbData data = new ShopItemDbData();
		data.id = q.GetInteger("id");
		data.itemId = q.GetInteger("itemId");
		data.price = q.GetInteger("price");
		return data;
	}
    public ShopItemDbData GetShopItemDbData(long id)
	{
		// sqlのテーブルから要求データを取得(S方式)
		if (RbDebug.newDbSystem)
		{
			// 取得クエリー作成
			SQLiteQuery query = new SQLiteQuery(Db.kaizinDb, "SELECT * FROM ShopItemDb where id = " + id);
			try
			{
				// 結果を受け取る
				return _GetDataFromQueryResult(query);
			}
			finally
			{
				// The finally block releases the query even when reading the row throws.
				query.Release();
			}
		}
		
        // Reached only in the older mode. Here an unknown id throws KeyNotFoundException instead
        // of returning null.
        ShopItemDbData data = _shopItemDbDataDic[id];
		return data;
	}
    
	// フィールド
	private		static	ShopItemDbMgr        _instance    = null;

	// ショップアイテム辞書
	private Dictionary<long, ShopItemDbData>		_shopItemDbDataDic		= new Dictionary<long, ShopItemDbData>();
	// コンストラクタ
	private ShopItemDbMgr() : base( DbId.ShopItemDb )
	{
	}
}
