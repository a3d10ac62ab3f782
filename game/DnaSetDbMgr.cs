/*
 * Loads DNA set rows from JSON on first access, in every mode, and keeps them both in file order
 * and in a dictionary by id. Lookups by item id or by code id scan the dictionary's values, then
 * fetch the result through the id lookup.
 */
using UnityEngine;
using System.Linq;
using System.Collections.Generic;

public class DnaSetDbMgr : DbMgr 
{
    static DnaSetDbMgr _instance = null;
	
	List<DnaSetDbData>	     _dnaSetDbDataList = new List<DnaSetDbData>();
	Dictionary<long, DnaSetDbData>	_dnaSetDbDataDic = new Dictionary<long, DnaSetDbData>();

	private DnaSetDbMgr()
		: base(DbId.DnaSetDb)
	{
	}
	public static DnaSetDbMgr Instance
	{
		get
		{
			if (_instance == null)
			{
				_instance = new DnaSetDbMgr();
				_instance.PreInit();
				_instance.Init();
				_instance.PostInit();
			}
			return _instance;
		}
	}
    
	public void Init()
    {
        // db json -> instance
        string path = ResourcesPath.GetDbPath(_dbId);
        DbLoader<DnaSetDbData>.Load(path, _dnaSetDbDataList);
        
		foreach (DnaSetDbData record in _dnaSetDbDataList)
		{
			// Add throws ArgumentException if two sets share an id.
			_dnaSetDbDataDic.Add (record.id, record);
		}
	}
    
	public DnaSetDbData GetDnaSetDbData(int id)
	{
		return _dnaSetDbDataDic [id];
	}

	/// <summary>
	/// When no set has the item id, GetDnaSetDbId yields -1, and the lookup throws
	/// KeyNotFoundException unless some set uses -1 as its id.
	/// </summary>
	public DnaSetDbData GetDnaSetDbDataByItemDefId(int itemDefId)
	{
		int id = GetDnaSetDbId(itemDefId);
		return GetDnaSetDbData(id);
	}

	public int GetDnaSetDbId(int itemDefId)
	{
		int id = -1;

		foreach (DnaSetDbData element in _dnaSetDbDataDic.Values)
		{
			if (element.itemDbId != itemDefId)
				continue;

			id = element.id;
			break;
		}

		return id;
	}

	/// <summary>
	/// Appends to the caller's list without clearing it.
	/// </summary>
	public void GetDnaSetDbDataList(List<DnaSetDbData> dnaSetDbDataList)
	{
		dnaSetDbDataList.AddRange(_dnaSetDbDataList);
	}

	public DnaSetDbData GetDnaSetDbDataByDnaPieceNo(int dnaPieceNo)
	{
		int id = -1;

		foreach (DnaSetDbData element in _dnaSetDbDataDic.Values)
		{
			// Matches against the set's code id list, so the argument is compared with code ids.
			if (element.dnaCodeDbIdList.Contains(dnaPieceNo) == false)
				continue;

			id = element.id;
			break;
		}

		return GetDnaSetDbData(id);
	}
}
