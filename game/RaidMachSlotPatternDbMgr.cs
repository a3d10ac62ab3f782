/*
 * Loads raid slot patterns, keeping the raw records in a list and a converted
 * RaidMachSlotPatternDbData per id in a dictionary. Pattern ids are picked at random, weighted by
 * each pattern's probability. The base SlotPatternDbMgr is given plain SlotPatternDataDb copies
 * that carry only id, matchCount, matchSlotId and order. The singleton getter runs Init before
 * anything can look data up.
 */
using System.Collections.Generic;

public class RaidMachSlotPatternRecord : SlotPatternDataDb
{
	public string nameCapId;
	public float probability;
	// アクション毎のパラメータ
	public object actionParam;
	// 効果演出ID
	public string sfxId;
	// 説明文（短）
	public string descCapId;
	// 説明文（長）
	public string formalDescCapId;
	// コイン加算数
	public int accCoinLv;
	// 当たり判定になる、スロットID
	public List<int> matchSlotIdList;
}

public class RaidMachSlotPatternDbData : SlotPatternDataDb
{
	/// <summary>
	/// Copies the match data and display fields from the record. nameCapId and actionParam are not
	/// assigned here and keep their default null.
	/// </summary>
	public RaidMachSlotPatternDbData(RaidMachSlotPatternRecord record)
	{
		this.id = record.id;
		this.matchCount = record.matchCount;
		this.matchSlotId = record.matchSlotId;
		this.order = record.order;
		
		matchSlotIdList = new List<int>();
		// The copy is a new list, so later edits to the record's list do not reach this object.
		// AddRange throws if the record's list is null.
		matchSlotIdList.AddRange (record.matchSlotIdList);

		probability = record.probability;
		sfxId = record.sfxId;
		descCapId = record.descCapId;
		formalDescCapId = record.formalDescCapId;
		accCoinLv = record.accCoinLv;
	}

	public string nameCapId;
	public float probability;
	// アクション毎のパラメータ
	public ActionParam actionParam;
	public string sfxId;
	// 説明文（短）
	public string descCapId;
	// 説明文（長）
	public string formalDescCapId;
	// コイン加算数
	public int accCoinLv;
	// 当たり判定になる、スロットID
	public List<int> matchSlotIdList;
}

public class RaidMachSlotPatternDbMgr : SlotPatternDbMgr
{
	private static RaidMachSlotPatternDbMgr _instance;

	private List<RaidMachSlotPatternRecord> _recordList = new List<RaidMachSlotPatternRecord>();

	private Dictionary<int, RaidMachSlotPatternDbData> _dbDataDic = new Dictionary<int, RaidMachSlotPatternDbData>();

	private RaidMachSlotPatternDbMgr() : base(DbId.RmSlotPatternDb)
	{
	}

	public static RaidMachSlotPatternDbMgr Instance {
		get {
			if (_instance == null) {
				_instance = new RaidMachSlotPatternDbMgr();
				_instance.PreInit();
				_instance.Init();
				_instance.PostInit();
			}
			return _instance;
		}
	}

	public void Init()
	{
		var filePath = ResourcesPath.GetDbPath(_dbId);
		DbLoader<RaidMachSlotPatternRecord>.Load(filePath, _recordList);

		// DBを作る
		foreach(var record in _recordList) {
			RaidMachSlotPatternDbData data = new RaidMachSlotPatternDbData(record);
			_dbDataDic.Add(data.id , data);
		}
	}

	public RaidMachSlotPatternDbData GetRaidMachSlotPatternDbData(int id)
	{
		var data = _dbDataDic[id];
		return data;
	}

	/// <summary>
	/// Keeps only patterns whose matchCount is at most aliveKaizinCount. For example, with
	/// aliveKaizinCount 2, a pattern with matchCount 3 is left out.
	/// </summary>
	public int GetRandomSlotPatternId(int aliveKaizinCount)
	{
		var dataList = new List<RaidMachSlotPatternDbData>();
		foreach(var dbData in _dbDataDic.Values) {
			if(dbData.matchCount <= aliveKaizinCount) {
				dataList.Add(dbData);
			}
		}

		// Builds running totals of the probabilities: 0.5, 0.3 and 0.2 become 0.5, 0.8 and 1.0.
		// The returned index is read back from dataList, so the two lists must stay aligned.
		List<float> weightList = new List<float>();
		float weight = 0.0f;
		for(int i=0; i<dataList.Count; i++) {
			var data = dataList[i];
			weight += data.probability;
			weightList.Add(weight);
		}

		int randIndex = ClientCommonFunc.GetRandomIndex(weightList, false);

		// If no pattern passed the filter, dataList is empty and any index here throws.
		var d = dataList[randIndex];
		var patternId = d.id;

		return patternId;
	}

	/// <summary>
	/// Does the same weighted pick over every loaded record in file order, with no matchCount
	/// filter.
	/// </summary>
	public int GetRandomSlotPatternId()
	{
		List<float> weightList = new List<float>();
		float weight = 0.0f;
		for(int i=0; i<_recordList.Count; i++) {
			var data = _recordList[i];
			weight += data.probability;
			weightList.Add(weight);
		}

		int randIndex = ClientCommonFunc.GetRandomIndex(weightList, false);

		var d = _recordList[randIndex];
		var patternId = d.id;

		return patternId;
	}
	
	public void GetRandomSlotIdList(int slotPatternId, int slotCount, List<int> randomSlotIdList)
	{
	}

	/// <summary>
	/// slotPatternGroupId is not read, so every pattern is returned in dictionary enumeration
	/// order.
	/// </summary>
	protected override List<SlotPatternDataDb> GetSlotPatternDbList(int slotPatternGroupId)
	{
		List<SlotPatternDataDb> slotPatternDbList = new List<SlotPatternDataDb> ();
		foreach (var dbData in _dbDataDic.Values) {
			slotPatternDbList.Add(new SlotPatternDataDb(dbData.id, dbData.matchCount, dbData.matchSlotId, dbData.order));
		}
		return slotPatternDbList;
	}

	public override SlotPatternDataDb GetSlotPatternDataDb(int slotPatternGroupId, int id)
	{
		// The group id is ignored here too, and an unknown id throws KeyNotFoundException.
		var dbData = GetRaidMachSlotPatternDbData (id);
		SlotPatternDataDb data = new SlotPatternDataDb (dbData.id, dbData.matchCount, dbData.matchSlotId, dbData.order);
		return data;
	}

	protected override int GetJokerSlotId()
	{
		// Slot id 7 is the joker. RaidMachSlotDbMgr.GetSlotId also maps Critical to 7.
		return 7;
	}
}
