/*
 * Serves speaker entries by numeric id. Entries come from a dictionary filled once by Init or,
 * with RbDebug.newDbSystem, from a SQLite query per call. Unlike the sound and shop lookups, a
 * missing id returns null in both modes instead of throwing.
 */
using UnityEngine;
using System.Collections.Generic;


public class SpeakerDbMgr : DbMgr
{

	private		static	SpeakerDbMgr             _instance                   = null;

    // 話者辞書
    private Dictionary<long, SpeakerDbData>  _speakerDbDataDic           = new Dictionary<long, SpeakerDbData>();


    // コンストラクタ
    private SpeakerDbMgr() : base( DbId.SpeakerDb )
	{
	}

	// プロパティ
	public static SpeakerDbMgr Instance
	{
		get
		{
			if (_instance == null)
			{
				_instance = new SpeakerDbMgr();
                _instance.PreInit();
				_instance.Init();
				_instance.PostInit();
			}

			return _instance;
		}
	}

	//---------------------------------------
	// 初期化
	//---------------------------------------
	public void Init()
	{
		// In query mode nothing is preloaded and the dictionary stays empty.
		if (RbDebug.newDbSystem)
		{
			return;
		}

		string dbPath = ResourcesPath.GetDbPath(this._dbId);


        List<SpeakerRecord> recordList = new List<SpeakerRecord>();
			DbLoader<SpeakerRecord>.Load(dbPath, recordList, false );

        foreach (SpeakerRecord record in recordList)
        {
            SpeakerDbData data = new SpeakerDbData(record);

            // 同じIDは最初のものだけ登録
            if (!_speakerDbDataDic.ContainsKey(data.id))
            {
                _speakerDbDataDic.Add(data.id, data);
            }
        }
    }
	//-----------------------------------------------

	// レコードからデータを作成
	private SpeakerDbData _GetDataFromQueryResult(SQLiteQuery q)
	{
		// 結果取得
		if (q.Step() == false)
		{
			return null;
		}
        // Only id, nameCapId and the two sprite fields are read, so entries from the query keep
        // both position offsets at 0.
        SpeakerDbData data = new SpeakerDbData(new SpeakerRecord()
		{
			id = q.GetInteger("id"),
			nameCapId = q.GetString("nameCapId"),
            illustSpPath = q.GetString("illustSpPath"),
            illustSpName = q.GetString("illustSpName")

        });
		return data;
	}
	//---------------------------------------
	// 話者データを取得
	//---------------------------------------
	public SpeakerDbData GetSpeakerDataDb(long id)
	{
		// sqlのテーブルから要求データを取得(S方式)
		if (RbDebug.newDbSystem)
		{
			// 取得クエリー作成
			SQLiteQuery query = new SQLiteQuery(Db.kaizinDb, "SELECT * FROM SpeakerDb where id = " + id);
			// 結果を受け取る
			SpeakerDbData result = _GetDataFromQueryResult(query);
			query.Release();
			return result;
		}

        // Checked before indexing, so an unknown id gives null rather than KeyNotFoundException.
        if (_speakerDbDataDic.ContainsKey(id))
        {
            SpeakerDbData data = _speakerDbDataDic[id];
            return data;
        }

        return null;
	}
}
