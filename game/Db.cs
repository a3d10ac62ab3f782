/*
 * Holds the shared SQLite connection and db helpers used by many managers. When
 * RbDebug.newDbSystem is on, creating the Db singleton copies kaizin.db out of Resources into a
 * platform-specific folder. It then opens that file as the static kaizinDb that the manager
 * queries read. The other members dispatch preloads and verification to individual managers,
 * convert raw integers and strings into game enums, and handle file copying and path building for
 * the database.
 */
using UnityEngine;
using System.IO;
using System;

public class Db {
    private static Db instance;
    /// <summary>
    /// Stays null until the constructor runs with newDbSystem on; the SQLite lookups in the
    /// managers read it directly.
    /// </summary>
    public static SQLiteDB kaizinDb;

    /// <summary>
    /// The bundled database is copied out first, because the open call needs a real file. The
    /// open path is the same one pathForDocumentsFile builds for that copy on every platform.
    /// </summary>
    private Db () {
        // The copy is redone on every construction, replacing any file already at that path.
        if (RbDebug.newDbSystem) {
            Db.moveToDocumentsFolder ("DB", "kaizin.db");

            kaizinDb = new SQLiteDB();
            kaizinDb.Open(pathForDocumentsFile ("DB" + "/" + "kaizin.db"));
        }
    }

    public static Db Instance {
        get {
            if (instance == null) {
                instance = new Db ();
            }
            return instance;
        }
    }

    /// <summary>
    /// Only six DbIds trigger their manager's LoadEmpty; any other id does nothing. Reading a
    /// manager's Instance here also runs that manager's first-access load if it has not run yet.
    /// </summary>
    public void PreLoad(DbId dbId) {
        switch (dbId) {
        case DbId.PartsCardDb:
            PartsCardDbMgr.Instance.LoadEmpty ();
            break;
        case DbId.EnemyDb:
            EnemyDbMgr.Instance.LoadEmpty ();
            break;
        case DbId.MissionDb:
            MissionDbMgr.Instance.LoadEmpty ();
            break;
        case DbId.CmSlotPatternDb:
            CmSlotPatternDbMgr.Instance.LoadEmpty ();
            break;
        case DbId.MissionDropItemLvDb:
            MissionDropItemLvDbMgr.Instance.LoadEmpty ();
            break;
        case DbId.CmSlotPatternConditionDb:
            CmSlotPatternConditionDbMgr.Instance.LoadEmpty ();
            break;
        }
    }

    /// <summary>
    /// Hands loading of a single mission's events to MissionEventDbMgr.
    /// </summary>
    public void PreLoadMissionEvent(int missionId) {
        float bef = Time.realtimeSinceStartup;
        MissionEventDbMgr.Instance.LoadMissionEvent (missionId);
    }

    /// <summary>
    /// Creates the singleton first so that, under newDbSystem, kaizinDb is open before the managers
    /// verify. The seven managers then run Verify in this order.
    /// </summary>
    public void Verify() {
        if (Db.instance == null) {
            Db.instance = new Db();
        }
        KaizinCardDbMgr.Instance.Verify();
        MissionEventDbMgr.Instance.Verify();
        SfxDbMgr.Instance.Verify();
        SoundDbMgr.Instance.Verify();
        PartsCardDbMgr.Instance.Verify();
        KaizinSkillDbMgr.Instance.Verify();
        MissionDbMgr.Instance.Verify();
    }
    
    /// <summary>
    /// Builds a new ItemDbData from the normal item's icon path and its name and description
    /// caption ids; no other item source is consulted.
    /// </summary>
    public static ItemDbData GetItemDbData(int itemId) {
        NormalItemDbData normalItemDbData = NormalItemDbMgr.Instance.GetNormalItemDbData (itemId);
        ItemDbData itemDbData = new ItemDbData(){iconPath = normalItemDbData.iconPath, nameCapId = normalItemDbData.nameCapId, descCapId = normalItemDbData.descCapId};
        return itemDbData;
    }

    /// <summary>
    /// This converter and the two below return their Invalid value for any input that matches none
    /// of their cases.
    /// </summary>
    public static DamageType GetDamageType(int damageTypeInt) {
        DamageType damageType = DamageType.InvalidType;
        switch (damageTypeInt) {
        case (int)DamageTypes.FixedDamage:
            damageType = DamageType.FixedDamage;
            break;
        case (int)DamageTypes.PercentDamage:
            damageType = DamageType.PercentDamage;
            break;
        }
        return damageType;
    }

    public static BuffType GetBuffType(int buff) {
        BuffType buffType = BuffType.InvalidType;
        switch (buff) {
        case (int)BuffTypes.InstantDeath:
            buffType = BuffType.InstantDeath;
            break;
        }
        return buffType;
    }

    public static TargetRange GetTargetRange(int range) {
        TargetRange targetRange = TargetRange.InvalidRange;
        switch (range) {
        case (int)TargetRanges.Single:
            targetRange = TargetRange.Single;
            break;
        case (int)TargetRanges.All:
            targetRange = TargetRange.All;
            break;
        }
        return targetRange;
    }
        
    /// <summary>
    /// Only "low_guts" is recognized, compared case-sensitively; anything else yields
    /// InvalidCondition.
    /// </summary>
    public static HeroAiCondition GetHeroAiCondition(string heroAiConditionStr) {
        HeroAiCondition heroAiCondition = HeroAiCondition.InvalidCondition;
        switch (heroAiConditionStr) {
        case "low_guts":
            heroAiCondition = HeroAiCondition.LowGuts;
            break;
        }
        return heroAiCondition;
    }

    /// <summary>
    /// Copies the database, opens it, reads the first CmSlotDb row for id 1 and group 0, and logs
    /// its id and name columns. It then releases the query and closes the connection.
    /// </summary>
    public static void TestSqlite() {
        moveToDocumentsFolder ("DB", "kaizin.db");

        SQLiteDB db = new SQLiteDB();
        db.Open("c:/DB/kaizin.db");

        SQLiteQuery qr = new SQLiteQuery(db, "SELECT * FROM CmSlotDb where id = " + 1 + " and groupId = " + 0);
        
        // Step() returns true if there is another row, false when at end
        qr.Step();
        
        int myInt = qr.GetInteger("id");
        Debug.Log("id=" + myInt);
        
        string myString = qr.GetString("name");
        Debug.Log("name=" + myString);

        qr.Release();
        db.Close();
    }

    //--------------------------------------------------
    private static void moveToDocumentsFolder(
        string subFolder, 
        string dbName) {

        // Resources.Load returns the bundled file as a TextAsset, and its bytes are written out
        // unchanged. If the asset is absent, db is null and reading db.bytes throws
        // NullReferenceException.
        TextAsset db = Resources.Load(subFolder + "/" + dbName, typeof(TextAsset)) as TextAsset;
        // Writing the byte code
        string path = pathForDocumentsFile (subFolder + "/" + dbName);
        // The directory part is taken up to the last '/', so "c:/DB/kaizin.db" gives "c:/DB".
        // CreateDirectory creates it when absent and does nothing when it already exists.
        string dir = path.Substring (0, path.LastIndexOf ('/'));
        Directory.CreateDirectory (dir);

        writeBytesToFile(db.bytes, path);
    }

    private static void writeBytesToFile(byte[] bytes, string path) {
        // Any existing file is deleted first, so the new bytes replace it completely.
        if (File.Exists (path)) {
            File.Delete(path);
        }
        
        FileStream writeFile = new FileStream(path, FileMode.Create, FileAccess.Write);
        writeFile.Write(bytes, 0, bytes.Length);
        writeFile.Close();
    }
    
    /// <summary>
    /// Returns only the first line of the file, or null when the file does not exist.
    /// </summary>
    private static string readStringFromFile(string filename) {
        string path = pathForDocumentsFile(filename);
        
        if (File.Exists(path)) {
            FileStream readFile = new FileStream(path, FileMode.Open, FileAccess.Read);
            StreamReader reader = new StreamReader (readFile);
            
            string line=null;
            line = reader.ReadLine();
            reader.Close();
            readFile.Close();
            
            return line;
        }
        
        return null;
    }
    
    private static string pathForDocumentsFile(string filename) {
        // iOS: drops the last five characters of dataPath and then its final path segment, and
        // places the file under a Documents folder at that level.
        if (Application.platform == RuntimePlatform.IPhonePlayer) {
            string path = Application.dataPath.Substring(0, Application.dataPath.Length - 5);
            path = path.Substring(0, path.LastIndexOf('/'));
            return Path.Combine(Path.Combine(path, "Documents"), filename);
        } else if (Application.platform == RuntimePlatform.Android) {
            // Android: the file goes in the parent folder of persistentDataPath.
            string path = Application.persistentDataPath;
            path = path.Substring(0, path.LastIndexOf('/'));
            return Path.Combine(path, filename);
        } else {
            // Every other platform, the editor included, uses c:/, so "DB/kaizin.db" becomes
            // "c:/DB/kaizin.db".
            string path = "c:/" + filename;
            return path;
        }
    }
}
