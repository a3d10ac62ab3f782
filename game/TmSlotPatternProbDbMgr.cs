/*
 * Chooses a slot pattern index by weighted random draw. Records are loaded once and split into
 * manual and automatic tables keyed by id. GetRandomSlotPatternIdx copies a record's per-pattern
 * weights and, optionally, adds battle-mission weights. It then adjusts each non-default weight by
 * action-type levels, using the effect table from TmSlotPatternProbEffectDbMgr. Slot 0 is
 * recomputed so that all weights sum to the configured total, and the draw is made from running
 * totals.
 */
using System.Collections.Generic;

public class TmSlotPatternProbDbMgr : DbMgr {
    /*============================ メンバ定義 ==================================*/
    private static TmSlotPatternProbDbMgr _instance = null;

    /// <summary>
    /// Raw rows kept after Init; the two dictionaries below hold the converted data.
    /// </summary>
    private List<TmSlotPatternProbDbRecord> _slotPatternProbDbRecordList = new List<TmSlotPatternProbDbRecord>();

    private Dictionary<int, TmSlotPatternProbDbData> _manualDbDic = new Dictionary<int, TmSlotPatternProbDbData>();
    private Dictionary<int, TmSlotPatternProbDbData> _autoDbDic = new Dictionary<int, TmSlotPatternProbDbData>();

    /*============================ コンストラクタ==============================*/
    private TmSlotPatternProbDbMgr()
   : base( DbId.TmSlotPatternProbDb )
   {
   }

    /*============================ プロパティ ==============================*/
    public static TmSlotPatternProbDbMgr Instance
    {
        // Created lazily on first access, running PreInit, Init and PostInit in that order before
        // the instance is returned.
        get
        {
            if ( _instance == null )
            {
                _instance = new TmSlotPatternProbDbMgr();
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
        DbLoader<TmSlotPatternProbDbRecord>.Load( path, _slotPatternProbDbRecordList, false );

        foreach ( TmSlotPatternProbDbRecord tmSlotPatternProbDbRecord in _slotPatternProbDbRecordList ) {
            TmSlotPatternProbDbData tmSlotPatternProbDbData = new TmSlotPatternProbDbData( tmSlotPatternProbDbRecord );
            Dictionary<int, TmSlotPatternProbDbData> dic = null;
            // Each record goes to exactly one table by its auto flag, so an id may appear once in
            // each table. A repeated id within one table makes Dictionary.Add throw.
            if ( tmSlotPatternProbDbData.auto ) {
                dic = _autoDbDic;
            } else {
                dic = _manualDbDic;
            }
            dic.Add( tmSlotPatternProbDbData.id, tmSlotPatternProbDbData );
        }
    }

    public TmSlotPatternProbDbData GetSlotPatternProbDbData( int id, bool isAutoControl ) {
        Dictionary<int, TmSlotPatternProbDbData> dic = null;
        if ( isAutoControl ) {
            dic = _autoDbDic;
        } else {
            dic = _manualDbDic;
        }
        // Throws KeyNotFoundException when the id is absent from the chosen table.
        TmSlotPatternProbDbData tmSlotPatternProbDbData = dic[id];

        return tmSlotPatternProbDbData;
    }

    /// <summary>
    /// ランダムなskillPattern番号を取得する。
    /// </summary>
    public int GetRandomSlotPatternIdx( int slotPatternProbId, bool isAutoControl, List<int> probList = null ) {
        TmSlotPatternProbDbData tmSlotPatternProbDbData = GetSlotPatternProbDbData( slotPatternProbId, isAutoControl );

        // Works on a copy of the stored weights, so the additions below do not alter the loaded
        // record.
        List<int> defaultPatternProbList = GetDefaultSlotPatternList( tmSlotPatternProbDbData );

        int randomIdx = 0;
        // Battle-mission weights are used only when their count equals the record's pattern count;
        // otherwise they are ignored without error.
        if ( probList != null
            && defaultPatternProbList.Count == probList.Count ) {
            List<int> resultList = new List<int>();
            SetSlotPatternListBattleMission( ref defaultPatternProbList, probList );
            CreateSlotPatternListMatchEffect( defaultPatternProbList, ref resultList );
            randomIdx = GetRandomIndex( resultList );
        } else {
            List<int> resultList = new List<int>();
            CreateSlotPatternListMatchEffect( defaultPatternProbList, ref resultList );
            randomIdx = GetRandomIndex( resultList );
        }

        return randomIdx;
    }

    /// <summary>
    /// Rebuilds the weights from action-type levels. Entry 0 of the input is never read: it is set
    /// at the end to valueForDefaultAttack minus the sum of all other entries, so the whole list
    /// totals valueForDefaultAttack.
    /// </summary>
    private void CreateSlotPatternListMatchEffect( List<int> defaultPatternProbList, ref List<int> resultList ) {
        TmSlotPatternProbEffectDbData tmSlotPatternProbEffectDbData = TmSlotPatternProbEffectDbMgr.Instance.GetDefaultTmSlotPatternProbEffectDbData();

        List<ActionTypeEffectInfo> actionTypeEffectInfoList = null;
        // The list is read right after this call, so the code depends on the callback having run
        // before SendReqActionTypeEffectInfoListEvent returns. Otherwise the list stays null and
        // the next lines throw.
        CvEventMgr.SendReqActionTypeEffectInfoListEvent
            ( null, delegate( System.EventArgs eventArgs ) {
                CvEventMgr.ResActionTypeInfoList resActionTypeInfoList = eventArgs as CvEventMgr.ResActionTypeInfoList;
                actionTypeEffectInfoList = resActionTypeInfoList._actionTypeEffectInfoList;
            } );

        // This sums the levels of every action type, including the one being weighted. The
        // standard is the threshold A times the number of types, and the ratio below measures how
        // far the sum lies from that standard.
        int otherTypeALvSum = GetOtherTypeLevelSum( actionTypeEffectInfoList );
        int standardOtherTypeaLvSum = tmSlotPatternProbEffectDbData.firstOverLvToBase * actionTypeEffectInfoList.Count;

        int totalValue = 0;
        int equalValueForDefaultAction = 0;
        resultList.Add( equalValueForDefaultAction ); //「通常行動」を入れておく。
        // Each pattern is looked up by its index, and its action type must be present in the info
        // list. A missing type gives findIdx -1, and the indexing below throws.
        for ( int idx = 1; idx < defaultPatternProbList.Count; ++idx ) {
            int resultValue = 0;

            TacticsMachSlotPattern tmSlotPattern = TacticsMachSlotPatternDbMgr.GetTmSlotPattern( idx );
            ActionType actionType = TacticsMachSlotPatternDbMgr.GetActionTypeTmSlotPattern( tmSlotPattern );
            int findIdx = actionTypeEffectInfoList.FindIndex( delegate( ActionTypeEffectInfo info ) { return ( info._actionType == actionType ); } );

            int curLv = actionTypeEffectInfoList[findIdx]._level;
            // Branch order matters: if B is not above A, a level can pass both tests, and the
            // first area wins.
            bool isFirstArea = ( curLv <= tmSlotPatternProbEffectDbData.firstOverLvToBase );
            bool isSecondArea = ( curLv >= tmSlotPatternProbEffectDbData.secondOverLvToBase );
            bool isFirstOther = IsOtherTypeLvOverOrEqualCurTypeLv( actionTypeEffectInfoList, actionType, tmSlotPatternProbEffectDbData.firstOverLvToOther );
            bool isSecondOther = IsOtherTypeLvOverOrEqualCurTypeLv( actionTypeEffectInfoList, actionType, tmSlotPatternProbEffectDbData.secondOverLvToOther );
            
            int baseValue = defaultPatternProbList[idx];
            if ( isFirstArea ) { //Lv<=A
                if ( isFirstOther ) {
                    //他タイプあり。
                    //値はbaseのまま。
                    int ave = baseValue;
                    // Worked example: base 100, reduction 0.5, A 5 and three types with a level
                    // sum of 21. The standard is 15, the ratio is 0.4 and diff is 50, so the
                    // result is 100 - 20 = 80. A level sum below 15 makes the ratio negative and
                    // raises the weight instead.
                    float diff = baseValue * tmSlotPatternProbEffectDbData.reduction;
                    float ratio = ( otherTypeALvSum - standardOtherTypeaLvSum ) / (float)standardOtherTypeaLvSum;
                    // System.Math.Round uses banker's rounding by default, so a midpoint such as
                    // 2.5 rounds to 2.
                    resultValue = ave - (int)System.Math.Round( diff * ratio );
                } else {
                    //他タイプがない場合。
                    resultValue = baseValue;
                    // The value is added here because this continue skips the Add below.
                    resultList.Add( resultValue );
                    totalValue += resultValue;
                    continue;
                }
            } else if ( isSecondArea ) {//Lv>=B
                if ( isSecondOther ) {//Lvm以上の他タイプあり。
                    //値はLvに応じて増加。
                    int overALv = curLv - tmSlotPatternProbEffectDbData.firstOverLvToBase;
                    float addRate = tmSlotPatternProbEffectDbData.growth * overALv;
                    int ave = (int)System.Math.Round( baseValue + ( baseValue * addRate )  );
                    float diff = baseValue * tmSlotPatternProbEffectDbData.reduction;
                    float ratio = ( otherTypeALvSum - standardOtherTypeaLvSum ) / (float)standardOtherTypeaLvSum;
                    resultValue = ave - (int)System.Math.Round( diff * ratio );
                } else {//Lvm未満の他タイプあり。
                    int overALv = curLv - tmSlotPatternProbEffectDbData.firstOverLvToBase;
                    float addRate = tmSlotPatternProbEffectDbData.growth * overALv;
                    resultValue = (int)System.Math.Round( baseValue + ( baseValue * addRate ) );
                }
            } else {//A<Lv<B
                // Levels strictly between A and B keep the base weight untouched.
                resultValue = baseValue;
            }
            resultList.Add( resultValue );
            totalValue += resultValue;
        }
        // Overwrites the placeholder added first. For example, valueForDefaultAttack 1000 with the
        // other weights totalling 600 leaves 400 for the default action.
        resultList[0] = ( tmSlotPatternProbEffectDbData.valueForDefaultAttack - totalValue );
    }

    private void SetSlotPatternListBattleMission( ref List<int> defaultPatternProbList, List<int> battleMissionProbList ) {
        for ( int idx = 0; idx < battleMissionProbList.Count; ++idx ) {
            // Adds the mission weights element by element; the caller has already checked that
            // both lists have the same length.
            int val = ( defaultPatternProbList[idx] + battleMissionProbList[idx] );
            defaultPatternProbList[idx] = val;
        }
    }

    private List<int> GetDefaultSlotPatternList( TmSlotPatternProbDbData slotPatternProbDbData ) {
        List<int> probList = new List<int>();
        probList.AddRange(slotPatternProbDbData._patternProbList);

        return probList;
    }

    /// <summary>
    /// Turns the weights into running totals, e.g. [10, 30, 60] becomes [10, 40, 100]. The totals
    /// go to ClientCommonFunc.GetRandomIndex, and its result is returned as the pattern index.
    /// </summary>
    private int GetRandomIndex( List<int> patternProbList ) {
        List<float> seedProbList = new List<float>();

        float seedValue = 0;
        int count = patternProbList.Count;
        for ( int idx = 0; idx < count; ++idx ) {
            int prob = patternProbList[idx];
            seedValue += prob;
            seedProbList.Add( seedValue );
        }

        int randomIdx = ClientCommonFunc.GetRandomIndex( seedProbList, false );
        return randomIdx;
    }

    private int GetOtherTypeLevelSum( List<ActionTypeEffectInfo> actionTypeEffectInfoList ) {
        int otherTypeLevelSum = 0;
        foreach ( ActionTypeEffectInfo actionTypeEffectInfo in actionTypeEffectInfoList ) {
            otherTypeLevelSum += actionTypeEffectInfo._level;
        }

        //タイプ数以下だった場合の、0での計算回避。
        if ( otherTypeLevelSum < actionTypeEffectInfoList.Count ) {
            // For example, three types all at level 0 give a sum of 3 rather than 0.
            otherTypeLevelSum = actionTypeEffectInfoList.Count;
        }
        return otherTypeLevelSum;
    }

    /// <summary>
    /// Returns true as soon as any type other than curActionType has a level at or above
    /// standardLv. An empty list, or one holding only the current type, gives false.
    /// </summary>
    private bool IsOtherTypeLvOverOrEqualCurTypeLv( List<ActionTypeEffectInfo> actionTypeEffectInfoList, ActionType curActionType, int standardLv ) {
        bool isOtherType_lvOverOrEqual_curtypeLv = false;

        foreach ( ActionTypeEffectInfo actionTypeEffectInfo in actionTypeEffectInfoList ) {
            if ( ( actionTypeEffectInfo._actionType != curActionType )
                && ( actionTypeEffectInfo._level >= standardLv ) ) {
                isOtherType_lvOverOrEqual_curtypeLv = true;
                break;
            }
        }
        return isOtherType_lvOverOrEqual_curtypeLv;
    }
}
