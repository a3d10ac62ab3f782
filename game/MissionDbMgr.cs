/*
 * Lazily builds a singleton that loads every mission record into a map sorted by mission id and
 * keeps the distinct event-field numbers the missions use. After loading, it links each mission's
 * rewardMission target back to that mission, then hands every mission to StageDbMgr, grouped by
 * its stageId. Static helpers read decimal digit groups out of a mission id. Verify walks the
 * Normal missions and gathers card ids from each mission's two-search and three-search event
 * tables.
 */
using System.Collections.Generic;


public class MissionDbMgr : DbMgr
{
	////////////////////////////////////////////////////////////

	static MissionDbMgr _instance;

	/**
	 * @brief 生成
	 */
	MissionDbMgr() : base(DbId.MissionDb)
	{
	}

	/// <summary>
	/// Distinct missionEventField values, kept in the order they first appear in the records; Init
	/// replaces the list with a new one.
	/// </summary>
	public List<int> _missionEventFields{
		get;
		private set;
	}
	////////////////////////////////////////////////////////////

	SortedDictionary<long, MissionDbData> _missionDataDbDic = new SortedDictionary<long, MissionDbData>();

	/// <summary>
	/// The first access constructs the instance and runs PreInit, Init and PostInit in that order.
	/// Because Init ends by pushing missions into StageDbMgr, the first access also creates that
	/// singleton.
	/// </summary>
	public static MissionDbMgr Instance{
		get {
			if (_instance == null) {
				_instance = new MissionDbMgr();
				_instance.PreInit();
				_instance.Init();			//データベースを初期化する
				_instance.PostInit();
			}

			return _instance;
		}
	}

	/**
	 * @brief Missionデータベースを初期化する
	 */
	public void Init()
	{
		_missionEventFields = new List<int>();
		string path = ResourcesPath.GetDbPath(_dbId);
		List<MissionRecord> missionRecordList = new List<MissionRecord>();
		DbLoader<MissionRecord>.Load(path, missionRecordList);		//データベースをロードする
		
		foreach (MissionRecord missionRecord in missionRecordList) {
			MissionDbData mdd = new MissionDbData(missionRecord);
			// SortedDictionary.Add throws on a repeated id, so every record must have a unique id.
			_missionDataDbDic.Add(mdd.id, mdd);
			AddMissionEventField(mdd.missionEventField);
		}

		//
		//ReqdMissionIDセットアップ
		//
		
		for (int index = 0; index < missionRecordList.Count; index++)
		{
			// This runs as a second pass, after all missions are in the map, so rewardMission may
			// name a record that comes later in the list.
			MissionRecord missionRecord = missionRecordList[index];
			// reqdMissionIdを持つのが親
			if (_missionDataDbDic.ContainsKey(missionRecord.rewardMission))
			{
				// rewardMission
				MissionDbData parentMissionDbData = _missionDataDbDic[missionRecord.rewardMission];
				// If mission 100 has rewardMission 200, mission 200 gets requiredMissionDbId 100.
				// When several records name the same target, the last one in list order wins.
				parentMissionDbData.requiredMissionDbId = missionRecord.id;
				_missionDataDbDic[missionRecord.rewardMission] = parentMissionDbData;
			}
		}

		// Missions are pushed only after linking, in ascending id order, so StageDbMgr receives
		// them with requiredMissionDbId already set.
		UpdateStageDbMgr(StageDbMgr.Instance);
	}

	void AddMissionEventField(int missionEventField)
	{		
		// A linear search keeps the list free of duplicates, at a cost of O(n) for each record.
		int findIndex = _missionEventFields.FindIndex(delegate(int temp) {
			return temp == missionEventField;
		});
		if (findIndex == -1) {
			_missionEventFields.Add(missionEventField);
		}
	}

	//指定したIDのMission情報を取得
	public MissionDbData GetMissionDbData(int missionId) 
	{
		// The int id widens to the long key. An id that is not present throws
		// KeyNotFoundException.
		return _missionDataDbDic[missionId];
	}

	/// <summary>
	/// Scans every mission and appends the matches without clearing the caller's list. A mission
	/// counts as a match when its id with the last three digits zeroed equals stageDbId.
	/// </summary>
	public void GetMissionDbDataList(int stageDbId, List<MissionDbData> missionDataDbList) 
	{
		//さらにstageリストを回って全てのMission情報をstackする
		foreach (MissionDbData mddTemp in _missionDataDbDic.Values) {
			long temp = GetStageDbId(mddTemp.id);
			if (temp == stageDbId){
				missionDataDbList.Add(mddTemp);
			}
		}
	}

	/**
	 * @brief 一部IDスタイルをミッションIDに変換する。
	 * 
	 * 一部IDはBigStarStarStageStarMissionです。
	 */
	public static MissionLocation GetMissionLocation(int missionId)
	{
		// Example: 1203045 gives big 1, star 2, stage 3 and mission 45. A star value above 9 would
		// spill into big.
		int big = missionId / 1000000;
		int remain = missionId % 1000000;
		int star = remain / 100000;
		int remainStar = remain % 100000;
		int stage = remainStar / 1000;
		int mission = remainStar % 1000;
		MissionLocation temp = new MissionLocation(big, star, stage, mission);
		return temp;
	}

	/// <summary>
	/// Only 1, 2 and 3 are mapped; every other value returns Invalid.
	/// </summary>
	public static MissionDifficulty GetMissionDifficulty( int missionDifficultyInt )
	{
		MissionDifficulty difficulty = MissionDifficulty.Invalid;
		switch( missionDifficultyInt )
		{
		case 1:	difficulty = MissionDifficulty.Easy;	break;
		case 2:	difficulty = MissionDifficulty.Normal;	break;
		case 3:	difficulty = MissionDifficulty.Hard;	break;
		default:	break;
		}
		return difficulty;
	}

	public static int GetAreaDbId( int missionId )
	{
		// Zeroes the lowest five digits, so 1203045 becomes 1200000.
		int areaDbId = ( missionId / 100000 ) * 100000;
		return areaDbId;
	}
	
	public static int GetStageDbId( int missionId )
	{
		// Zeroes the lowest three digits, so 1203045 becomes 1203000.
		int areaDbId = ( missionId / 1000 ) * 1000;
		return areaDbId;
	}
	
	private void UpdateStageDbMgr(StageDbMgr stageDbMgr) 
	{
		foreach (MissionDbData mddTemp in _missionDataDbDic.Values) {
			// Grouping uses the record's stageId field, not GetStageDbId.
			stageDbMgr.AddMissionDbData(mddTemp.stageId, mddTemp);
		}
	}

	public void LoadEmpty()
	{
	}

#region 開発用verify

	public override void Verify()
	{
		base.Verify();

		foreach (KeyValuePair<long, MissionDbData> kvp in _missionDataDbDic) {
			MissionDbData mission = kvp.Value;

			//現状はNORMALタイプしか見ない
			if (mission.missionType != MissionType.Normal) {
				continue;
			}

			// These six ids are skipped along with every non-Normal mission.
			if (mission.id == 9103001
			    || mission.id == 9103002
			    || mission.id == 9103003
			    || mission.id == 9103004
			    || mission.id == 9103005
			    || mission.id == 9103006) {
				continue;
			}

			// One list collects the card ids from both search patterns, so a card may match either
			// table.
			List<int> missionEventKaizinCardDbIdList = new List<int>();
			
			int missionEventDbId2Search = -1;
			int missionEventDbId3Search = -1;
			GetMissionEventKaizinCardDbIdList(mission, 
			                                  CmSlotPattern.TwoSearch, 
			                                  ref missionEventKaizinCardDbIdList, 
			                                  ref missionEventDbId2Search);
			GetMissionEventKaizinCardDbIdList(mission, 
			                                  CmSlotPattern.ThreeSearch, 
			                                  ref missionEventKaizinCardDbIdList, 
			                                  ref missionEventDbId3Search);
			
			foreach (int id in mission.cards) {
				// Card entries equal to -1 are skipped.
				if (id == -1) {
					continue;
				}
				
				bool isFound = false;
				foreach (int missionEventKaizinCardDbId in missionEventKaizinCardDbIdList) {
					if (missionEventKaizinCardDbId == id) {
						isFound = true;
						break;
					}
				}
			}
		}
	}

	/// <summary>
	/// Maps the slot pattern to an id and finds the mission's event id for it. It then fetches that
	/// event from MissionEventDbMgr and appends each probability entry's id. A pattern missing from
	/// _normalEnemyEventIdDic throws, as does an event whose file is not loaded yet.
	/// </summary>
	private void GetMissionEventKaizinCardDbIdList(MissionDbData dbData, 
	                                               CmSlotPattern cmSlotPattern,
	                                               ref List<int> missionEventKaizinCardDbIdList,
	                                               ref int missionEventDbId) {
		
		int cmSlotPatternId = CmSlotPatternDbMgr.GetCmSlotPatternId(cmSlotPattern);
		missionEventDbId = dbData._normalEnemyEventIdDic[cmSlotPatternId];
		
		MissionEventData missionEventData = MissionEventDbMgr.Instance.GetMissionEventData(missionEventDbId);
		
		foreach (ProbData prob in missionEventData.probDataList) {
			missionEventKaizinCardDbIdList.Add(prob.id);
		}
	}
#endregion
}
