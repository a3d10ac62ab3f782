/*
 * Loads the stage table into a dictionary keyed by stage id and answers lookups by id, by area and
 * for the previous stage. Init first builds every StageDbData. A second pass then sets
 * requiredStageDbId on each stage named in another row's rewardStages to that row's id. Static
 * helpers split a stage id into region, area and stage number by its decimal digits.
 */
using System.Collections.Generic;

/// <summary>
/// このクラスの外から値を変更された場合、
/// このクラス内の持っているDBが変更に追従して変更されているか確認すること。
/// ・クラス外からDbのListやDictionaryを取得して要素を変更した場合。
/// </summary>
public class StageDbMgr : DbMgr
{
    private static StageDbMgr _instance;

    public static StageDbMgr Instance
    {
        get
        {
            if ( _instance == null )
            {
                _instance = new StageDbMgr();
                _instance.PreInit();
                _instance.Init();
                _instance.PostInit();
            }
            return _instance;
        }
    }

    private Dictionary<int, StageDbData> _dbDataDic = new Dictionary<int, StageDbData>();

    private StageDbMgr() : base( DbId.StageDb ) { }

    public void Init()
    {
        string _dbJsonFilePath = ResourcesPath.GetDbPath( _dbId );
        List<StageRecord> stageRecordList = new List<StageRecord>();
        DbLoader<StageRecord>.Load( _dbJsonFilePath, stageRecordList );

        foreach ( StageRecord record in stageRecordList )
        {
            //stage DBデータ作成
            StageDbData data = new StageDbData( record );
            // Add throws on a duplicate id.
            _dbDataDic.Add( data.id, data );
        }

        //補填条件用のstageDbIdをセットする
        foreach ( StageRecord record in stageRecordList )
        {
            // This second pass needs every stage already in the dictionary: a reward stage id that
            // was not loaded throws KeyNotFoundException. A stage listed by several rows keeps the
            // id of the last one.
            foreach ( int rewardStageId in record.rewardStages )
            {
                StageDbData tempData = _dbDataDic[rewardStageId];
                tempData.requiredStageDbId = record.id;
                // Writing the entry back keeps the change whether StageDbData is a class or a
                // struct.
                _dbDataDic[rewardStageId] = tempData;
            }
        }
    }

    public StageDbData GetStageDbData( int stageDbId )
    {
        // Throws KeyNotFoundException for an unknown id; call IsExistStageDbData first when the id
        // may be missing.
        StageDbData tempData = _dbDataDic[stageDbId];

        return tempData;
    }

    //一つ前のステージのステージデータを返す(存在しない場合はnullを返す)
    public StageDbData GetPrevStageDbData( int id )
    {
        StageDbData result = null;
        int temp = id - 1000;   //ステージの次と前は-1000か+1000しか意味ないのでそれ計算

        if ( IsExistStageDbData( temp ) )
        {
            result = GetStageDbData( temp );
        }

        return result;
    }

    public bool IsExistStageDbData( int id )
    {
        bool result = true;

        return ( _dbDataDic.ContainsKey( id ) == result );
    }

    //ステージIDから地方Id、エリアId、ステージ番号を返す
    public static StageLocation GetStageLocation( long stageId )
    {
        // The digits are read as region (millions), area (hundred-thousands) and stage
        // (thousands): 2103000 gives region 2, area 1 and stage 3, and the last three digits are
        // dropped.
        int region = (int)( stageId / 1000000 );
        int stageNum = (int)( stageId % 1000000 );
        int area = stageNum / 100000;
        stageNum = stageNum % 100000;
        int stage = stageNum / 1000;

        StageLocation result = new StageLocation( region, area, stage );

        return result;
    }

    //ステージIDからエリアDBのidを取得する
    public static int GetAreaDbId( int stageId )
    {
        // Clears the last five digits: 2103000 becomes 2100000.
        int result = ( stageId / 100000 ) * 100000;

        return result;
    }

    //ステージ番号から臨時ステージIDを取得する
    public static int GetEventStageId( int stageNum )
    {
        // Stage number 5 gives 9105000.
        return 9100000 + ( stageNum * 1000 );
    }

    /// <summary>
    /// Appends to the caller's list without clearing it.
    /// </summary>
    public void GetStageDbDataList( int areaDbId, List<StageDbData> stageDbDataList )
    {
        foreach ( StageDbData tempDbData in _dbDataDic.Values )
        {
            //stageidからエリアidを割り出す
            long tempAreaDbId = MissionDbMgr.GetAreaDbId( tempDbData.id );
            if ( tempAreaDbId == areaDbId )
            {
                stageDbDataList.Add( tempDbData );
            }
        }
    }

    public void AddMissionDbData( int stageDbId, MissionDbData missionDbData )
    {
        StageDbData tempStageDbData = _dbDataDic[stageDbId];
        tempStageDbData.AddMissionDbData( missionDbData );
        _dbDataDic[stageDbId] = tempStageDbData;
    }
}
