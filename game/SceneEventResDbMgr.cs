/*
 * Loads the scene event resource table once into an id-keyed dictionary and serves lookups of
 * entries and their resource paths. The Instance getter creates the single manager on first use
 * and runs PreInit, Init and PostInit in that order; later accesses reuse it. Verify and
 * CheckResource walk every loaded id through the same path lookup. The first checks for a prefab
 * file on disk, and the second loads each scene event and validates its translation JSON files.
 */
using UnityEngine;
using System.IO;
using System.Collections.Generic;


public class SceneEventResDbMgr : DbMgr
{
	// プロパティ
	public static SceneEventResDbMgr Instance
	{
		get
		{
			if (_instance == null)
			{
				_instance = new SceneEventResDbMgr();
				_instance.PreInit();
                _instance.Init();
                _instance.PostInit();
			}

			return _instance;
		}
	}
	//---------------------------------------
	public void Init()
	{
		string dbPath = ResourcesPath.GetDbPath(this._dbId);

		List<SceneEventResRecord> recordList = new List<SceneEventResRecord>();
		DbLoader<SceneEventResRecord>.Load(dbPath, recordList, false );

        foreach (SceneEventResRecord record in recordList)
		{
			SceneEventResDbData data = new SceneEventResDbData(record);
            // Dictionary.Add throws on a repeated id, so every record in the table needs a unique
            // id.
            _dbDataDic.Add(data.id, data);
		}
	}
    public SceneEventResDbData GetSceneEventResDb(string id)
	{
        // The indexer throws KeyNotFoundException for an unknown id, so callers must pass an id
        // present in the table.
        SceneEventResDbData data = _dbDataDic[id];
		return data;
	}
    public static string GetSceneEventResPath(string id)
	{
		// Goes through Instance, so calling this static helper also triggers the first-time load.
		SceneEventResDbData data = SceneEventResDbMgr.Instance.GetSceneEventResDb(id);
		return data.fullPath;
	}
    
	// フィールド
	private		static	SceneEventResDbMgr        _instance    = null;

    // シーン演出イベントリソース辞書
    private Dictionary<string, SceneEventResDbData>		_dbDataDic		= new Dictionary<string, SceneEventResDbData>();
	// コンストラクタ
	private SceneEventResDbMgr() : base( DbId.SceneEventResDb )
	{
	}


    //---------------------------------------
    // データこちゃんと存在するかチェック
    //---------------------------------------
    public override void Verify()
	{
		bool pref = false;
        foreach (string key in _dbDataDic.Keys)
		{
            string path = GetSceneEventResPath( key );

            // Builds the on-disk location from the project data folder plus Resources, the stored
            // path and a .prefab extension, then turns backslashes into forward slashes.
            string asolutePath = Application.dataPath + "/Resources/" + path + ".prefab";
			asolutePath = asolutePath.Replace("\\", "/");
			pref = File.Exists(asolutePath);
		}
	}

    //---------------------------------------
    // チェックリソースだよ
    //---------------------------------------
    public void CheckResource()
        {
        HashSet<string> tmFileNameHash = new HashSet<string>();
        foreach (string key in _dbDataDic.Keys)
        {
            string path = GetSceneEventResPath(key);
            // A failed load and a wrong asset type both yield null through the as cast, and both
            // are only logged.
            RbSceneEvent rbSceneEvent = RbResources.Instance.Load(path, typeof(RbSceneEvent), false) as RbSceneEvent;
            if (rbSceneEvent == null)
            {
                Debug.Log("RbSceneEvent is null [" + path + "]");
            }
            else
            {
                if (rbSceneEvent.rbSceneEventText == null)
            {
                    Debug.Log("RbSceneEventText is null [" + path + "]");
                }
                else
                {
                    foreach (TextAssetByLang translationFiles in rbSceneEvent.rbSceneEventText.translationFileInfoList)
                    {
                        // The hash set is shared across all events, so a text file referenced by
                        // several events is validated and reported at most once.
                        if (!tmFileNameHash.Contains(translationFiles._mechanicFile.name))
                        {
                            tmFileNameHash.Add(translationFiles._mechanicFile.name);
                            if (!DbLoader<SceneEventSpeechRecord>.IsValidJsonFormat(translationFiles._mechanicFile))
                            {
                                Debug.Log("Illegal Json Text [" + translationFiles._mechanicFile.name + "]");
                            }
                        }
                        if (!tmFileNameHash.Contains(translationFiles._superFile.name))
                        {
                            tmFileNameHash.Add(translationFiles._superFile.name);
                            if (!DbLoader<SceneEventSpeechRecord>.IsValidJsonFormat(translationFiles._superFile))
                            {
                                Debug.Log("Illegal Json Text [" + translationFiles._superFile.name + "]");
                            }
                        }
                        if (!tmFileNameHash.Contains(translationFiles._occultFile.name))
                        {
                            tmFileNameHash.Add(translationFiles._occultFile.name);
                            if (!DbLoader<SceneEventSpeechRecord>.IsValidJsonFormat(translationFiles._occultFile))
                            {
                                Debug.Log("Illegal Json Text [" + translationFiles._occultFile.name + "]");
                            }
                        }
                    }
                }
            }
        }
    }
}
