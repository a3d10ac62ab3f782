/*
 * Loads tutorial reward rows into a list on first access to Instance and looks them up by id. Each
 * row holds a reward type, an item id and count, a scene event key and a result message caption
 * id. Lookups scan the whole list rather than using a keyed table.
 */
using System.Collections.Generic;

public class TutorialRewardDbData {
    /*============================ データ項目 ==============================*/
    public int id;
    public int rewardType; //報酬タイプ
    public int rewardId; //報酬アイテムId
    public int rewardCnt; //報酬アイテム数
    public string sceneEventKey; //演出チュートリアルを起動するイベントキー
    public string resultMsgCapId;
}

public class TutorialRewardDbMgr : DbMgr {
    /*============================ メンバ定義 ==================================*/
    private static TutorialRewardDbMgr _instance = null;

    /// <summary>
    /// Stored as a list, so duplicate ids are kept rather than rejected.
    /// </summary>
    private List<TutorialRewardDbData> _tutorialRewardDataList = new List<TutorialRewardDbData>();

    /*============================ コンストラクタ ==============================*/
    private TutorialRewardDbMgr()
   : base( DbId.TutorialRewardDb )
   {
   }

    /*============================ プロパティ ==============================*/
    public static TutorialRewardDbMgr Instance
    {
        get
        {
            // Created lazily, running PreInit, Init and PostInit before the instance is first
            // returned.
            if ( _instance == null )
            {
                _instance = new TutorialRewardDbMgr();
                _instance.PreInit();
                _instance.Init();
                _instance.PostInit();
            }

            return _instance;
        }
    }

    /*============================ パブリックメソッド ==============================*/
    public void Init()
    {
        const bool ENABLE_WEB_DATA = false;

        string path = ResourcesPath.GetDbPath( _dbId );
        DbLoader<TutorialRewardDbData>.Load( path, _tutorialRewardDataList, ENABLE_WEB_DATA );
    }

    /// <summary>
    /// Scans every row without stopping, so with duplicate ids the last match is returned; null
    /// comes back when no row matches. The long argument is compared with the int id after
    /// widening.
    /// </summary>
    public TutorialRewardDbData GetTutorialDataDb( long id ) {
        TutorialRewardDbData retDb = null;
        foreach ( TutorialRewardDbData tutorialRewardDataDb in _tutorialRewardDataList ) {
            if ( tutorialRewardDataDb.id == id ) {
                retDb = tutorialRewardDataDb;
            }
        }

        return retDb;
    }
}
