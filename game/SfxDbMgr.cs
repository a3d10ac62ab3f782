/*
 * Loads sound effect prefab entries keyed by id and resolves which language variant of each prefab
 * to use. Each entry stores a shared folder path and one file name per language, and the full path
 * is chosen from the configured country. The path is set when the entry is built and set again on
 * every GetSfxDataDb call, so lookups follow the current country setting. Instance lazily creates
 * the manager and runs PreInit, Init and PostInit once.
 */
using System.Collections.Generic;
using System.IO;
using UnityEngine;

public class SfxRecord 
{
	public string id;
	public string prefabPath;
    public string prefabNameKr;
    public string prefabNameJp;
    public string prefabNameEng;



public string prefabNameTcn;
    public string prefabNameScn;

}

public class SfxDbData
{

    public SfxDbData(SfxRecord record)
    {
        this.id = record.id;
        this.prefabPath = record.prefabPath;
        this.prefabNameKr = record.prefabNameKr;
        this.prefabNameJp = record.prefabNameJp;
        this.prefabNameEng = record.prefabNameEng;



this.prefabNameTcn = record.prefabNameTcn;
        this.prefabNameScn = record.prefabNameScn;
        
        // The Kor, Tcn, Scn and Jpn settings each pick their own name column. Any other country
        // value falls back to prefabNameEng.
        if (ClientViewConst._setupData._country == CommonDefine.LangType.Kor)
        {
            this.prefabFullPath = record.prefabPath + record.prefabNameKr;
        }
        else if (ClientViewConst._setupData._country == CommonDefine.LangType.Tcn)
        {
            this.prefabFullPath = record.prefabPath + record.prefabNameTcn;
        }
        else if (ClientViewConst._setupData._country == CommonDefine.LangType.Scn)
        {
            this.prefabFullPath = record.prefabPath + record.prefabNameScn;
        }
        else if (ClientViewConst._setupData._country == CommonDefine.LangType.Jpn)
        {
            this.prefabFullPath = record.prefabPath + record.prefabNameJp;
        }
        else
        {
            this.prefabFullPath = record.prefabPath + record.prefabNameEng;
        }


    }

    public string id;
    public string prefabPath;
    public string prefabFullPath;
    public string prefabNameKr;
    public string prefabNameJp;
    public string prefabNameEng;


public string prefabNameTcn;
    public string prefabNameScn;
}

public class SfxDbMgr : DbMgr
{

	private static	SfxDbMgr	_instance		= null;

    private Dictionary<string, SfxDbData> _sfxDbDataDic = new Dictionary<string, SfxDbData>();

    /// <summary>
    /// The private constructor binds the manager to the SfxDb table id, so instances come only from
    /// Instance.
    /// </summary>
    private SfxDbMgr() : base( DbId.SfxDb )
	{
	}

	public static SfxDbMgr Instance
	{
		get
		{
			if (_instance == null)
			{
				_instance = new SfxDbMgr();
				_instance.PreInit();
                _instance.Init();
                _instance.PostInit();
            }

			return _instance;
		}
	}

    public void Init()
	{
		string dbPath = ResourcesPath.GetDbPath(this._dbId);

        
			List<SfxRecord> recordList = new List<SfxRecord>();
			DbLoader<SfxRecord>.Load(dbPath, recordList, false );

        foreach (SfxRecord record in recordList)
        {
            // Each record becomes one entry, and the Add below throws if two records share an id.
            SfxDbData data = new SfxDbData(record);

            // 使用するすべてのデータは登録
            _sfxDbDataDic.Add(data.id, data);
        }
    }
	//-----------------------------------------------

    public SfxDbData GetSfxDataDb(string id)
    {
        // Throws KeyNotFoundException for an unknown id.
        SfxDbData data = _sfxDbDataDic[id];


        // Recomputes the path on the stored object itself, so the change persists for every holder
        // of this entry, not just this caller.
        if (ClientViewConst._setupData._country == CommonDefine.LangType.Kor)
        {
            data.prefabFullPath = data.prefabPath + data.prefabNameKr;
        }
        else if (ClientViewConst._setupData._country == CommonDefine.LangType.Tcn)
        {
            data.prefabFullPath = data.prefabPath + data.prefabNameTcn;
        }
        else if (ClientViewConst._setupData._country == CommonDefine.LangType.Scn)
        {
            data.prefabFullPath = data.prefabPath + data.prefabNameScn;
        }
        else if (ClientViewConst._setupData._country == CommonDefine.LangType.Jpn)
        {
            data.prefabFullPath = data.prefabPath + data.prefabNameJp;
        }
        else
        {
            data.prefabFullPath = data.prefabPath + data.prefabNameEng;
        }


        return data;
    }

    public static string GetSfxPrefabName(string id)
    {
        SfxDbData data = Instance.GetSfxDataDb(id);
        // Returns the language-resolved path that GetSfxDataDb has just refreshed.
        return data.prefabFullPath;
    }

    //---------------------------------------
    // データこちゃんと存在するかチェック
    //---------------------------------------
    public override void Verify()
	{
		bool pref = false;
        foreach (string key in _sfxDbDataDic.Keys)
        {
            string path = GetSfxPrefabName( key );

			// Every key is checked as a .prefab file under the project's Resources folder, with
			// backslashes normalized to forward slashes.
			string asolutePath = Application.dataPath + "/Resources/" + path + ".prefab";
			asolutePath = asolutePath.Replace("\\", "/");
			pref = File.Exists(asolutePath);
		}
	}
}
