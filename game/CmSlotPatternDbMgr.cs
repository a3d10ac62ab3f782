/*
 * Loads the slot-pattern table once into a per-group index and answers lookups against it for slot
 * display and outcome checks. The Instance getter builds the singleton and runs PreInit, Init and
 * PostInit in that order, so Init has grouped the records by groupId and id before any lookup
 * runs. The flat record list from Init is also kept for GetCmSlotPatternIdBySlotIdList, which
 * scans it across every group. Static helpers convert between CmSlotPattern values and numeric ids
 * 0 to 11. The override methods copy records into the base SlotPatternDataDb type for the shared
 * slot logic.
 */
using UnityEngine;
using System.Collections.Generic;

public class CmSlotPatternDbMgr : SlotPatternDbMgr
{
	private static CmSlotPatternDbMgr _instance;
	
	/// <summary>
	/// Every loaded record in file order, kept after Init so that matching by slot counts can scan
	/// all groups at once.
	/// </summary>
	private List<CmSlotPatternRecord> _cmSlotPatternRecordList = new List<CmSlotPatternRecord>();
	/// <summary>
	/// Records indexed first by groupId, then by record id within that group.
	/// </summary>
	private Dictionary<int, CmSlotPatternDataBunch> _classifySlotPatternDbDic = new Dictionary<int, CmSlotPatternDataBunch>();
	
	private CmSlotPatternDbMgr() : base(DbId.CmSlotPatternDb) {}
	
	public static CmSlotPatternDbMgr Instance
	{
		get
		{
			if (_instance == null)
			{
				_instance = new CmSlotPatternDbMgr();
				// Order matters: PreInit stamps the start time and Init fills both collections
				// before the instance is handed out.
				_instance.PreInit();
				_instance.Init();
				_instance.PostInit();
			}
			return _instance;
		}
	}
	
	public void Init()
	{
		string path = ResourcesPath.GetDbPath(_dbId);
		DbLoader<CmSlotPatternRecord>.Load(path, _cmSlotPatternRecordList);
		
		foreach (CmSlotPatternRecord record in _cmSlotPatternRecordList)
		{
			CmSlotPatternDataDb db = new CmSlotPatternDataDb(record);
			
			// A repeated id inside one group makes Dictionary.Add throw ArgumentException, while
			// the same id under two different groups is accepted.
			if (_classifySlotPatternDbDic.ContainsKey(record.groupId))
			{
				CmSlotPatternDataBunch cmSlotPatternDataBunch = _classifySlotPatternDbDic[record.groupId];
				cmSlotPatternDataBunch._slotPatternDbDic.Add(record.id, db);
			}
			else
			{
				CmSlotPatternDataBunch cmSlotPatternDataBunch = new CmSlotPatternDataBunch();
				cmSlotPatternDataBunch._slotPatternDbDic.Add(record.id, db);
				_classifySlotPatternDbDic.Add(record.groupId, cmSlotPatternDataBunch);
			}
		}
	}
	
	public CmSlotPatternDataDb GetCmSlotPatternDataDb(int slotPatternGroupId, long id)
	{
		CmSlotPatternDataBunch cmSlotPatternDataBunch = GetCmSlotPatternDataBunch(slotPatternGroupId);
		// Throws KeyNotFoundException when either the group or the id is absent; there is no
		// fallback value.
		CmSlotPatternDataDb db = cmSlotPatternDataBunch._slotPatternDbDic[id];
		return db;
	}
	
	private CmSlotPatternDataBunch GetCmSlotPatternDataBunch(int slotPatternGroupId)
	{
		CmSlotPatternDataBunch cmSlotPatternDataBunch = _classifySlotPatternDbDic[slotPatternGroupId];
		return cmSlotPatternDataBunch;
	}
	
	/// <summary>
	/// CmSlotPattern の enum を CmSlotPattern の id に変換する
	/// </summary>
	/// <returns>cmSlotPattern が invalid だった場合は -1</returns>
	public static int GetCmSlotPatternId(CmSlotPattern cmSlotPattern)
	{
		// Inverse of GetCmSlotPattern for ids 0 to 11; any other enum value, such as
		// InvalidPattern, leaves id at -1.
		int id = -1;
		switch (cmSlotPattern)
		{
		case CmSlotPattern.NoMatchSlot:
			id = 0;
			break;
		case CmSlotPattern.TwoBurst:
			id = 1;
			break;
		case CmSlotPattern.ThreeBurst:
			id = 2;
			break;
		case CmSlotPattern.TwoSteal:
			id = 3;
			break;
		case CmSlotPattern.ThreeSteal:
			id = 4;
			break;
		case CmSlotPattern.TwoSearch:
			id = 5;
			break;
		case CmSlotPattern.ThreeSearch:
			id = 6;
			break;
		case CmSlotPattern.TwoDanger:
			id = 7;
			break;
		case CmSlotPattern.ThreeDanger:
			id = 8;
			break;
		case CmSlotPattern.TwoSleep:
			id = 9;
			break;
		case CmSlotPattern.ThreeSleep:
			id = 10;
			break;
		case CmSlotPattern.ThreeReplay:
			id = 11;
			break;
		}
		return id;
	}
	
	/// <summary>
	/// CmSlotPattern の id を CmSlotPattern の enum に変換する
	/// </summary>
	/// <returns>invalidだった場合はInvalidPattern</returns>
	public static CmSlotPattern GetCmSlotPattern(long cmSlotPatternId)
	{
		// Ids outside 0 to 11, for example 12 or -1, keep InvalidPattern.
		CmSlotPattern cmSlotPattern = CmSlotPattern.InvalidPattern;
		
		switch (cmSlotPatternId)
		{
		case 0:
			cmSlotPattern = CmSlotPattern.NoMatchSlot;
			break;
		case 1:
			cmSlotPattern = CmSlotPattern.TwoBurst;
			break;
		case 2:
			cmSlotPattern = CmSlotPattern.ThreeBurst;
			break;
		case 3:
			cmSlotPattern = CmSlotPattern.TwoSteal;
			break;
		case 4:
			cmSlotPattern = CmSlotPattern.ThreeSteal;
			break;
		case 5:
			cmSlotPattern = CmSlotPattern.TwoSearch;
			break;
		case 6:
			cmSlotPattern = CmSlotPattern.ThreeSearch;
			break;
		case 7:
			cmSlotPattern = CmSlotPattern.TwoDanger;
			break;
		case 8:
			cmSlotPattern = CmSlotPattern.ThreeDanger;
			break;
		case 9:
			cmSlotPattern = CmSlotPattern.TwoSleep;
			break;
		case 10:
			cmSlotPattern = CmSlotPattern.ThreeSleep;
			break;
		case 11:
			cmSlotPattern = CmSlotPattern.ThreeReplay;
			break;
		}
		
		return cmSlotPattern;
	}
	
	/// <summary>
	/// サインが発動したか(Steal or Search or ThreeDanger) CM用
	/// </summary>
	/// <returns><c>true</c> if this instance is sign occurred the specified predictedCmSlotPatternId; otherwise, <c>false</c>.</returns>
	/// <param name="predictedCmSlotPatternId">Predicted cm slot pattern identifier.</param>
	public static bool IsSignOccurred(long predictedCmSlotPatternId)
	{
		CmSlotPattern pred = GetCmSlotPattern(predictedCmSlotPatternId);
		// Of the twelve patterns, only ids 3, 4, 5, 6 and 8 count, so TwoDanger (7) and any id
		// that maps to InvalidPattern return false.
		if (pred == CmSlotPattern.TwoSteal || pred == CmSlotPattern.ThreeSteal ||
			pred == CmSlotPattern.TwoSearch || pred == CmSlotPattern.ThreeSearch || 
			pred == CmSlotPattern.ThreeDanger)
		{
			return true;
		}
		return false;
	}
	
	/// <summary>
	/// cmSlotPatternIdを取得
	/// </summary>
	/// <returns>The cm slot pattern identifier by slot identifier list.</returns>
	/// <param name="slotIdList">Slot identifier list.</param>
	public int GetCmSlotPatternIdBySlotIdList(List<int> slotIdList)
	{
		// Counts how often each slot id appears; for example [3, 3, 5] gives {3: 2, 5: 1}.
		Dictionary<int,int> slotIdDic = new Dictionary<int, int>();
		foreach (int id in slotIdList)
		{
			if (slotIdDic.ContainsKey(id))
			{
				int val = slotIdDic[id];
				val++;
				slotIdDic[id] = val;
			}
			else
			{
				slotIdDic.Add(id, 1);
			}
		}
		
		int maxHitCount = 0;
		long maxHitId = 0;
		
		// The strict greater-than keeps the first key reached in enumeration on a tie, so for [3,
		// 3, 5, 5] the later key of count 2 never replaces the earlier one.
		foreach (KeyValuePair<int,int> keyValue in slotIdDic)
		{
			int count = keyValue.Value;
			if (count > maxHitCount)
			{
				maxHitId = keyValue.Key;
				maxHitCount = count;
			}
		}
		
		int cmSlotPatternId = 0;
		
		// A single hit, or an empty list, returns 0 (NoMatchSlot); for {3: 2, 5: 1} it looks for a
		// record with matchCount 2 and matchSlotId 3.
		if (maxHitCount >= 2)
		{
			// cmSlotPatternId取得
			foreach (CmSlotPatternRecord record in _cmSlotPatternRecordList)
			{
				// There is no break, so if several records match, in any group, the last one in
				// file order wins; with no match the result stays 0.
				if (record.matchCount == maxHitCount && record.matchSlotId == maxHitId)
				{
					cmSlotPatternId = record.id;
				}
			}
		}
		
		return cmSlotPatternId;
	}
	
	// ======================================== 
	// override methods
	// ======================================== 
	
	protected override int GetJokerSlotId()
	{
		// The same value is stripped from the master slot list in GetNoMatchSlotIdList.
		return 7;
	}
	
	protected override List<SlotPatternDataDb> GetSlotPatternDbList(int slotPatternGroupId)
	{
		CmSlotPatternDataBunch cmSlotPatternDataBunch = GetCmSlotPatternDataBunch(slotPatternGroupId);
		
		List<SlotPatternDataDb> list = new List<SlotPatternDataDb>();
		// Builds a new list on each call, so callers may change it without touching the cached
		// records; order follows the group dictionary's enumeration.
		foreach (KeyValuePair<long,CmSlotPatternDataDb> kvp in cmSlotPatternDataBunch._slotPatternDbDic)
		{
			CmSlotPatternDataDb value = kvp.Value;
			list.Add(new SlotPatternDataDb(value.id, value.matchCount, value.matchSlotId, value.order));
		}
		
		return list;
	}
	
	public override SlotPatternDataDb GetSlotPatternDataDb(int slotPatternGroupId, int id)
	{
		// The int id widens to long for the lookup, and a missing group or id throws as in
		// GetCmSlotPatternDataDb.
		CmSlotPatternDataDb db = GetCmSlotPatternDataDb(slotPatternGroupId, id);
		return new SlotPatternDataDb(db.id, db.matchCount, db.matchSlotId, db.order);
	}
	
	public CmSlotPatternWinType GetWinType(int slotPatternGroupId, long cmSlotPatternId)
	{
		CmSlotPatternDataDb db = GetCmSlotPatternDataDb(slotPatternGroupId, cmSlotPatternId);
		
		int intType = db.winType;
		
		// The stored integer is cast straight to the enum.
		return (CmSlotPatternWinType)intType;
	}
	
	public override void GetSlotIdDataListDict(Dictionary<SlotMatchLineType, List<int>> slotIdListDict,
	                                           Dictionary<SlotMatchLineType, List<SlotIdData>> slotIdDataListDict)
	{
		// Only a null output dictionary is guarded; the input dictionary is enumerated without a
		// check.
		if (slotIdDataListDict == null)
		{
			return;
		}
		
		foreach (KeyValuePair<SlotMatchLineType, List<int>> kv in slotIdListDict)
		{
			// Each line type's list is replaced rather than appended to, so earlier entries under
			// that key are dropped; keys absent from the input are left as they were.
			slotIdDataListDict[kv.Key] = new List<SlotIdData>();
			
			for (int i = 0; i < kv.Value.Count; i++)
			{
				int id = kv.Value[i];
				// The as-cast yields null if the returned row is not a CmSlotDataDb, and reading
				// iconMatPath then throws NullReferenceException.
				CmSlotDataDb db = CmSlotDbMgr.Instance.GetSlotDataDb(id) as CmSlotDataDb;
				string path = db.iconMatPath;
				
				// Each SlotIdData records the position i in the input list, the slot id and that
				// slot's icon material path.
				slotIdDataListDict[kv.Key].Add(new SlotIdData(i, id, path));
			}
		}
	}
	
	public void LoadEmpty()
	{
	}
	
	public void GetNoMatchSlotIdList(List<int> randomSlotIdList)
	{
		// Reads group 0 through the singleton; the list is a fresh copy, so the removal below
		// leaves the cached records intact.
		List<SlotPatternDataDb> list = _instance.GetSlotPatternDbList(0);
		
		// 同一IDをchance演出として登場させたくないので削除
		int index = list.FindIndex(temp => temp.matchSlotId == 0);
		// Only the first entry with matchSlotId 0 is removed; if the list is then empty, indexing
		// it below throws.
		if (index != -1)
		{
			list.RemoveAt(index);
		}
		
		int randomIndex = ClientCommonFunc.GetRandomInt(0, list.Count);
		SlotPatternDataDb slotPatternDataDb = list[randomIndex];
		
		// The chosen id is added twice, giving a pair such as [4, 4].
		for (int i = 0; i < 2; i++)
		{
			randomSlotIdList.Add(slotPatternDataDb.matchSlotId);
		}
		
		// ハート、同一ID以外のIDをリストに詰める
		List<int> slotIdMasterList = new List<int>();
		CmSlotDbMgr.Instance.GetSlotIdList(slotIdMasterList);
		slotIdMasterList.Remove(7);
		slotIdMasterList.Remove(slotPatternDataDb.matchSlotId);
		
		// 同一ID以外からランダムに1つ選んで、出現させるスロットIDの最後に格納する
		int insertIndex = ClientCommonFunc.GetRandomInt(0, slotIdMasterList.Count);
		int insertId = slotIdMasterList[insertIndex];
		randomSlotIdList.Add(insertId);
	}
}
