/*
 * Converts AgitRecord rows into AgitDbData and serves them by id through the AgitDbMgr singleton.
 * The first read of Instance runs PreInit, Init and PostInit in that order, so loading happens on
 * first access. When RbDebug.newDbSystem is off, Init fills a dictionary from the JSON db file and
 * lookups read from it. When it is on, Init loads nothing and every GetAgitDataDb call queries the
 * AgitDb table of the shared kaizinDb SQLite connection instead.
 */
using System.Collections.Generic;

//Do NOT modify this code，if generated a new Db file-dbgen.exe will be  overwrited.
public class AgitRecord {
    //アジトId
    //[ID]
    public long id;

    //名称CaptionId
    public string nameCapId;

    //ハメル村スロット数.
    public int slotCount;

    //遺訓アイコンSp格納パス
    public string iconSpPath;

    //遺訓アイコンSp名
    public string iconSpName;

    //立ち絵Sp格納パス
    public string illustSpPath;

    //立ち絵Sp名
    public string illustSpName;

    //お気に入り時カラー
    public ColorRecord color;

    //名称CaptionId
    public string descCapId;
}
public class AgitDbData {
    //アジトId
    //[ID]
    public long id;

    //名称CaptionId
    public string nameCapId;

    //ハメル村スロット数.
    public int slotCount;

    //遺訓アイコンSp格納パス
    public string iconPath;

    //立ち絵Sp格納パス
    public string illustPath;

    //お気に入り時カラー.
    public ColorData color;

    //名称CaptionId
    public string descCapId;

    /// <summary>
    /// How the sprite paths are built depends on RbResources.useBundle when this runs. With bundles
    /// only the sprite name is kept, e.g. "icon_01". Otherwise folder and name are joined with no
    /// separator added, so "Agit/" + "icon_01" gives "Agit/icon_01".
    /// </summary>
    public AgitDbData(AgitRecord record) {
        this.id = record.id;
        this.nameCapId = record.nameCapId;
        this.slotCount = record.slotCount;

        if (RbResources.Instance.useBundle) {
            this.iconPath = record.iconSpName;
            this.illustPath = record.illustSpName;
        } else {
            this.iconPath = record.iconSpPath + record.iconSpName;
            this.illustPath = record.illustSpPath + record.illustSpName;
        }

        this.descCapId = record.descCapId;

        this.color = new ColorData (record.color);
    }
}
public class AgitDbMgr : DbMgr {
    private static AgitDbMgr _instance;

    private Dictionary<long, AgitDbData> _agitDbDataDic = new Dictionary<long, AgitDbData>();

    private AgitDbMgr() : base(DbId.AgitDb) {
    }

    public static AgitDbMgr Instance {
        get {
            if (AgitDbMgr._instance == null) {
                AgitDbMgr._instance = new AgitDbMgr();
                _instance.PreInit();
                _instance.Init();
                _instance.PostInit();
            }
            return _instance;
        }
    }
    
    /// <summary>
    /// Returns before loading when newDbSystem is set, which leaves the dictionary empty. An id
    /// repeated in the file makes Dictionary.Add throw ArgumentException.
    /// </summary>
    public void Init() {
        if (RbDebug.newDbSystem) {
            return;
        }

        string path = ResourcesPath.GetDbPath(_dbId);
        List<AgitRecord> recordList = new List<AgitRecord>();
        DbLoader<AgitRecord>.Load(path, recordList);
        foreach (AgitRecord record in recordList) {
            AgitDbData agitDbData = new AgitDbData(record);
            _agitDbDataDic.Add(agitDbData.id, agitDbData);
        }
    }

    public AgitDbData GetAgitDataDb(long id) {
        if (RbDebug.newDbSystem) {
            // Each call runs a fresh query and builds a new AgitDbData, and nothing is cached
            // between calls. When no row matches, the query is released and null is returned.
            SQLiteQuery qr = new SQLiteQuery(Db.kaizinDb, "SELECT * FROM AgitDb where id = " + id);
            if (!qr.Step()) {
                qr.Release();
                return null;
            }

            AgitRecord record = new AgitRecord();
            record.id = qr.GetInteger("id");
            record.slotCount = qr.GetInteger("slotCount");
            record.nameCapId = qr.GetString("nameCapId");
            record.descCapId = qr.GetString("descCapId");
            record.iconSpPath = qr.GetString("iconSpPath");
            record.iconSpName = qr.GetString("iconSpName");
            record.illustSpPath = qr.GetString("illustSpPath");
            record.illustSpName = qr.GetString("illustSpName");

            // Every column, including this JSON text for the color, is read before Release; after
            // Release only the already-read string is used to build the ColorRecord.
            string colorJsonStr = qr.GetString("color");
            qr.Release();
            record.color = JsonFx.Json.JsonReader.Deserialize<ColorRecord> (colorJsonStr);

            AgitDbData agitDbData = new AgitDbData(record);
            return agitDbData;
        }

        // On the dictionary path, an id missing from the loaded file throws KeyNotFoundException
        // rather than returning null.
        AgitDbData ret = _agitDbDataDic[id];
        return ret;
    }
}
