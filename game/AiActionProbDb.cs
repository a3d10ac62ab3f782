/*
 * Loads AiActionProbDbData entries straight from the JSON db into a dictionary keyed by id, on the
 * first read of the singleton. GetProb starts from an entry's baseProb and replaces it with the
 * prob of the first turnProb entry whose turn divides the current turn evenly.
 */
using System.Collections.Generic;

//Do NOT modify this code，if generated a new Db file-dbgen.exe will be  overwrited.
public class TurnProbData {
    //[Start]
    //turn
    public int turn;

    //確率
    public float prob;
}
public class AiActionProbDbData {
    //ID
    public int id;

    //Baseの確率
    public float baseProb;

    //Turn毎の設定
    public List<TurnProbData> turnProb;
}
public class AiActionProbDbMgr : DbMgr {
    private static AiActionProbDbMgr _instance;

    private Dictionary<int, AiActionProbDbData> _aideDbDataDic = new Dictionary<int, AiActionProbDbData>();

    private AiActionProbDbMgr() : base(DbId.AiActionProbDb) {
    }

    public static AiActionProbDbMgr Instance {
        get {
            if (AiActionProbDbMgr._instance == null) {
                AiActionProbDbMgr._instance = new AiActionProbDbMgr();
                _instance.PreInit();
                _instance.Init();
                _instance.PostInit();
            }
            return _instance;
        }
    }

    public void Init() {
        string path = ResourcesPath.GetDbPath(_dbId);
        List<AiActionProbDbData> recordList = new List<AiActionProbDbData>();
        DbLoader<AiActionProbDbData>.Load(path, recordList);
        foreach (AiActionProbDbData record in recordList) {
            _aideDbDataDic.Add(record.id, record);
        }
    }
    
    //idで参照
    public AiActionProbDbData GetAiActionProbDb(int id) {
        AiActionProbDbData ret = _aideDbDataDic[id];
        return ret;
    }

    //確率を返す
    public float GetProb(int id, int turn) {
        AiActionProbDbData aaData = GetAiActionProbDb(id);

        float ret = aaData.baseProb;

        // List order decides overlaps: with entries {turn 3, prob 0.5} then {turn 2, prob 0.2},
        // turn 6 gives 0.5, turn 4 gives 0.2 and turn 5 keeps baseProb. An unknown id throws
        // KeyNotFoundException in GetAiActionProbDb before this loop.
        foreach (TurnProbData t in aaData.turnProb) {
            if ((turn % t.turn) == 0) {
                ret = t.prob;
                break;
            }
        }
        return ret;
    }
}
