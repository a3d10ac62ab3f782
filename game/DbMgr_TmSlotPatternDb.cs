/*
 * Loads the tactics-machine slot-pattern table into a lazily created singleton, either from a
 * SQLite table or from a JSON file, and keeps each row both in a list in load order and in a
 * dictionary keyed by id. Each row's raw action parameters become one of the ActionParam
 * subclasses, chosen by mapping the row id to a TacticsMachSlotPattern through the static
 * GetTmSlotPattern. The manager converts between pattern ids, patterns and action types. It draws
 * a random pattern by taking a list index from the probability table, and builds slot id sets that
 * form no match. Instance runs PreInit, Init and PostInit once on first access, and
 * GetNoMatchSlotIdList reads the table through _instance, so the singleton must already exist when
 * it runs.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Empty base type, so one field can hold any per-pattern parameter class. Callers must cast to the
/// subclass that matches the row's pattern.
/// </summary>
public class ActionParam {}

// 攻撃
public class AttackActionParam : ActionParam
{
    /// <summary>
    /// Each subclass declares its own damageMul instead of inheriting it, so reading it through
    /// ActionParam needs a cast to the concrete type.
    /// </summary>
    public float damageMul;
}

// 特殊攻撃
public class SpecialActionParam : ActionParam
{
    public float damageMul;
}

// 探索
public class SearchActionParam : ActionParam
{
    public float damageMul;
    /// <summary>
    /// Among the parameter classes, only the search parameters carry a coin amount.
    /// </summary>
    public int coin;
}

// 睡眠
public class SleepActionParam : ActionParam
{
    public float damageMul;
    /// <summary>
    /// Among the parameter classes, only the sleep parameters carry a recovery ratio.
    /// </summary>
    public float recoveryRatio;
}

// 支援
public class SupportActionParam : ActionParam
{
    public float damageMul;
}

// 回避
public class EvadeActionParam : ActionParam
{
    public float damageMul;
}

// 盗む
public class StealActionParam : ActionParam
{
    public float damageMul;
}

/// <summary>
/// タクティクスマシンスロットパターンデータベースレコードクラス
/// </summary>
public class TacticsMachSlotPatternRecord : SlotPatternDataDb
{
    /// <summary>
    /// The JSON loader fills these fields by name. The data constructor then copies the plain
    /// fields as they are.
    /// </summary>
    public string nameCapId;
    /// <summary>
    /// Left untyped so the JSON loader keeps the raw object. The data class converts it once the
    /// pattern type is known.
    /// </summary>
    public System.Object actionParam;
    public string sfxId;
    public string descCapId;

    public string descCapId2;
}

/// <summary>
/// タクティクスマシンスロットパターンデータベースクラス
/// </summary>
public class TacticsMachSlotPatternDbData : SlotPatternDataDb
{
    public string nameCapId;
    /// <summary>
    /// Holds the subclass chosen from the id. It is null after the parameterless constructor until
    /// the SQLite loader assigns it.
    /// </summary>
    public ActionParam actionParam;
    public string sfxId;
    public string descCapId;
    public string descCapId2;

    /// <summary>
    /// Used by the SQLite path, which sets every field itself after reading each column.
    /// </summary>
    public TacticsMachSlotPatternDbData() {}

    /// <summary>
    /// The id decides which parameter class actionParam becomes. This switch must stay in step with
    /// the one in _InitFromSqliteDB.
    /// </summary>
    public TacticsMachSlotPatternDbData( TacticsMachSlotPatternRecord record )
    {
        // id, matchCount, matchSlotId and order are the fields inherited from SlotPatternDataDb,
        // which the base slot logic reads.
        id = record.id;
        matchCount = record.matchCount;
        matchSlotId = record.matchSlotId;
        order = record.order;
        nameCapId = record.nameCapId;
        sfxId = record.sfxId;
        descCapId = record.descCapId;
        descCapId2 = record.descCapId2;

        // GetTmSlotPattern is static, so this call does not touch Instance and cannot re-enter the
        // singleton while Init is still building the table.
        TacticsMachSlotPattern tmSlotType = TacticsMachSlotPatternDbMgr.GetTmSlotPattern(id);

        switch( tmSlotType )
        {
            case TacticsMachSlotPattern.IndivisualAction: 
                // CoerceType converts the already-parsed JSON object into the typed class. Ids 0
                // and -1 both land here.
                actionParam = JsonFx.Json.JsonReader.CoerceType<AttackActionParam>(record.actionParam);
                break;
            case TacticsMachSlotPattern.TwoSpecialAttack:
            case TacticsMachSlotPattern.ThreeSpecialAttack:
                actionParam = JsonFx.Json.JsonReader.CoerceType<SpecialActionParam>(record.actionParam);
                break;
            case TacticsMachSlotPattern.TwoSearch:
            case TacticsMachSlotPattern.ThreeSearch:
                // Example: id 5 maps to TwoSearch, so the parameters become a SearchActionParam,
                // with damageMul and coin filled from the row's object.
                actionParam = JsonFx.Json.JsonReader.CoerceType<SearchActionParam>(record.actionParam);
                break;
            case TacticsMachSlotPattern.TwoSleep:
            case TacticsMachSlotPattern.ThreeSleep:
                actionParam = JsonFx.Json.JsonReader.CoerceType<SleepActionParam>(record.actionParam);
                break;
            case TacticsMachSlotPattern.TwoNormalAttack:
            case TacticsMachSlotPattern.ThreeNormalAttack:
                // Normal-attack patterns use SupportActionParam, matching their Alliance action
                // type. StealActionParam is used by no pattern.
                actionParam = JsonFx.Json.JsonReader.CoerceType<SupportActionParam>(record.actionParam);
                break;
            case TacticsMachSlotPattern.TwoProvoke:
            case TacticsMachSlotPattern.ThreeProvoke:
                actionParam = JsonFx.Json.JsonReader.CoerceType<EvadeActionParam>(record.actionParam);
                break;
            // Ids outside 0 to 10 map to InvalidPattern and are read as attack parameters.
            default :
                actionParam = JsonFx.Json.JsonReader.CoerceType<AttackActionParam>(record.actionParam);
                break;
        }      
    }
}

/// <summary>
/// タクティクスマシンスロットパターンデータベースマネージャクラス
/// このクラスの外から値を変更された場合、
/// このクラス内の持っているDBが変更に追従して変更されているか確認すること。
/// ・クラス外からDbのListやDictionaryを取得して要素を変更した場合。
/// </summary>
public class TacticsMachSlotPatternDbMgr : SlotPatternDbMgr
{
    /// <summary>
    /// Set only by Instance. Because the constructor is private, no other instance can exist.
    /// </summary>
    private static TacticsMachSlotPatternDbMgr _instance;

    public static TacticsMachSlotPatternDbMgr Instance
    {
        get
        {
            // The whole load runs only on the first access. Later accesses return the same object
            // and never reload the data.
            if ( _instance == null )
            {
                _instance = new TacticsMachSlotPatternDbMgr();
                _instance.PreInit();
                _instance.Init();
                _instance.PostInit();
            }
            return _instance;
        }
    }

    /// <summary>
    /// The list and the dictionary hold the same data objects. The list serves index lookups from
    /// the probability table, and the dictionary serves id lookups.
    /// </summary>
    private List<TacticsMachSlotPatternDbData> _tmSlotPatternDbList = new List<TacticsMachSlotPatternDbData>();
    private Dictionary<int, TacticsMachSlotPatternDbData> _tmSlotPatternDbDic = new Dictionary<int, TacticsMachSlotPatternDbData>();

    /// <summary>
    /// DbId.TmSlotPatternDb is passed to the base class, which exposes it as _dbId for building the
    /// JSON path.
    /// </summary>
    private TacticsMachSlotPatternDbMgr() : base( DbId.TmSlotPatternDb ) { }

    public void Init()
    {
        // RbDebug.newDbSystem picks between the SQLite table and the JSON file. Both paths must
        // give the same list order, because GetRandomSlotPatternId indexes by position.
        if( RbDebug.newDbSystem )
        {
            _InitFromSqliteDB();
        }
        else
        {
            List<TacticsMachSlotPatternRecord> tempDbList = new List<TacticsMachSlotPatternRecord>();
            string _dbJsonFilePath = ResourcesPath.GetDbPath( _dbId );
            // The raw records are kept only in this local list. Once they are converted below,
            // only the typed data objects remain.
            DbLoader<TacticsMachSlotPatternRecord>.Load( _dbJsonFilePath, tempDbList );

            foreach ( TacticsMachSlotPatternRecord record in tempDbList )
            {
                TacticsMachSlotPatternDbData data = new TacticsMachSlotPatternDbData( record );
                _tmSlotPatternDbList.Add( data );
                // The list Add comes before the dictionary Add. A duplicate id therefore throws
                // only after the repeated row is already in the list.
                _tmSlotPatternDbDic.Add( data.id, data );

            }
        }
    }

    void _InitFromSqliteDB()
    {
        // Rows come back in SQLite's default order, since there is no ORDER BY.
        SQLiteQuery Query = new SQLiteQuery( Db.kaizinDb, "SELECT * FROM TMSlotPatternDb" );

        // Step moves to the next row and returns false after the last one. The loop therefore
        // builds one data object per table row.
        while( Query.Step() )
        {
            TacticsMachSlotPatternDbData Data = new TacticsMachSlotPatternDbData();
            Data.id = Query.GetInteger( "id" );
            Data.matchCount = Query.GetInteger( "matchCount" );
            Data.matchSlotId = Query.GetInteger( "matchSlotId" );
            Data.order = Query.GetInteger( "order" );
            Data.nameCapId = Query.GetString( "nameCapId" );
            Data.sfxId = Query.GetString( "sfxId" );
            Data.descCapId = Query.GetString( "descCapId" );
            Data.descCapId2 = Query.GetString( "descCapId2" );

            // A row whose actionParam text is not valid JSON fails here during Init.
            string actionParam = Query.GetString( "actionParam" );
            // This uses the same id-to-pattern mapping as the JSON constructor, so both paths
            // choose the same parameter class for a given id.
            TacticsMachSlotPattern Type = GetTmSlotPattern( Data.id );

            switch( Type )
            {
                case TacticsMachSlotPattern.IndivisualAction: 
                    // Here the column holds JSON text, so it is parsed with Deserialize. The
                    // JSON-file path instead coerces an object that was parsed already.
                    Data.actionParam = JsonFx.Json.JsonReader.Deserialize<AttackActionParam>( actionParam );
                    break;
                case TacticsMachSlotPattern.TwoSpecialAttack:
                case TacticsMachSlotPattern.ThreeSpecialAttack:
                    Data.actionParam = JsonFx.Json.JsonReader.Deserialize<SpecialActionParam>( actionParam );
                    break;
                case TacticsMachSlotPattern.TwoSearch:
                case TacticsMachSlotPattern.ThreeSearch:
                    Data.actionParam = JsonFx.Json.JsonReader.Deserialize<SearchActionParam>( actionParam );
                    break;
                case TacticsMachSlotPattern.TwoSleep:
                case TacticsMachSlotPattern.ThreeSleep:
                    Data.actionParam = JsonFx.Json.JsonReader.Deserialize<SleepActionParam>( actionParam );
                    break;
                case TacticsMachSlotPattern.TwoNormalAttack:
                case TacticsMachSlotPattern.ThreeNormalAttack:
                    Data.actionParam = JsonFx.Json.JsonReader.Deserialize<SupportActionParam>( actionParam );
                    break;
                case TacticsMachSlotPattern.TwoProvoke:
                case TacticsMachSlotPattern.ThreeProvoke:
                    Data.actionParam = JsonFx.Json.JsonReader.Deserialize<EvadeActionParam>( actionParam );
                    break;
                default :
                    Data.actionParam = JsonFx.Json.JsonReader.Deserialize<AttackActionParam>( actionParam );
                    break;
            }

            _tmSlotPatternDbList.Add( Data );
            // A duplicate id makes Dictionary.Add throw.
            _tmSlotPatternDbDic.Add( Data.id, Data );
        }
        Query.Release();
    }

    public TacticsMachSlotPatternDbData GetTmSlotPatternDataDb( int id )
    {
        // The indexer throws KeyNotFoundException for an unknown id rather than returning null.
        TacticsMachSlotPatternDbData tempData = _tmSlotPatternDbDic[id];

        return tempData;
    }

    public TacticsMachSlotPatternDbData GetTmSlotPatternDataDb( TacticsMachSlotPattern tmSlotPattern )
    {
        // InvalidPattern becomes -1. That id is found only if a row with id -1 was loaded;
        // otherwise the lookup below throws.
        int id = TacticsMachSlotPatternDbMgr.GetTmSlotPatternId( tmSlotPattern );

        return GetTmSlotPatternDataDb( id );
    }

    /// <summary>
    /// The probability table returns a list index, not a pattern id. The list must therefore stay
    /// in the same order as the pattern columns pattern0 to pattern10.
    /// </summary>
    public int GetRandomSlotPatternId( int slotPatternProbId, bool isAutoControl, List<int> patternProbList = null )
    {
        // The returned index must fall within the list's count. Example: if the list holds ids 0
        // to 10 in that order, index 3 gives id 3, which is TwoSpecialAttack.
        int slotPatternIdx = TmSlotPatternProbDbMgr.Instance.GetRandomSlotPatternIdx( slotPatternProbId, isAutoControl, patternProbList );
        TacticsMachSlotPatternDbData tmSlotPatternDbData = _tmSlotPatternDbList[ slotPatternIdx ];
        int randomSlotPatternId = tmSlotPatternDbData.id;

        return randomSlotPatternId;
    }

    /// <summary>
    /// The slot id treated as the joker. It is removed from the third slot in GetNoMatchSlotIdList.
    /// </summary>
    protected override int GetJokerSlotId()
    {
        return 6;
    }

    /// <summary>
    /// Ignores slotPatternGroupId and returns fresh copies each time, so callers may change the
    /// result without touching the table.
    /// </summary>
    protected override List<SlotPatternDataDb> GetSlotPatternDbList( int slotPatternGroupId )
    {
        List<SlotPatternDataDb> resultList = new List<SlotPatternDataDb>();
        foreach ( TacticsMachSlotPatternDbData tmDb in _tmSlotPatternDbList )
        {
            // Only the four base fields are copied. Name, sound, description and action parameters
            // are not part of the returned objects.
            resultList.Add( new SlotPatternDataDb( tmDb.id, tmDb.matchCount, tmDb.matchSlotId, tmDb.order ) );
        }

        return resultList;
    }

    public override SlotPatternDataDb GetSlotPatternDataDb( int slotPatternGroupId, int id )
    {
        // slotPatternGroupId is not used. An id missing from the table throws inside
        // GetTmSlotPatternDataDb.
        TacticsMachSlotPatternDbData tempData = GetTmSlotPatternDataDb( id );

        return new SlotPatternDataDb( tempData.id, tempData.matchCount, tempData.matchSlotId, tempData.order );
    }

    /// <summary>
    /// Ids -1 and 0 both map to IndivisualAction, and all other unlisted ids map to InvalidPattern.
    /// This is therefore not an exact inverse of GetTmSlotPatternId: IndivisualAction maps back to
    /// 0.
    /// </summary>
    public static TacticsMachSlotPattern GetTmSlotPattern( int id )
    {
        // Any id without a case below keeps this starting value.
        TacticsMachSlotPattern result = TacticsMachSlotPattern.InvalidPattern;

        switch( id )
        {
            case -1:
            {
                result = TacticsMachSlotPattern.IndivisualAction;
                break;
            }
            case 0:
            {
                result = TacticsMachSlotPattern.IndivisualAction;
                break;
            }
            case 1:
            {
                result = TacticsMachSlotPattern.TwoNormalAttack;
                break;
            }
            case 2:
            {
                result = TacticsMachSlotPattern.ThreeNormalAttack;
                break;
            }
            case 3:
            {
                result = TacticsMachSlotPattern.TwoSpecialAttack;
                break;
            }
            case 4:
            {
                result = TacticsMachSlotPattern.ThreeSpecialAttack;
                break;
            }
            case 5:
            {
                result = TacticsMachSlotPattern.TwoSearch;
                break;
            }
            case 6:
            {
                result = TacticsMachSlotPattern.ThreeSearch;
                break;
            }
            case 7:
            {
                result = TacticsMachSlotPattern.TwoProvoke;
                break;
            }
            case 8:
            {
                result = TacticsMachSlotPattern.ThreeProvoke;
                break;
            }
            case 9:
            {
                result = TacticsMachSlotPattern.TwoSleep;
                break;
            }
            case 10:
            {
                result = TacticsMachSlotPattern.ThreeSleep;
                break;
            }
        }

        return result;
    }

    public static int GetTmSlotPatternId( TacticsMachSlotPattern tmSlotPattern )
    {
        // Any pattern without a case below keeps -1, the same id InvalidPattern maps to.
        int result = -1;

        switch( tmSlotPattern )
        {
            case TacticsMachSlotPattern.InvalidPattern:
            {
                result = -1;
                break;
            }
            case TacticsMachSlotPattern.IndivisualAction:
            {
                result = 0;
                break;
            }
            case TacticsMachSlotPattern.TwoNormalAttack:
            {
                result = 1;
                break;
            }
            case TacticsMachSlotPattern.ThreeNormalAttack:
            {
                result = 2;
                break;
            }
            case TacticsMachSlotPattern.TwoSpecialAttack:
            {
                result = 3;
                break;
            }
            case TacticsMachSlotPattern.ThreeSpecialAttack:
            {
                result = 4;
                break;
            }
            case TacticsMachSlotPattern.TwoSearch:
            {
                result = 5;
                break;
            }
            case TacticsMachSlotPattern.ThreeSearch:
            {
                result = 6;
                break;
            }
            case TacticsMachSlotPattern.TwoProvoke:
            {
                result = 7;
                break;
            }
            case TacticsMachSlotPattern.ThreeProvoke:
            {
                result = 8;
                break;
            }
            case TacticsMachSlotPattern.TwoSleep:
            {
                result = 9;
                break;
            }
            case TacticsMachSlotPattern.ThreeSleep:
            {
                result = 10;
                break;
            }
            default:
                break;
        }

        return result;
    }

    /// <summary>
    /// Both the two-match and three-match forms of a pattern give the same action type.
    /// </summary>
    public static ActionType GetActionTypeTmSlotPattern( TacticsMachSlotPattern tmSlotPattern )
    {
        // Patterns without a case below stay InvalidType.
        ActionType result = ActionType.InvalidType;

        switch( tmSlotPattern )
        {
            case TacticsMachSlotPattern.InvalidPattern:
            {
                result = ActionType.InvalidType;
                break;
            }
            case TacticsMachSlotPattern.IndivisualAction:
            {
                result = ActionType.Attack;
                break;
            }
            case TacticsMachSlotPattern.TwoNormalAttack:
            case TacticsMachSlotPattern.ThreeNormalAttack:
            {
                result = ActionType.Alliance;
                break;
            }
            case TacticsMachSlotPattern.TwoSpecialAttack:
            case TacticsMachSlotPattern.ThreeSpecialAttack:
            {
                result = ActionType.Special;
                break;
            }
            case TacticsMachSlotPattern.TwoSearch:
            case TacticsMachSlotPattern.ThreeSearch:
            {
                result = ActionType.Search;
                break;
            }
            case TacticsMachSlotPattern.TwoProvoke:
            case TacticsMachSlotPattern.ThreeProvoke:
            {
                result = ActionType.Counter;
                break;
            }
            case TacticsMachSlotPattern.TwoSleep:
            case TacticsMachSlotPattern.ThreeSleep:
            {
                result = ActionType.Recovery;
                break;
            }
            default:
                break;
        }

        return result;
    }

    //マッチしない目を返す
    public void GetNoMatchSlotIdList( List<int> randomSlotIdList )
    {
        //まず、一番目と二番目のパターン
        List<SlotPatternDataDb> slotPatternDataDbList = _instance.GetSlotPatternDbList( 0 );

        //ジョーカーパターンはここで抽出しないように消しておく
        int tempIndex = slotPatternDataDbList.FindIndex( delegate( SlotPatternDataDb temp )
        {
            // Removes only the first pattern with matchSlotId 0.
            if ( temp.matchSlotId == 0 )
            {
                return true;
            }

            return false;
        } );

        // If no pattern has matchSlotId 0, nothing is removed, and every pattern stays eligible
        // for the draw.
        if ( tempIndex != -1 )
        {
            slotPatternDataDbList.RemoveAt( tempIndex );
        }

        // Assumes GetRandomInt's upper bound is exclusive, since the result is used directly as an
        // index.
        int tempRandomIndex = ClientCommonFunc.GetRandomInt( 0, slotPatternDataDbList.Count );
        // Only patterns left after the removal can be drawn here. An empty list would make this
        // index throw.
        SlotPatternDataDb slotPatternDataDb = slotPatternDataDbList[tempRandomIndex];

        // The chosen pattern's matchSlotId is appended twice, so the first two slots always show
        // the same id.
        for ( int i = 0; i < 2; i++ )
        {
            randomSlotIdList.Add( slotPatternDataDb.matchSlotId );
        }

        //スロットの抽選者のスロットデータを検索
        List<int> slotIdList = new List<int>();
        // GetSlotIdList fills the local list. Because the removals below work on this copy, the
        // slot table itself stays unchanged.
        TmSlotDbMgr.Instance.GetSlotIdList( slotIdList );

        //ジョーカーと３番目のパターンのものは
        //存在してはならないのでここで消す。
        slotIdList.Remove( GetJokerSlotId() );
        // List.Remove drops only the first occurrence, so a duplicate slot id could still be
        // chosen. If the list becomes empty, the indexing below throws.
        slotIdList.Remove( slotPatternDataDb.matchSlotId );

        // The third id is drawn from the slot ids left after dropping the joker id and the pair's
        // id.
        int tempRandomIndex2 = ClientCommonFunc.GetRandomInt( 0, slotIdList.Count );
        int slotId = slotIdList[tempRandomIndex2];

        // Three ids are appended to the caller's list without clearing it. Example: if the drawn
        // pattern's matchSlotId is 3, the list gains 3, 3 and then one id from the slot list with
        // 6 and 3 removed.
        randomSlotIdList.Add( slotId );
    }
}   // TacticsMachSlotPatternDbMgr
