/*
 * Looks up sound entries by id. Entries come either from a dictionary filled once by Init or, when
 * RbDebug.newDbSystem is set, from a SQLite query per lookup with nothing preloaded. The static
 * helpers return an entry's load path and type. Verify uses the type as the file extension when
 * checking files under Resources.
 */
using System.Collections.Generic;
using System.IO;
using UnityEngine;

public class SoundDbMgr : DbMgr
{

	private static	SoundDbMgr	_instance		= null;

    private Dictionary<string, SoundDbData> _SoundDbDataDic = new Dictionary<string, SoundDbData>();

    // コンストラクタ
    private SoundDbMgr() : base( DbId.SoundDb )
	{
	}

	// プロパティ
	public static SoundDbMgr Instance
	{
		get
		{
			if (_instance == null)
			{
				_instance = new SoundDbMgr();
				_instance.PreInit();
                _instance.Init();
                _instance.PostInit();
            }

			return _instance;
		}
	}

    public void Init()
	{
		// 新方式ではデータ登録しない
		if (RbDebug.newDbSystem)
		{
			return;
		}

		string dbPath = ResourcesPath.GetDbPath(this._dbId);

		
			List<SoundRecord> recordList = new List<SoundRecord>();
			DbLoader<SoundRecord>.Load(dbPath, recordList, false );

        foreach (SoundRecord record in recordList)
        {
            SoundDbData data = new SoundDbData(record);

            // 使用するすべてのデータは登録
            _SoundDbDataDic.Add(data.id, data);
        }
    }
	//-----------------------------------------------

	// レコードからデータを作成
	private SoundDbData _GetDataFromQueryResult(SQLiteQuery q)
	{
		// 結果取得
		if (q.Step() == false)
		{
			// No matching row yields null, and only the first row is read.
			return null;
		}

		SoundRecord record = new SoundRecord();
		record.id = q.GetString("id");
		record.volume = q.GetInteger("volume");
		record.type = q.GetString("type");
        record.soundPath = q.GetString("soundPath");
        record.soundName = q.GetString("soundName");

        SoundDbData data = new SoundDbData(record);
		return data;
	}

    public SoundDbData GetSoundDataDb(string id)
    {
		// The id is wrapped in single quotes with any quote inside doubled, and a null id is
		// queried as empty.
		if (RbDebug.newDbSystem)
		{
			// 取得クエリー作成
			SQLiteQuery query = new SQLiteQuery(Db.kaizinDb, "SELECT * FROM SoundDb where id = '" + (id ?? string.Empty).Replace("'", "''") + "'");

			// 結果を受け取る
			try
			{
				return _GetDataFromQueryResult(query);
			}
			finally
			{
				query.Release();
			}
		}

        // Older mode only; an unknown id throws KeyNotFoundException.
        SoundDbData data = _SoundDbDataDic[id];
        return data;
    }

    public static string GetSoundName(string id)
    {
        SoundDbData data = Instance.GetSoundDataDb(id);
		return data.prefabPath;
	}

    public static string GetSoundType(string id)
    {
        SoundDbData data = Instance.GetSoundDataDb(id);
        return data.type;
    }

    //---------------------------------------
    // データこちゃんと存在するかチェック
    //---------------------------------------
    public override void Verify()
	{
		bool pref = false;
        // In query mode the dictionary stays empty, so this loop checks nothing.
        foreach (string key in _SoundDbDataDic.Keys)
        {
            string path = GetSoundName( key );
            string type = GetSoundType(key);

            // The type doubles as the extension, so path Se/Hit with type wav checks Se/Hit.wav
            // under Resources.
            string asolutePath = Application.dataPath + "/Resources/" + path + "." + type;
			asolutePath = asolutePath.Replace("\\", "/");
			pref = File.Exists(asolutePath);
		}
	}
}
