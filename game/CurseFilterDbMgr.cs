/*
 * Holds a word list for text filtering and tests messages against it. Init loads every row unless
 * RbDebug.newDbSystem is set, in which case the list stays empty. CurseSearch gathers the rows for
 * the requested filter type through GetCussFilterStrList and reports whether the message contains
 * none of them.
 */
using UnityEngine;
using System.Collections.Generic;

public class CurseFilterDbData
{
	public string type;
	public string curse;

	
	/// <summary>
	/// 0 means the row applies to every nation; any other value must equal the current nation type.
	/// </summary>
	public int nation;
	
	public CurseFilterDbData() {}
	
	public CurseFilterDbData(string _type, string _curse, int _nation)
	{
		type = _type;
		curse = _curse;
		nation = _nation;
	}
}

public class CurseFilterDbMgr : DbMgr
{
	private static CurseFilterDbMgr _instance;
	
	private List<CurseFilterDbData> _curseFilterDbDataList = new List<CurseFilterDbData>();
	
	private CurseFilterDbMgr() : base(DbId.CurseFilterDb) {}
	
	public static CurseFilterDbMgr Instance
	{
		get
		{
			if (_instance == null)
			{
				_instance = new CurseFilterDbMgr();
				_instance.PreInit();
				_instance.Init();
				_instance.PostInit();
			}
			return _instance;
		}
	}
	
	public void Init()
	{
		if (RbDebug.newDbSystem)
		{
			return;
		}

		string path = ResourcesPath.GetDbPath(_dbId);
		DbLoader<CurseFilterDbData>.Load(path, _curseFilterDbDataList);
	}
	
	public List<CurseFilterDbData> GetCussFilterStrList(CurseFilterType type, List<CurseFilterDbData> curseFilterDbDataList, int nationType)
	{
		// InvalidType takes rows of every type, while the other two branches also require the type
		// column to equal "createplayer" or "message"; any other CurseFilterType adds nothing.
		if (type == CurseFilterType.InvalidType)
		{
			foreach (CurseFilterDbData record in _curseFilterDbDataList)
			{
				// The nation is compared with ClientConstDataMgr's current nation type, and
				// matching rows are appended to the passed list, which is then returned.
				if(ClientConstDataMgr.Instance._curNationType == record.nation || record.nation == 0)
				{
					curseFilterDbDataList.Add(record);
				}
			}
		}
		else if (type == CurseFilterType.CreatePlayer)
		{
			foreach (CurseFilterDbData record in _curseFilterDbDataList)
			{
				if(ClientConstDataMgr.Instance._curNationType == record.nation || record.nation == 0)
				{
					if (record.type == "createplayer")
					{
						curseFilterDbDataList.Add(record);
					}
				}
			}
		}
		else if (type == CurseFilterType.Message)
		{
			foreach (CurseFilterDbData record in _curseFilterDbDataList)
			{
				if(ClientConstDataMgr.Instance._curNationType == record.nation || record.nation == 0)
				{
					if (record.type == "message")
					{
						curseFilterDbDataList.Add(record);
					}
				}
			}
		}
		return curseFilterDbDataList;
	}
	
	public bool CurseSearch(string _message, int nationType, CurseFilterType type = CurseFilterType.InvalidType)
	{
		List<CurseFilterDbData> curseFilterDbDataList = new List<CurseFilterDbData>();
		curseFilterDbDataList = GetCussFilterStrList(type, curseFilterDbDataList, nationType);
		foreach (CurseFilterDbData record in curseFilterDbDataList)
		{
			// Returns false on the first row whose text occurs anywhere in the message, using a
			// case-sensitive ordinal match; true means none occurred, including when no rows were
			// gathered.
			if (_message.Contains(record.curse))
			{
				return false;
			}
		}
		return true;
	}
}
