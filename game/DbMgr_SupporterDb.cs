/*
 * Turns the supporter table's rows into typed lookup data and serves it by id or by supporter
 * type. SupporterDbMgr is a lazily built singleton: the first Instance access runs PreInit, Init
 * and PostInit in that order. Init loads the JSON rows into SupporterRecord objects, wraps each
 * one in a SupporterDbData and indexes it by id. SupporterDbData maps the raw integer codes to
 * SupporterCondition and SupporterEffect values. It also keeps a per-slot list of extra effect
 * values, which GetAdditionalValueByAdditionalEffect adds up.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// サポーターのデータベースレコード
/// </summary>
public class SupporterRecord
{
	public int      id;
	public int      condition;
    public int      conditionValue;
	public int      effect;
    public float effectValue;
    public List<float> addEffectValue;
}

/// <summary>
/// サポーターDBデータ
/// </summary>
public class SupporterDbData
{
	public int 						_id;
	public SupporterCondition 		_condition;
    public int 					    _conditionValue;
	public SupporterEffect 			_effect;
    public float 				    _effectValue;
    public List<float> _additionalEffectValueList;

    public SupporterDbData( SupporterRecord record )
	{
        _id = record.id;

        // Codes 1, 2 and 3 map to the three conditions; any other code falls back to
        // TrainingComplete, so a row with an unknown code still loads.
        switch( record.condition )
        {
            case 1:
                _condition = SupporterCondition.TrainingComplete;
                break;
            case 2:
                _condition = SupporterCondition.OverSkillLv;
                break;
            case 3:
                _condition = SupporterCondition.BuffActionType;
                break;
            default:
                _condition = SupporterCondition.TrainingComplete;
                break;
        }
        
        // The condition value is copied only for conditions that take a threshold; for
        // TrainingComplete it stays at 0.
        switch( _condition )
        {
            case SupporterCondition.TrainingComplete:
                break;
            case SupporterCondition.OverSkillLv:
            case SupporterCondition.BuffActionType:
                _conditionValue = record.conditionValue;
                break;
            default:
                break;
        }

        // Same fallback as the condition: an unknown effect code becomes UpTrainingExp.
        switch( record.effect )
        {
            case 1:
                _effect = SupporterEffect.UpTrainingExp;
                break;
            case 2:
                _effect = SupporterEffect.DownSkillEnhanceMoney;
                break;
            case 3:
                _effect = SupporterEffect.UpBuffRatio;
                break;
            default:
                _effect = SupporterEffect.UpTrainingExp;
                break;
        }

        switch( _effect )
        {
            case SupporterEffect.UpTrainingExp:
            case SupporterEffect.DownSkillEnhanceMoney:
            case SupporterEffect.UpBuffRatio:
                _effectValue = record.effectValue;
                break;
            default:
                _effect = SupporterEffect.UpTrainingExp;
                _effectValue = 5;
                break;
        }

        // A new list is filled so that later changes to the record's list do not reach this
        // object.
        _additionalEffectValueList = new List<float>();
        _additionalEffectValueList.AddRange( record.addEffectValue );
    }

    /// <summary>
    /// Sums the extra values for the first supporterCount slots: index i counts only when i + 1
    /// &lt;= supporterCount and its value is above zero. With the list [0.5, 0, 1.5] and
    /// supporterCount 2, index 2 is past the count and index 1 is zero, so the result is 0.5; a
    /// count of 0 or less gives 0.
    /// </summary>
    public float GetAdditionalValueByAdditionalEffect( int supporterCount )
    {
        float additionalValue = 0f;
        for( int i = _additionalEffectValueList.Count - 1; i >= 0; i-- )
        {
            float addEffectValue = _additionalEffectValueList[ i ];
            if( addEffectValue > 0f && i + 1 <= supporterCount )
            {
                additionalValue += addEffectValue;
            }
        }

        return additionalValue;
    }
}   // SupporterDbData

/// <summary>
/// サポーターデータベースマネージャクラス
/// このクラスの外から値を変更された場合、
/// このクラス内の持っているDBが変更に追従してDBを変更されているか確認すること。
/// ・クラス外からDbのListやDictionaryを取得して要素を変更した場合。
/// </summary>
public class SupporterDbMgr : DbMgr
{
    private static SupporterDbMgr _instance;
    private List<SupporterRecord> _supporterRecordList = new List<SupporterRecord>();
    private Dictionary<int, SupporterDbData> _supporterDbDataDic = new Dictionary<int, SupporterDbData>();

    private SupporterDbMgr() : base( DbId.SupporterDb ) {}

    public static SupporterDbMgr Instance
    {
        get
        {
            if ( _instance == null )
            {
                _instance = new SupporterDbMgr();
                _instance.PreInit();
                _instance.Init();
                _instance.PostInit();
            }
            return _instance;
        }
    }

    public void Init()
    {
        string _dbJsonFilePath = ResourcesPath.GetDbPath( _dbId );
        DbLoader<SupporterRecord>.Load( _dbJsonFilePath, _supporterRecordList );

        foreach ( SupporterRecord record in _supporterRecordList )
        {
            //サポーターDBデータ作成
            SupporterDbData data = new SupporterDbData( record );
            // Add throws on a duplicate id, so ids in the table must be unique.
            _supporterDbDataDic.Add( data._id, data );
        }
    }

	/// <summary>
	/// Returns null instead of throwing when the id is not loaded.
	/// </summary>
	public SupporterDbData GetSupporterDbData( int dbId )
	{
		SupporterDbData dbData = null;
		if( _supporterDbDataDic.ContainsKey( dbId ) )
		{
			dbData = _supporterDbDataDic[ dbId ];
		}

		return dbData;
	}

	public SupporterDbData GetSupporterDbData( SupporterType supporterType )
	{
		SupporterDbData dbData = null;

		int supporterDbId = 0;

		// Each supporter type has a fixed row id from 1 to 7. A type not listed here leaves the id
		// at 0, so the result is the row with id 0 if one exists, otherwise null.
		switch( supporterType )
		{
			case SupporterType.Train:		supporterDbId = 1;		break;
			case SupporterType.Skill:		supporterDbId = 2;		break;
			case SupporterType.Destroy:		supporterDbId = 3;		break;
			case SupporterType.Recovery:	supporterDbId = 4;		break;
			case SupporterType.Steal:		supporterDbId = 5;		break;
			case SupporterType.Alliance:	supporterDbId = 6;		break;
			case SupporterType.Counter:		supporterDbId = 7;		break;
		}

		if( _supporterDbDataDic.ContainsKey( supporterDbId ) )
		{
			dbData = _supporterDbDataDic[ supporterDbId ];
		}

		return dbData;
	}
}   // SupporterDbMgr
