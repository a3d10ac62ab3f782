/*
 * Reads equipment part entries from the JSON table into a dictionary keyed by id. The first access
 * to Instance builds the singleton and runs PreInit, Init and PostInit in order. The static
 * category lookup goes through Instance, so it can trigger that load itself.
 */
using UnityEngine;
using System.Collections.Generic;

public class EquipPartsDbMgr : DbMgr {
    static EquipPartsDbMgr _instance = null;

	Dictionary<int, EquipPartsDataDb>	_equipPartsDataDbDic = new Dictionary<int, EquipPartsDataDb>();

	private EquipPartsDbMgr()
		: base(DbId.EquipPartsDb)
	{
	}
	public static EquipPartsDbMgr Instance
	{
		get
		{
			if (_instance == null)
			{
				_instance = new EquipPartsDbMgr();
				_instance.PreInit();
				_instance.Init();
				_instance.PostInit();
			}
			return _instance;
		}
	}

	public void Init()
	{
		string path = ResourcesPath.GetDbPath(_dbId);
        List<EquipPartsDataDb> tmpEquipPartsDataDbList = new List<EquipPartsDataDb>();
		DbLoader<EquipPartsDataDb>.Load(path, tmpEquipPartsDataDbList);

		foreach (EquipPartsDataDb equipPartsDataDb in tmpEquipPartsDataDbList)
		{
			// A duplicate id throws while loading.
			_equipPartsDataDbDic.Add(equipPartsDataDb.id, equipPartsDataDb);
		}
	}

	public EquipPartsDataDb GetEquipPartsDataDb(int id)
	{
		// An unknown id throws KeyNotFoundException; IsExistEquipPartsDataDb checks first without
		// throwing.
		return _equipPartsDataDbDic [id];
	}

	/// <summary>
	/// Any slotIdx other than 0 or 1 falls through to slot 3.
	/// </summary>
	public static long GetPartsCategoryId(int id, int slotIdx)
	{
		EquipPartsDataDb dataDb = Instance.GetEquipPartsDataDb (id);

		// Every branch below overwrites this, so -1 is never returned.
		long partsCategoryId = -1;

		// The slot index counts from zero while the field names count from one: index 0 reads
		// slot1Category and index 1 reads slot2Category.
		if (slotIdx == 0)
		{
			partsCategoryId = dataDb.slot1Category;
        }
		else if (slotIdx == 1)
		{
            partsCategoryId = dataDb.slot2Category;
        }
		else
		{
            partsCategoryId = dataDb.slot3Category;
		}
		return partsCategoryId;
	}
    
	public bool IsExistEquipPartsDataDb(int id)
	{
		return _equipPartsDataDbDic.ContainsKey (id);
	}

	public override void Verify()
	{
		base.Verify();
	}
    
    public void LoadEmpty() { }
}
