/*
 * Loads evolution rows from JSON once, in every mode, and keeps them in file order and in a
 * dictionary by id over the same objects.
 */
using UnityEngine;
using System.Collections.Generic;

public class EvolutionDbMgr : DbMgr
{
	static EvolutionDbMgr	_instance = null;

	List<EvolutionDbData>				 _evolutionDbDataList = new List<EvolutionDbData>();
	Dictionary<int, EvolutionDbData>	_evolutionDbDataDic = new Dictionary<int, EvolutionDbData>();

	private EvolutionDbMgr()
		: base(DbId.EvolutionDb)
	{
	}
	public static EvolutionDbMgr Instance
	{
		get
		{
			if (_instance == null)
			{
				_instance = new EvolutionDbMgr();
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
		DbLoader<EvolutionDbData>.Load(path, _evolutionDbDataList);
        
		foreach (EvolutionDbData record in _evolutionDbDataList)
		{
			// Add throws ArgumentException on a repeated id.
			_evolutionDbDataDic.Add (record.id, record);
		}
	}
    
	public EvolutionDbData GetEvolutionDbData(int id)
	{
		EvolutionDbData tmpData = null;

		// Unknown ids return null here instead of throwing.
		if(_evolutionDbDataDic.ContainsKey(id))
		{
			tmpData = _evolutionDbDataDic [id];
        }

		return tmpData;
	}

	public void GetEvolutionDbDataList(List<EvolutionDbData> evolutionDbDataList)
	{
        // Appends the stored objects to the caller's list without clearing it.
        foreach(EvolutionDbData element in _evolutionDbDataList)
        {
            evolutionDbDataList.Add(element);
        }
	}
}
