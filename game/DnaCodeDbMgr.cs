/*
 * Serves DNA code rows, each tying an id to a pieceNo, a nameCapId and an icon, and finds which
 * code in a DNA set carries a given piece number. With RbDebug.newDbSystem set, Init loads nothing
 * and lookups query the DnaCodeDb table in Db.kaizinDb. Otherwise the JSON rows become
 * DnaCodeDbData kept in a dictionary by id. GetDnaCodeDbId takes its candidate code ids from
 * DnaSetDbMgr.
 */
using UnityEngine;
using System.Collections.Generic;

public class DnaCodeRecord
{
	public int id;
	public int pieceNo;
	public string nameCapId;
	public string iconPath;
	public string iconSpName;
}

public class DnaCodeDbData
{
	public int id;
	public int pieceNo;
	public string nameCapId;
	public string iconPath;

	/// <summary>
	/// Builds iconPath once, at construction. With asset bundles only the sprite name is kept;
	/// otherwise iconPath and iconSpName are joined directly with no separator added, so a folder
	/// prefix must end with its own slash.
	/// </summary>
	public DnaCodeDbData(DnaCodeRecord record)
	{
		id = record.id;
		pieceNo = record.pieceNo;
		nameCapId = record.nameCapId;

		if (RbResources.Instance.useBundle)
		{
			iconPath = record.iconSpName;
		}
		else
		{
			iconPath = record.iconPath + record.iconSpName;
		}
	}
}

public class DnaCodeDbMgr : DbMgr {
    static DnaCodeDbMgr _instance = null;

    private Dictionary<int /* id */, DnaCodeDbData> _dnaCodeDbDataDic = new Dictionary<int, DnaCodeDbData>();
    
    private DnaCodeDbMgr() : base(DbId.DnaCodeDb)
    {
    }
    public static DnaCodeDbMgr Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = new DnaCodeDbMgr();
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

        // Add throws ArgumentException on a repeated id, so ids in the file must be unique.
        string path = ResourcesPath.GetDbPath(_dbId);
        List<DnaCodeRecord> tmpRecordList = new List<DnaCodeRecord>();
        DbLoader<DnaCodeRecord>.Load(path, tmpRecordList);

        foreach(DnaCodeRecord record in tmpRecordList)
        {
            DnaCodeDbData tmpData = new DnaCodeDbData(record);
            _dnaCodeDbDataDic.Add(tmpData.id, tmpData);
        }
    }

    private DnaCodeDbData _GetDataFromQueryResult(SQLiteQuery q)
    {
        if (!q.Step())
        {
            return null;
        }

        DnaCodeRecord record = new DnaCodeRecord()
        {
            id = q.GetInteger("id"),
            pieceNo = q.GetInteger("pieceNo"),
            nameCapId = q.GetString("nameCapId"),
            iconPath = q.GetString("iconPath"),
            iconSpName = q.GetString("iconSpName"),
        };
        return new DnaCodeDbData(record);
    }

    public DnaCodeDbData GetDnaCodeDbData(int id)
    {
		if (RbDebug.newDbSystem)
		{
			SQLiteQuery query = new SQLiteQuery(Db.kaizinDb, "SELECT * FROM DnaCodeDb where id = " + id);
			DnaCodeDbData result = _GetDataFromQueryResult(query);
			query.Release();
			return result;
		}

        // The indexer throws KeyNotFoundException for an unknown id, whereas the query branch
        // above returns null.
        return _dnaCodeDbDataDic [id];
    }

    public int GetDnaCodeDbId(int dnaSetDbId, int pieceNo)
    {
        int tmpDnaCodeDabId = -1;

        DnaSetDbData dnaSetDbData = DnaSetDbMgr.Instance.GetDnaSetDbData(dnaSetDbId);

        if (RbDebug.newDbSystem)
        {
            // Builds one OR clause per code id in the set. For example, ids [11, 12] with pieceNo
            // 2 give (id = 11 and pieceNo = 2) or (id = 12 and pieceNo = 2), and only the first
            // returned row's id is used.
            string sql = "SELECT * FROM DnaCodeDb where ";
            bool isFirst = true;
            foreach (int dbId in dnaSetDbData.dnaCodeDbIdList)
            {
                if (isFirst)
                {
                    isFirst = false;
                }
                else
                {
                    sql += " or ";
                }
                sql += " (id = " + dbId + " and pieceNo = " + pieceNo + ")";

            }
            
            SQLiteQuery query = new SQLiteQuery(Db.kaizinDb, sql);
            DnaCodeDbData dnaCodeDbData = _GetDataFromQueryResult(query);
            query.Release();
            return dnaCodeDbData.id;
        }

        // Returns the first code, in the set's list order, whose pieceNo matches, or -1 if none
        // does.
        foreach (int tmpDnaCodeDbId in dnaSetDbData.dnaCodeDbIdList)
        {
            DnaCodeDbData tmpDnaCodeDbData = _dnaCodeDbDataDic [tmpDnaCodeDbId];

            if (tmpDnaCodeDbData.pieceNo == pieceNo)
            {
                tmpDnaCodeDabId = tmpDnaCodeDbData.id;
                break;
            }
        }

        return tmpDnaCodeDabId;
    }

	/// <summary>
	/// Keeps the low eight decimal digits of the code id; for example, 312345678 gives 12345678.
	/// </summary>
	public static int GetKaizinCardDbIdByDnaComplete(int dnaCodeDbId)
	{
        int kaizinId = dnaCodeDbId % 100000000;
        return kaizinId;
	}
}
