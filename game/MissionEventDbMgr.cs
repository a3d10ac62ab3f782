/*
 * Keeps mission event tables that are split across numbered files, named by the base path plus a
 * field number. Init loads file 0, and LoadMissionEvent loads the file for a mission's
 * missionEventField only once, tracked in _loadedMissionEventDbs. All events share one dictionary
 * keyed by event id. Verify loads files 1 to 7 and checks each probability entry's id against the
 * parts card, kaizin card or enemy data, chosen by the event's cmSlotPatternId.
 */
using System;
using System.Collections.Generic;

/// <summary>
/// One weighted entry of an event. Verify reads its id as a parts card, kaizin card or enemy id,
/// depending on the owning event's slot pattern.
/// </summary>
public class ProbData {
	public int id;
	public float lv;
	public float prob;
}

public class MissionEventRecord {
	public long id;
	public long cmSlotPatternId;
	public string dbName;
	public int minCount;
	public int maxCount;
	public ProbData[] prob;
}

public class MissionEventData {
	public long id;
	public long cmSlotPatternId;
	public string dbName;
	public int minCount;
	public int maxCount;
	public List<ProbData> probDataList;

	/// <summary>
	/// The list is new, but its ProbData objects are the record's own. AddRange throws if prob is
	/// null.
	/// </summary>
	public MissionEventData (MissionEventRecord missionEventRecord) {
		this.id = missionEventRecord.id;
		this.dbName = missionEventRecord.dbName;
		this.cmSlotPatternId = missionEventRecord.cmSlotPatternId;
		this.minCount = missionEventRecord.minCount;
		this.maxCount = missionEventRecord.maxCount;
		this.probDataList = new List<ProbData>();
		this.probDataList.AddRange(missionEventRecord.prob);
	}

	/// <summary>
	/// Appends to the caller's list without clearing it.
	/// </summary>
	public void GetProbList(List<ProbData> probList) {
		probList.AddRange(this.probDataList);
	}
}

public class MissionEventDbMgr : DbMgr
{
	////////////////////////////////////////////////////////////

	static MissionEventDbMgr _instance;

	/**
	 * @brief 生成
	 */
	MissionEventDbMgr() : base(DbId.MissionEventDb)
	{
	}

	////////////////////////////////////////////////////////////

	Dictionary<long, MissionEventData> _missionEventDataDic = new Dictionary<long, MissionEventData>();
	/// <summary>
	/// Field numbers whose files have been read, with no duplicates.
	/// </summary>
	List<int> _loadedMissionEventDbs = new List<int>();

	public static MissionEventDbMgr Instance{
		get {
			if (_instance == null) {
				_instance = new MissionEventDbMgr();
				_instance.PreInit();
				
				//データベースを初期化する
				_instance.Init();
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
		// File 0 is always loaded when the instance is created; other fields load on demand.
		LoadMissionEventInternal(0);
	}

	public MissionEventData GetMissionEventData(long id) {
		// Throws KeyNotFoundException when the id is absent, including when its file has not been
		// loaded.
		return _missionEventDataDic[id];
	}

	/// <summary>
	/// 指定するDb_Missionを見つけられると、MissionEventフィールドを
	/// ロードする。
	/// </summary>
	/// <param name="missionId">Mission identifier.</param>
	public void LoadMissionEvent(int missionId)
	{
		// Also creates MissionDbMgr on first use. An unknown mission id throws here.
		MissionDbData missionDbData = MissionDbMgr.Instance.GetMissionDbData( missionId );
		
		if (!IsLoadedMissionEventDb(missionDbData.missionEventField)) {
			LoadMissionEventInternal(missionDbData.missionEventField);
		}
	}

	public override void Verify ()
	{
		LoadMissionEventInternal(1);
		LoadMissionEventInternal(2);
		LoadMissionEventInternal(3);
		LoadMissionEventInternal(4);
		LoadMissionEventInternal(5);
		LoadMissionEventInternal(6);
		LoadMissionEventInternal(7);
		
		// 敵とかcard DB存在を調べる	
		foreach (MissionEventData missionEventData in _missionEventDataDic.Values) {
			foreach (ProbData probData in missionEventData.probDataList) {
				int id = probData.id;
				
				// Card
				DbId dbMgrId = DbId.InvalidId;
				bool isExist = false;
				long cmPatDbId = missionEventData.cmSlotPatternId;
				// Patterns 3 and 4 map to parts cards, 5 and 6 to kaizin cards, and 7 and 8 to
				// enemies. For example, pattern 6 gives case 3, which uses the kaizin card check.
				// Other patterns are not checked.
				if (( cmPatDbId >= 3) && ( cmPatDbId <= 8)) {	
					switch (cmPatDbId - 3) {
					case 0:
					case 1:
						dbMgrId = PartsCardDbMgr.Instance._dbId;
						isExist = PartsCardDbMgr.Instance.IsExistPartsCardDataDb(id);
						break;
					case 2:
					case 3:
						dbMgrId = KaizinCardDbMgr.Instance._dbId;
						isExist = KaizinCardDbMgr.Instance.IsExistKaizinCardDataDb(id);
						break;
					case 4:
					case 5:
						dbMgrId = EnemyDbMgr.Instance._dbId;
						isExist = EnemyDbMgr.Instance.IsExistEnemyDbData(id);
						break;
					}
				}
			}
		}
	}

	void LoadMissionEventInternal(int missionEventField) {
		
		string path = ResourcesPath.GetDbPath(_dbId);
		// For field 3, the file read is the base path with "3" appended.
		string dbPath = String.Format("{0}{1}", path, missionEventField);
		// The field is marked as loaded before reading, so it still counts as loaded if the read
		// fails.
		AddLoadedMissionEventDb(missionEventField);
		
		List<MissionEventRecord> missionEventRecordList = new List<MissionEventRecord>();
		DbLoader<MissionEventRecord>.Load(dbPath, missionEventRecordList);
		
		foreach (MissionEventRecord mer in missionEventRecordList) {
			MissionEventData med = new MissionEventData(mer);
			// Event ids must be unique across all loaded files, because Add throws on a repeat.
			_missionEventDataDic.Add(med.id, med);
		}
	}

	bool IsLoadedMissionEventDb(int missionEventField) {
		// Linear search; returns true once the field has been recorded.
		int val = _loadedMissionEventDbs.FindIndex(delegate(int temp) {
			return temp == missionEventField;
		});
		if (val == -1) {
			return false;
		}
		return true;
	}

	void AddLoadedMissionEventDb(int missionEventField) {

		int val = _loadedMissionEventDbs.FindIndex(delegate(int temp) {
			return temp == missionEventField;
		});
		if (val == -1) {
			_loadedMissionEventDbs.Add(missionEventField);
		}
	}
}
