/*
 * Loads web page URL rows once, on first access to Instance, into a table keyed by id, and returns
 * the row for a given id.
 */
using System.Collections.Generic;

public class WebPageUrlDb {
    public int id;
    public string url;
}

public class WebPageUrlDbMgr : DbMgr {
    /*============================ メンバ定義 ==================================*/
    private static WebPageUrlDbMgr _instance = null;

    private Dictionary<int, WebPageUrlDb> _webPageUrlDbDic = new Dictionary<int, WebPageUrlDb>();

    /*============================ コンストラクタ ==============================*/
    private WebPageUrlDbMgr()
   : base( DbId.WebPageUrlDb )
   {
   }

    /*============================ プロパティ ==============================*/
    public static WebPageUrlDbMgr Instance
    {
        get
        {
            // Created lazily, running PreInit, Init and PostInit in that order before first use.
            if ( _instance == null )
            {
                _instance = new WebPageUrlDbMgr();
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
        string path = ResourcesPath.GetDbPath( _dbId );

        List<WebPageUrlDb> webPageUrlDbDataList = new List<WebPageUrlDb>();
        DbLoader<WebPageUrlDb>.Load( path, webPageUrlDbDataList, false );

        // A repeated id makes Dictionary.Add throw, ending Init with the table only partly filled.
        foreach ( WebPageUrlDb webPageUrlDb in webPageUrlDbDataList ) {
            _webPageUrlDbDic.Add( webPageUrlDb.id, webPageUrlDb );
        }
    }

    /// <summary>
    /// Throws KeyNotFoundException for an unknown id instead of returning null.
    /// </summary>
    public WebPageUrlDb GetWebPageUrlDbData( int id ) {
        WebPageUrlDb webPageUrlDb = _webPageUrlDbDic[id];
        return webPageUrlDb;
    }
}
