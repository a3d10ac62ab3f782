/*
 * Loads slot match effect records, converts each into runtime data kept in a list, and computes an
 * effect value for a given level. Instance lazily creates the manager and runs PreInit, Init and
 * PostInit once before any lookup.
 */
using UnityEngine;
using System.Collections.Generic;

public class SlotMatchEffectDbMgr : DbMgr
{
    private static SlotMatchEffectDbMgr _instance = null;
    private List<SlotMatchEffectDbData> _slotMatchEffectDbDataList = new List<SlotMatchEffectDbData>();

    // コンストラクタ
    private SlotMatchEffectDbMgr()
		: base( DbId.SlotMatchEffectDb )
	{
		
	}

	// プロパティ
	public static SlotMatchEffectDbMgr Instance
	{
		get
		{
			if (_instance == null)
			{
                _instance = new SlotMatchEffectDbMgr();
                _instance.PreInit();
                _instance.Init();
                _instance.PostInit();
            }

            return _instance;
		}
	}

    //---------------------------------------
    // 初期化
    //---------------------------------------
    public void Init()
    {
        string dbPath = ResourcesPath.GetDbPath(this._dbId);

        // DBロード
        List<SlotMatchEffectDbRecord> tmSlotMatchEffectDbList = new List<SlotMatchEffectDbRecord>();
        DbLoader<SlotMatchEffectDbRecord>.Load(dbPath, tmSlotMatchEffectDbList, false);

        foreach (var record in tmSlotMatchEffectDbList)
        {
            SlotMatchEffectDbData data = new SlotMatchEffectDbData(record);
            // Records are appended in load order without an id check, and a later lookup by id
            // returns the first one with that id.
            _slotMatchEffectDbDataList.Add(data);
        }
    }

    //--------------------------------------------------------
    // Idからデータを取得
    //--------------------------------------------------------
    private SlotMatchEffectDbData GetSlotMatchEffectDbDataWithId(int id)
    {
        SlotMatchEffectDbData data = null;

        // Linear search that returns null when no record has the id.
        data = _slotMatchEffectDbDataList.Find(db => db.id == id);

        return data;
    }

    //----------------------------------------------------------
    // スロットマッチ効果値取得
    //----------------------------------------------------------
	public float GetSlotMatchEffectValueWithTmPatternLevel(int tmSlotPatternId, int level)
    {
        // The argument is compared with each record's id and must match one of them.
        SlotMatchEffectDbData tmSlotMatchEffectDbData = GetSlotMatchEffectDbDataWithId(tmSlotPatternId);
        // The value grows linearly with level: default 10, increase 2 and level 3 give 10 + 3 × 2
        // = 16, and level 0 returns the default.
        float value = tmSlotMatchEffectDbData.defaultValue + level * tmSlotMatchEffectDbData.increaseValuePerLevel;

        return value;
    }
}
