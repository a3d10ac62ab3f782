/*
 * Builds AideDbData from AideRecord rows, each carrying sprite paths, expression variants and
 * several lists of DialogueData, and serves them through the AideDbMgr singleton. Without
 * RbDebug.newDbSystem, Init loads the whole JSON db into a dictionary on the first read of
 * Instance. With it, Init loads nothing, and GetAideDataDb fetches a row from the kaizinDb SQLite
 * AideDb table on the first request for an id. That row's JSON list columns are decoded in
 * _GetDataFromQueryResult and the result is cached in the same dictionary. A KaizinType overload
 * maps three types to fixed ids before the same lookup.
 */
using System.Collections.Generic;

/// <summary>
/// Pairs a caption id with a sound id. Both the JSON file loader and the SQLite path deserialize it
/// from JSON.
/// </summary>
public class DialogueData {
    // キャプションDbのID
    public string capDbId;
    // サウンドDbのID
    public string soundDbId;
}
/// <summary>
/// One expression variant. In non-bundle mode AideDbData makes a copy whose illustSpName holds a
/// full path instead of a bare name.
/// </summary>
public class ExpressionData {
    public string expressionId;
    //差分スプライトURL
    public string illustSpName;
}

//Do NOT modify this code，if generated a new Db file-dbgen.exe will be  overwrited.
public class AideRecord {
    // 天の奇跡ID.
    //[ID]
    public long id;

    // 一意オーラタイプ
    public long kaizinTypeId;

    // 遺訓名称CaptionId
    public string nameCapId;

    // 顔アイコンSp格納パス
    public string portraitSpPath;

    // 顔アイコンSp名
    public string portraitSpName;

    // 立ち絵Sp格納パス.
    public string illustSpPath;

    // 立ち絵Sp名
    public string illustSpName;

    // キャラ選択時のキャプションId
    public string dialogueCapIdInCharSel;

    // 遺訓顔アイコン差分スプライト格納フォルダ下URL
    public string portraitSfxId;

    // 表情
    public List<ExpressionData> expressionList;

    // 再ログイン時台詞リスト
    public List<DialogueData> reLogin;

    // 1日ログイン時台詞リスト
    public List<DialogueData> oneDayLogin;

    // イラストタップ時台詞リスト
    public List<DialogueData> illustClick;

    // DNA生成時台詞リスト
    public List<DialogueData> stealDna;

    // 継承時台詞リスト
    public List<DialogueData> gachaSuperRare;

    // 進化時台詞リスト
    public List<DialogueData> bigEnhance;

    // GiftEventが存在時に建物TOPで表示するボイスリスト
    public List<DialogueData> existEventGift;

    // 相方として設定可能なプレイヤーが保有している遺訓 idList
    public List<long> aideKaizinCardList;
}
/// <summary>
/// Resolved form of AideRecord: each sprite folder and name pair collapses into one path, and every
/// list is a new List. The elements are the record's own objects, except expressions in non-bundle
/// mode, which are rebuilt.
/// </summary>
public class AideDbData {
    // 天の奇跡ID.
    public long id;

    // 一意オーラタイプ
    public long kaizinTypeId;

    // 遺訓名称CaptionId
    public string nameCapId;

    // 顔アイコンSp格納パス
    public string portraitPath;

    // 立ち絵Sp格納パス.
    public string illustPath;

    // 遺訓顔アイコン差分スプライト格納フォルダ下URL
    public string portraitSfxId;

    // キャラ選択時のキャプションId
    public string dialogueCapIdInCharSel;

    // 表情
    public List<ExpressionData> expressionList;

    // 再ログイン時台詞リスト
    public List<DialogueData> reLogin;

    // 1日ログイン時台詞リスト
    public List<DialogueData> oneDayLogin;

    // イラストタップ時台詞リスト
    public List<DialogueData> illustClick;

    // DNA生成時台詞リスト
    public List<DialogueData> stealDna;

    // 継承時台詞リスト
    public List<DialogueData> gachaSuperRare;

    // 進化時台詞リスト
    public List<DialogueData> bigEnhance;

    // GiftEventが存在時に建物TOPで表示するボイスリスト
    public List<DialogueData> existEventGift;

    // 相方として設定可能なプレイヤーが保有している遺訓 idList
    public List<long> aideKaizinCardList;

    /// <summary>
    /// Every list field of the record must be non-null, because AddRange and foreach throw on null.
    /// </summary>
    public AideDbData(AideRecord record) {
        this.id = record.id;
        this.kaizinTypeId = record.kaizinTypeId;
        this.nameCapId = record.nameCapId;
        this.portraitSfxId = record.portraitSfxId;

        // With bundles only sprite names are kept, and expression entries are copied over as the
        // same objects.
        if (RbResources.Instance.useBundle) {
            this.portraitPath = record.portraitSpName;
            this.illustPath = record.illustSpName;

            this.expressionList = new List<ExpressionData>();
            this.expressionList.AddRange(record.expressionList);
        } else {
            this.portraitPath = record.portraitSpPath + record.portraitSpName;
            this.illustPath = record.illustSpPath + record.illustSpName;

            // Builds new ExpressionData objects so the record's entries stay unchanged. Each
            // variant name gets the record's illustSpPath as prefix, the same folder used for
            // illustPath, so "Aide/" + "face_02" gives "Aide/face_02".
            this.expressionList = new List<ExpressionData>();
            foreach (ExpressionData data in record.expressionList) {
                ExpressionData newData = new ExpressionData();
                newData.expressionId = data.expressionId;
                newData.illustSpName = record.illustSpPath + data.illustSpName;
                this.expressionList.Add(newData);
            }
        }

        this.dialogueCapIdInCharSel = record.dialogueCapIdInCharSel;

        // Each dialogue list is a new list holding the record's DialogueData objects, so an edit
        // to an element shows through both.
        this.reLogin = new List<DialogueData>();
        this.reLogin.AddRange(record.reLogin);

        this.oneDayLogin = new List<DialogueData>();
        this.oneDayLogin.AddRange(record.oneDayLogin);

        this.illustClick = new List<DialogueData>();
        this.illustClick.AddRange(record.illustClick);

        this.stealDna = new List<DialogueData>();
        this.stealDna.AddRange(record.stealDna);

        this.gachaSuperRare = new List<DialogueData>();
        this.gachaSuperRare.AddRange(record.gachaSuperRare);

        this.bigEnhance = new List<DialogueData>();
        this.bigEnhance.AddRange(record.bigEnhance);

        this.existEventGift = new List<DialogueData>();
        this.existEventGift.AddRange(record.existEventGift);

        this.aideKaizinCardList = new List<long>();
        this.aideKaizinCardList.AddRange(record.aideKaizinCardList);
    }
}
public class AideDbMgr : DbMgr {
    private static AideDbMgr _instance;

    private Dictionary<long, AideDbData> _aideDbDataDic = new Dictionary<long, AideDbData>();

    private AideDbMgr() : base(DbId.AideDb) {
    }

    public static AideDbMgr Instance {
        get {
            if (AideDbMgr._instance == null) {
                AideDbMgr._instance = new AideDbMgr();
                _instance.PreInit();
                _instance.Init();
                _instance.PostInit();
            }
            return _instance;
        }
    }

    /// <summary>
    /// Returns before loading when newDbSystem is set, so lookups rely on the SQLite path. A
    /// repeated id in the file makes Dictionary.Add throw ArgumentException.
    /// </summary>
    public void Init() {
        if (RbDebug.newDbSystem) {
            return;
        }

        string path = ResourcesPath.GetDbPath(_dbId);
        List<AideRecord> recordList = new List<AideRecord>();
        DbLoader<AideRecord>.Load(path, recordList);
        foreach (AideRecord record in recordList) {
            AideDbData aideDbData = new AideDbData(record);
            _aideDbDataDic.Add(aideDbData.id, aideDbData);
        }
    }
    
    public AideDbData GetAideDataDb(long id) {
        AideDbData ret = null;
        // The query runs only for ids not yet cached, so each id is queried at most once. When no
        // row matches, null is stored under the id and returned on later calls without querying
        // again. The query is released here, after _GetDataFromQueryResult has read it.
        if (_aideDbDataDic.ContainsKey(id) == false && RbDebug.newDbSystem) {
            SQLiteQuery qr = new SQLiteQuery(Db.kaizinDb, "SELECT * FROM AideDb where id = " + id);
            ret = _GetDataFromQueryResult(qr);
            qr.Release();
            _aideDbDataDic.Add(id, ret);
        }

        // With newDbSystem off nothing is added above, so an id missing from the file throws
        // KeyNotFoundException.
        ret = _aideDbDataDic[id];
        return ret;
    }

    public AideDbData GetAideDataDb(KaizinType kaizinType) {

        // Super, Mechanic and Occult map to 1, 2 and 3. Any other KaizinType keeps -1 and goes
        // through the normal lookup. That lookup throws when newDbSystem is off and -1 was not
        // loaded; otherwise it caches and returns null when no row has id -1.
        long id = -1;
        switch (kaizinType) {
        case KaizinType.Super:
            id = 1;
            break;
        case KaizinType.Mechanic:
            id = 2;
            break;
        case KaizinType.Occult:
            id = 3;
            break;
        }
        return GetAideDataDb (id);
    }

    //デバッグ用
    private AideDbData _GetDataFromQueryResult(SQLiteQuery q) {

        // Reads the current row of a query the caller built and still owns. It returns null when
        // Step finds no row. Release is left to the caller.
        if (q.Step () == false) {
            return null;
        }

        AideRecord record = new AideRecord();
        record.id = q.GetInteger("id"); 
        record.kaizinTypeId = q.GetInteger ("kaizinTypeId");
        record.nameCapId = q.GetString ("nameCapId");
        record.portraitSpPath = q.GetString ("portraitSpPath");
        record.portraitSpName = q.GetString ("portraitSpName");
        record.illustSpPath = q.GetString ("illustSpPath");
        record.illustSpName = q.GetString ("illustSpName");
        record.dialogueCapIdInCharSel = q.GetString ("dialogueCapIdInCharSel");
        record.portraitSfxId = q.GetString ("portraitSfxId");

        // Each list column holds a JSON array that is deserialized to an array and then copied
        // into a new List. The constructor at the end needs every list to be non-null, so all list
        // columns are filled the same way.
        string reLoginJsonStr = q.GetString ("reLogin");
        DialogueData[] reLoginDialogArr = JsonFx.Json.JsonReader.Deserialize<DialogueData[]> (reLoginJsonStr);
        record.reLogin = new List<DialogueData>();
        record.reLogin.AddRange(reLoginDialogArr);

        string oneDayLoginJsonStr = q.GetString ("oneDayLogin");
        DialogueData[] oneDayLoginEventDialogArr = JsonFx.Json.JsonReader.Deserialize<DialogueData[]> (oneDayLoginJsonStr);
        record.oneDayLogin = new List<DialogueData> ();
        record.oneDayLogin.AddRange (oneDayLoginEventDialogArr);

        string illustClickJsonStr = q.GetString ("illustClick");
        DialogueData[] illustClickDialogArr = JsonFx.Json.JsonReader.Deserialize<DialogueData[]> (illustClickJsonStr);
        record.illustClick = new List<DialogueData> ();
        record.illustClick.AddRange (illustClickDialogArr);

        string stealDnaJsonStr = q.GetString ("stealDna");
        DialogueData[] stealDnaEventDialogArr = JsonFx.Json.JsonReader.Deserialize<DialogueData[]> (stealDnaJsonStr);
        record.stealDna = new List<DialogueData> ();
        record.stealDna.AddRange (stealDnaEventDialogArr);

        string gachaSuperRareJsonStr = q.GetString ("gachaSuperRare");
        DialogueData[] gachaSuperRareDialogArr = JsonFx.Json.JsonReader.Deserialize<DialogueData[]> (gachaSuperRareJsonStr);
        record.gachaSuperRare = new List<DialogueData> ();
        record.gachaSuperRare.AddRange (gachaSuperRareDialogArr);

        string bigEnhanceJsonStr = q.GetString ("bigEnhance");
        DialogueData[] bigEnhanceDialogArr = JsonFx.Json.JsonReader.Deserialize<DialogueData[]> (bigEnhanceJsonStr);
        record.bigEnhance = new List<DialogueData> ();
        record.bigEnhance.AddRange (bigEnhanceDialogArr);


        string existEventGiftJsonStr = q.GetString ("existEventGift");
        DialogueData[] existEventGiftDialogArr = JsonFx.Json.JsonReader.Deserialize<DialogueData[]> (existEventGiftJsonStr);
        record.existEventGift = new List<DialogueData> ();
        record.existEventGift.AddRange (existEventGiftDialogArr);

        // Expression variants and the card id list follow the same pattern, with ExpressionData
        // and long elements.
        string expressionListStr = q.GetString ("expressionList");
        ExpressionData[] expressionArr = JsonFx.Json.JsonReader.Deserialize<ExpressionData[]> (expressionListStr);
        record.expressionList = new List<ExpressionData> ();
        record.expressionList.AddRange (expressionArr);

        string aideKaizinCardListStr = q.GetString ("aideKaizinCardList");
        long[] aideKaizinCardArr = JsonFx.Json.JsonReader.Deserialize<long[]> (aideKaizinCardListStr);
        record.aideKaizinCardList = new List<long> ();
        record.aideKaizinCardList.AddRange (aideKaizinCardArr);

        // The record goes through the same AideDbData constructor as file data, so path joining
        // follows useBundle on this path too.
        AideDbData aideDbData = new AideDbData(record);
        return aideDbData;
    }
}
