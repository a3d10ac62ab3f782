/*
 * Defines the raw slot match effect record as loaded from the table and the runtime form built
 * from it. The constructor copies each field and turns the integer action code into an ActionType.
 */
using UnityEngine;

// ---------------------------------------------------
// newカイジン用データ構造(小文字→数字に変更)
// ---------------------------------------------------
public class SlotMatchEffectDbRecord
{
    // フィールド
    public int id;                  // スロットマッチ効果ID
    public string patternId;        // スロットパターンID
    public int buffActionType;      // アクションの種類
    public float defaultValue;     // 基礎値
    public float increaseValuePerLevel;// Lvが1上がる毎の増加値
}


public class SlotMatchEffectDbData
{
    // フィールド
    public int id;                  // スロットマッチ効果ID
    public string patternId;        // スロットパターンID
    public ActionType buffActionType;        // アクションの種類
    public float defaultValue;     // 基礎値
    public float increaseValuePerLevel;// Lvが1上がる毎の増加値

    // データ作成（コンバータで渡された文字列を型に合わせて変換しています）
    public SlotMatchEffectDbData(SlotMatchEffectDbRecord record)
	{
        // データを変換
        this.id = record.id;
        this.patternId = record.patternId;
        // Codes 1 to 5 map in order to Special, Search, Recovery, Alliance and Counter, so a
        // record with 3 becomes Recovery. Any other code leaves buffActionType at the enum's
        // default value.
        switch(record.buffActionType)
        {
            case 1: this.buffActionType = ActionType.Special; break;
            case 2: this.buffActionType = ActionType.Search; break;
            case 3: this.buffActionType = ActionType.Recovery; break;
            case 4: this.buffActionType = ActionType.Alliance; break;
            case 5: this.buffActionType = ActionType.Counter; break;
            default: break;
        }
        this.defaultValue = record.defaultValue;
        this.increaseValuePerLevel = record.increaseValuePerLevel;
	}
}
