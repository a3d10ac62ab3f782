/*
 * Holds slot definitions loaded from the table whose DbId is passed to the constructor. It keeps
 * them in load order in a list and by id in a dictionary. Lookups by id go through the dictionary;
 * lookups by name scan linearly and return the first match.
 */
using System.Collections.Generic;
using UnityEngine;


// データ
public class SlotDataDb
{
	public int		id;
	public string	name;
    public string   iconAtlasSpName;
}

public class SlotDbMgr : DbMgr
{
    /// <summary>
    /// スロット情報リスト
    /// </summary>
    protected List<SlotDataDb> _slotDataDbList = new List<SlotDataDb>();
    /// <summary>
    /// スロット情報辞書
    /// </summary>
    protected Dictionary<int, SlotDataDb> _slotDataDbDic = new Dictionary<int, SlotDataDb>();

    //---------------------------------------------------
    // コンストラクタ
    //---------------------------------------------------
    public SlotDbMgr(DbId dbId) : base(dbId)
	{
	}

	//---------------------------------------
	// 初期化
	//---------------------------------------
	public virtual void Init()
	{
		// データ取得
		string dbPath = ResourcesPath.GetDbPath(this._dbId);

		// データ登録
		DbLoader<SlotDataDb>.Load(dbPath, this._slotDataDbList, false );
		// 辞書にも入れておく
		foreach (var data in this._slotDataDbList)
		{
			// Add throws on a repeated id, so the table needs unique ids even though the list
			// itself accepts duplicates.
			this._slotDataDbDic.Add(data.id, data);
		}
	}

	//---------------------------------------
	// スロット
	//---------------------------------------
	public virtual SlotDataDb GetSlotDataDb(int id)
	{
		// Unknown ids throw KeyNotFoundException here, whereas GetSlotId and the name overload
		// return -1 and null instead.
		SlotDataDb data = this._slotDataDbDic[id];
		return data;
	}
	//---------------------------------------
	// スロット名からスロットを取得
	//---------------------------------------
	public virtual SlotDataDb GetSlotDataDb(string slotName)
	{
		SlotDataDb slotDataDb = null;

		// Scans the dictionary, not the list, and returns null when no name matches.
		foreach (var item in this._slotDataDbDic)
		{
			if (item.Value.name == slotName)
			{
				slotDataDb = item.Value;
				break;
			}
		}

		return slotDataDb;
	}
	//---------------------------------------
	// スロット名の取得
	//---------------------------------------
	public virtual string GetSlotName(int id)
	{
		SlotDataDb data = this._slotDataDbDic[id];
		return data.name;
	}

    //---------------------------------------------------------
    // 最大スロット数の取得
    //---------------------------------------------------------
    public int GetMaxSlotCount()
	{
		// A fixed value, independent of how many slots were loaded.
		return 21;
	}

	//---------------------------------------------------------
	// スロットIDを取得
	//---------------------------------------------------------
	public int GetSlotId(string slotName)
	{
		// Walks the list in load order, so with duplicate names the earliest record's id is
		// returned.
		foreach (var item in this._slotDataDbList)
		{
			if (item.name == slotName)
				return item.id;
		}

		return -1;
	}
}
