/*
 * Loads the effect parameters used to adjust slot-pattern weights and serves them by id. The table
 * is built lazily through Instance and filled once in Init. TmSlotPatternProbDbMgr reads entry 0
 * through GetDefaultTmSlotPatternProbEffectDbData.
 */
using System.Collections.Generic;

/// <summary>
/// firstOverLvToBase (A) and secondOverLvToBase (B) are compared with a type's own level, and the
/// ToOther values with other types' levels. Growth and reduction scale the weight, and
/// valueForDefaultAttack is the total that all weights are made to reach.
/// </summary>
public class TmSlotPatternProbEffectDbData {
    /*============================ データ項目 ==============================*/
    public int id;
    public float growth;
    public float reduction;
    public int firstOverLvToBase;
    public int firstOverLvToOther;
    public int secondOverLvToBase;
    public int secondOverLvToOther;
    public int valueForDefaultAttack;
}

public class TmSlotPatternProbEffectDbMgr : DbMgr {
    /*============================ メンバ定義 ==================================*/
    private static TmSlotPatternProbEffectDbMgr _instance = null;

    /// <summary>
    /// Keyed by long although record ids are int; the ids widen implicitly on Add and on lookup.
    /// </summary>
    private Dictionary<long, TmSlotPatternProbEffectDbData> _tmSlotPatternProbEffectDbDataDic = new Dictionary<long, TmSlotPatternProbEffectDbData>();

    /*============================ コンストラクタ==============================*/
    private TmSlotPatternProbEffectDbMgr()
   : base( DbId.TmSlotPatternProbEffectDb )
   {
   }

    /*============================ プロパティ ==============================*/
    public static TmSlotPatternProbEffectDbMgr Instance
    {
        get
        {
            if ( _instance == null )
            {
                _instance = new TmSlotPatternProbEffectDbMgr();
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
        const bool ENABLE_WEB_DATA = false;

        string path = ResourcesPath.GetDbPath( _dbId );
        List<TmSlotPatternProbEffectDbData> tmSlotPatternProbEffectDbDataList = new List<TmSlotPatternProbEffectDbData>();
        DbLoader<TmSlotPatternProbEffectDbData>.Load( path, tmSlotPatternProbEffectDbDataList, ENABLE_WEB_DATA );
        // A repeated id makes Dictionary.Add throw during Init.
        foreach ( TmSlotPatternProbEffectDbData tmSlotPatternProbEffectDbData in tmSlotPatternProbEffectDbDataList ) {
            //TMの補正効果倍率DBは、原則IDを0のみ使ってください
            _tmSlotPatternProbEffectDbDataDic.Add( tmSlotPatternProbEffectDbData.id, tmSlotPatternProbEffectDbData );
        }
    }

    /// <summary>
    /// Throws KeyNotFoundException if no row has the requested id, including the default 0.
    /// </summary>
    public TmSlotPatternProbEffectDbData GetDefaultTmSlotPatternProbEffectDbData(int defaultId = 0) {
        //TMの補正効果倍率DBは、原則IDを0のみ使ってください
        TmSlotPatternProbEffectDbData dbData = _tmSlotPatternProbEffectDbDataDic[defaultId];
        return dbData;
    }
}
