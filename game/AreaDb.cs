/*
 * Converts AreaRecord rows to AreaDbData and indexes them twice in the AreaDbMgr singleton. One
 * index is by area id; the other is by the world number that ClientCommonFunc.GetWorldNo derives
 * from that id. Loading happens once, on the first read of Instance, through PreInit, Init and
 * PostInit. The id helpers step between areas by a fixed offset of 100000. The per-world lists
 * back the list and count queries.
 */
using System.Collections.Generic;

//Do NOT modify this code，if generated a new Db file-dbgen.exe will be  overwrited.
public class AreaRecord {
    //エリアId
    //[ID]
    public int id;

    //名前CaptionDbId
    public string nameCapId;

    //説明CaptionDbId
    public string descCapId;

    //ヒーローId
    //[参照ID]ヒーローDb
    public List<int> heroes;

    //アイコンURL
    public string iconSpPath;

    //アイコンURL
    public string iconSpName;

    //イラストURL
    public string illustSpPath;

    //イラストURL
    public string illustSpName;

    //エリア番号
    public int areaNo;

    //開放親エリアId
    public int unlockLevel;
}
public class AreaDbData {
    //エリアId
    //[ID]
    public int id;

    //名前CaptionDbId
    public string nameCapId;

    //説明CaptionDbId
    public string descCapId;

    //ヒーローId
    //[参照ID]ヒーローDb
    public List<int> heroes;

    //アイコンURL
    public string iconPath;

    //イラストURL
    public string illustPath;

    //エリア番号
    public int areaNo;

    //開放親エリアId
    public int unlockLevel;

    /// <summary>
    /// heroes is copied into a new list, so the record must carry a non-null list.
    /// </summary>
    public AreaDbData(AreaRecord record) {
        this.id = record.id;
        this.nameCapId = record.nameCapId;
        this.descCapId = record.descCapId;

        this.heroes = new List<int>();
        this.heroes.AddRange(record.heroes);

        // With bundles only sprite names are kept; otherwise folder and name are joined, so
        // "Area/" + "icon_1" gives "Area/icon_1".
        if (RbResources.Instance.useBundle) {
            this.iconPath = record.iconSpName;
            this.illustPath = record.illustSpName;
        } else {
            this.iconPath = record.iconSpPath + record.iconSpName;
            this.illustPath = record.illustSpPath + record.illustSpName;
        }

        this.areaNo = record.areaNo;
        this.unlockLevel = record.unlockLevel;
    }
}
public class AreaDbMgr : DbMgr {
    private static AreaDbMgr _instance;

    private Dictionary<int, AreaDbData> _areaDbDataDic = new Dictionary<int, AreaDbData>();
    // World進捗分割用
    private Dictionary<int, List<AreaDbData>> _worldAreaDbDic = new Dictionary<int, List<AreaDbData>>();

    private AreaDbMgr() : base(DbId.AreaDb) {
    }

    public static AreaDbMgr Instance {
        get {
            if (AreaDbMgr._instance == null) {
                AreaDbMgr._instance = new AreaDbMgr();
                _instance.PreInit();
                _instance.Init();
                _instance.PostInit();
            }
            return _instance;
        }
    }
    
    public void Init() {
        string path = ResourcesPath.GetDbPath(_dbId);
        List<AreaRecord> recordList = new List<AreaRecord>();
        DbLoader<AreaRecord>.Load(path, recordList);
        // The first pass fills the id dictionary and creates one empty list for each world number
        // seen. A repeated id throws ArgumentException.
        foreach (AreaRecord record in recordList) {
            AreaDbData areaDbData = new AreaDbData(record);
            _areaDbDataDic.Add(areaDbData.id, areaDbData);

            int worldNo = ClientCommonFunc.GetWorldNo(areaDbData.id);
            if (!_worldAreaDbDic.ContainsKey(worldNo)) {
                List<AreaDbData> atDbList = new List<AreaDbData>();
                _worldAreaDbDic.Add(worldNo, atDbList);
            }
        }
        // The second pass appends every area to its world's list, so list order follows the
        // dictionary's enumeration. The ContainsKey check holds for every entry, because the first
        // pass created a list for each id's world.
        foreach (KeyValuePair<int, AreaDbData> kv in _areaDbDataDic) {
            int worldNo = ClientCommonFunc.GetWorldNo(kv.Key);
            if (_worldAreaDbDic.ContainsKey(worldNo)) {
                List<AreaDbData> atDbList = _worldAreaDbDic[worldNo];
                atDbList.Add(kv.Value);
            }
        }
    }

    public AreaDbData GetAreaDbData(int id) {
        AreaDbData ret = _areaDbDataDic[id];
        return ret;
    }

    /// <summary>
    /// Traced: id 300001 looks for 200001 and returns it if loaded, else null.
    /// </summary>
    public AreaDbData GetPrevAreaDbData(int id) {
        AreaDbData ret = null;
        int prevId = id - 100000;
        if (IsExistAreaDbData(prevId)) {
            ret = GetAreaDbData(prevId);
        }
        return ret;
    }

    /// <summary>
    /// Unlike GetPrevAreaDbData, this does not check that the result exists: 200001 gives 300001
    /// either way.
    /// </summary>
    public int GetNextAreaDbId(int id) {
        int nextId = id + 100000;
        return nextId;
    }

    public bool IsExistAreaDbData (int id)
    {
        bool found = true;
        bool isExist = _areaDbDataDic.ContainsKey(id) == found;
        return isExist;
    }

    /// <summary>
    /// The caller receives the manager's own list, not a copy, so changing it alters later results
    /// for that world. An unknown world leaves the caller's variable as it was.
    /// </summary>
    public void GetAreaDbDataList(int worldNo, ref List<AreaDbData> areaDbDataList) {
        if (_worldAreaDbDic.ContainsKey(worldNo)) {
            areaDbDataList = _worldAreaDbDic[worldNo];
        }
    }

    /// <summary>
    /// Returns 0 for a world with no areas loaded.
    /// </summary>
    public int GetAreaDbDataCount(int worldNo) {
        int count = 0;
        if (_worldAreaDbDic.ContainsKey(worldNo)) {
            List<AreaDbData> areaDbDataList = _worldAreaDbDic[worldNo];
            count = areaDbDataList.Count;
        }
        return count;
    }
}
