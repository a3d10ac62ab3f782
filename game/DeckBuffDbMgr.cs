/*
 * Gives single-instance access to deck buff rows, each pairing a match-count threshold with a guts
 * adjust ratio. When RbDebug.newDbSystem is set, Init loads nothing and GetAvailableDeckBuffDbData
 * queries the DeckBuffDb table in Db.kaizinDb instead. Otherwise the rows come from the JSON file
 * for this DbId and are wrapped as DeckBuffDbData in file order. The index and count accessors
 * read only that list, so under the new system they return null and 0.
 */
using UnityEngine;
using System;
using System.Linq;
using System.Collections.Generic;

public class DeckBuffDbMgr : DbMgr
{
	static DeckBuffDbMgr _instance = null;

	
	private List<DeckBuffRecord> _deckBuffRecordList = new List<DeckBuffRecord>();
	private List<DeckBuffDbData> _deckBuffDbDataList = new List<DeckBuffDbData>();


	private DeckBuffDbMgr()
		: base(DbId.DeckBuffDb)
	{
	}
	/// <summary>
	/// Creates the instance on first access and runs PreInit, Init and PostInit in that order
	/// before returning it.
	/// </summary>
	public static DeckBuffDbMgr Instance
	{
		get
		{
			if (_instance == null)
			{
				_instance = new DeckBuffDbMgr();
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

        // db json -> instance
        string path = ResourcesPath.GetDbPath(_dbId);
        DbLoader<DeckBuffRecord>.Load(path, _deckBuffRecordList);

        foreach (DeckBuffRecord record in _deckBuffRecordList)
        {
            DeckBuffDbData tmpData = new DeckBuffDbData(record);
            _deckBuffDbDataList.Add(tmpData);
        }
    }

    /// <summary>
    /// Reads only the first row with a single Step, and returns null when the query has no rows;
    /// the caller still releases the query.
    /// </summary>
    private DeckBuffDbData _GetDataFromQueryResult(SQLiteQuery q)
    {
        if (!q.Step())
        {
            return null;
        }

        DeckBuffRecord deckBuffRecord = new DeckBuffRecord()
        {
            id = q.GetInteger("id"),
            matchCount = q.GetInteger("matchCount"),
            gutsAdjustRatio = (float)q.GetDouble("gutsAdjustRatio")
        };

        return new DeckBuffDbData(deckBuffRecord);
    }

	public DeckBuffDbData GetAvailableDeckBuffDbData(int matchCount)
    {
        DeckBuffDbData tmpDeckBuffDbData = null;

		if (RbDebug.newDbSystem)
		{
			// The query orders by matchCount descending, so the first row is the largest
			// qualifying threshold.
			SQLiteQuery query = new SQLiteQuery(Db.kaizinDb, "SELECT * FROM DeckBuffDb where matchCount <= " + matchCount + " ORDER BY matchCount DESC");
			DeckBuffDbData deckBuffDb = _GetDataFromQueryResult(query);
			query.Release();

			return deckBuffDb;
		}

		// Scans from the end and takes the first entry whose threshold is at most matchCount. For
		// example, thresholds [0, 5, 10] with matchCount 7 skip 10 and return the 5 entry; the
		// result is null when every threshold is larger.
		for (int i=_deckBuffDbDataList.Count-1; i >= 0; --i)
        {
            DeckBuffDbData tmpDbData = _deckBuffDbDataList [i];

            if (tmpDbData._matchCount <= matchCount)
            {
                tmpDeckBuffDbData = tmpDbData;
                break;
            }
        }

        return tmpDeckBuffDbData;
	}

	public DeckBuffDbData GetDeckBuffDbData(int index)
	{
		DeckBuffDbData tmpDbData = null;

		if (index >= 0 && index < _deckBuffDbDataList.Count)
		{
			tmpDbData = _deckBuffDbDataList [index];
		}

		return tmpDbData;
	}

	public int GetDeckBuffCount()
	{
		return _deckBuffDbDataList.Count;
	}
}
