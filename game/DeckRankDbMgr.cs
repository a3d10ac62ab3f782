/*
 * Maps a deck's Cp value to a rank string through CapDbMgr.GetCap, using the rankCapId of a row
 * whose minDeckCp the value reaches. Rows come from the JSON file for this DbId unless
 * RbDebug.newDbSystem is set; in that case Init loads nothing and each lookup queries the
 * DeckRankDb table in Db.kaizinDb.
 */
using UnityEngine;
using System.Collections.Generic;

public class DeckRankDbMgr : DbMgr
{
    static DeckRankDbMgr _instance = null;

    private List<DeckRankDbData> _deckBuffRecordList = new List<DeckRankDbData>();

    private DeckRankDbMgr()
        : base(DbId.DeckRankDb)
    {
    }
    public static DeckRankDbMgr Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = new DeckRankDbMgr();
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
        DbLoader<DeckRankDbData>.Load(path, _deckBuffRecordList);

    }

    /// <summary>
    /// Reads only the first row of the query, or returns null when there is none.
    /// </summary>
    private DeckRankDbData _GetDataFromQueryResult(SQLiteQuery q)
    {
        if (!q.Step())
        {
            return null;
        }

        return new DeckRankDbData()
        {
			_id = q.GetInteger("id"),
			rankCapId = q.GetString("rankCapId"),
			minDeckCp = (float)q.GetDouble("minDeckCp")
        };
    }

	public string GetDeckRankStr(float deckCp)
    {
        string tmpCapId = null;

		if (RbDebug.newDbSystem)
		{
			// No row leaves deckRankDb null, and a null cap id is then passed on as it is.
			SQLiteQuery query = new SQLiteQuery(Db.kaizinDb, "SELECT * FROM DeckRankDb where minDeckCp <= " + deckCp + " ORDER BY minDeckCp DESC");
			DeckRankDbData deckRankDb = _GetDataFromQueryResult(query);
			query.Release();

			return CapDbMgr.GetCap(deckRankDb != null ? deckRankDb.rankCapId : null);
		}

        // Takes the first row in list order whose minDeckCp is at most deckCp, so the list is
        // expected to run from the highest threshold down. With [3000, 1000, 0] and deckCp 1500 it
        // picks the 1000 row; with no match, a null id goes to GetCap.
        for(int i=0;i<_deckBuffRecordList.Count;i++)
        {
            DeckRankDbData tmpDbData = _deckBuffRecordList [i];

            if(deckCp >= tmpDbData.minDeckCp)
            {
                tmpCapId = tmpDbData.rankCapId;
                break;
            }
        }

        return CapDbMgr.GetCap(tmpCapId);
    }
}
