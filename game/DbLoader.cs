/*
 * Reads JSON db files whose top-level object holds a records array, and appends those records to a
 * list supplied by the caller. Each entry point first skips a leading UTF-8 byte order mark. Load
 * and LoadFromTextAsset then deserialize the text into CDBObject with JsonFx. IsValidJsonFormat
 * only checks that MiniJSON can decode the text.
 */
using UnityEngine;
using System.Text;
using System.Collections.Generic;
using JsonFx.Json;

/// <summary>
/// CDBObject
/// </summary>
public class CDBObject<T> {
    /// <summary>
    /// Filled from the JSON member named records. It keeps default(T), null for a list, when that
    /// member is absent, and the loaders' foreach then throws.
    /// </summary>
    public T records = default(T);
}

/// <summary>
/// Db読み込み
/// </summary>
public class DbLoader<T> {
    /// <summary>
    /// Loads the m db.
    /// </summary>
    /// <param name="dbpath">Dbpath.</param>
    /// <param name="dataDbList">Data db list.</param>
    public static void Load(string dbPath, List<T> dataDbList, bool forcedNonBundle = false) {
        // forcedNonBundle is passed through to RbResources.Load unchanged. A missing asset leaves
        // textAsset null, and the next line throws.
        TextAsset textAsset = RbResources.Instance.Load (dbPath, typeof(TextAsset), forcedNonBundle) as TextAsset;

        int startIndex;
        // A file that starts with the three-byte BOM is decoded from index 3, so the JSON text
        // begins at its first real character.
        if (IsBomUTF8(textAsset.bytes)){
            startIndex = 3;
        } else {
            startIndex = 0;
        }
        string json = Encoding.UTF8.GetString(textAsset.bytes, startIndex, textAsset.bytes.Length - startIndex);

        CDBObject<List<T>> dbObject = JsonReader.Deserialize<CDBObject<List<T>>> (json);

        List<T> records = dbObject.records; 
        // Records are appended, not replaced, so loading into a non-empty list, or twice into the
        // same list, keeps the earlier entries as well.
        foreach (T record in records) {
            dataDbList.Add(record);
        }
    }

    /**
     * BOM付き？
     */
    protected static bool IsBomUTF8(byte[] bytes){
        /**
         * BOM付きだと、最初の3byteが下記になる
         */
        if (bytes.Length >= 3 &&
            bytes[0] == 0xef &&
            bytes[1] == 0xbb &&
            bytes[2] == 0xbf){
            return true;
        }
        return false;
    }

    /// <summary>
    /// データベースを読み込む
    /// DbMgr.PreInit以降でないと重複読み込みになってしまうかも知れないので使用には注意
    /// </summary>
    public static void LoadFromTextAsset(TextAsset textAsset, List<T> dataDbList) {
        int startIndex;
        if (IsBomUTF8(textAsset.bytes)){
            startIndex = 3;
        } else {
            startIndex = 0;
        }
        string jsonString = Encoding.UTF8.GetString(textAsset.bytes, startIndex, textAsset.bytes.Length - startIndex);
        
        CDBObject<List<T>> jsonObject = JsonReader.Deserialize<CDBObject<List<T>>> (jsonString);
        
        List<T> records = jsonObject.records; 
        foreach (T record in records) {
            dataDbList.Add(record);
        }
    }

    /// <summary>
    /// JSONフォーマット確認
    /// </summary>
    public static bool IsValidJsonFormat(TextAsset textAsset) {
        int startIndex;
        if (IsBomUTF8(textAsset.bytes)){
            startIndex = 3;
        } else {
            startIndex = 0;
        }
        string jsonString = Encoding.UTF8.GetString(textAsset.bytes, startIndex, textAsset.bytes.Length - startIndex);

        // Returns true for any JSON that MiniJSON can decode, even when it has no records member.
        if (MiniJSON.JsonDecode (jsonString) != null) {
            return true;
        } else {
            return false;
        }
    }
}
