/*
 * Holds per-group probability tables for choosing a slot pattern and draws a pattern id from them.
 * Init loads nothing: GetCmSlotPatternProbDbBunch calls LoadSlotPatternProb first, which reads a
 * group's file once and records that group in _loadedSlotPatternProbDbs. Each row becomes a
 * CmSlotPatternProbDbData with three 12-entry lists, one per mode. The row is filed into the auto
 * or manual dictionary by its auto flag, then by groupId and id. GetRandomSlotPatternId picks one
 * list, or builds a bonus list in maximum mode, turns it into running totals and hands those to
 * ClientCommonFunc.GetRandomIndex.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Serializable so DbLoader can fill the public fields from a row; each mode has twelve values
/// numbered like the pattern ids 0 to 11.
/// </summary>
[System.Serializable]
public class CmSlotPatternProbDbRecord {
	public int id;
	public int groupId;
	public int auto;
	public string name;
	
	// 通常モード
	public float normal0;
	public float normal1;
	public float normal2;
	public float normal3;
	public float normal4;
	public float normal5;
	public float normal6;
	public float normal7;
	public float normal8;
	public float normal9;
	public float normal10;
	public float normal11;
	
	// FEVERモード
	public float fever0;
	public float fever1;
	public float fever2;
	public float fever3;
	public float fever4;
	public float fever5;
	public float fever6;
	public float fever7;
	public float fever8;
	public float fever9;
	public float fever10;
	public float fever11;
	
	// FINALモード
	public float final0;
	public float final1;
	public float final2;
	public float final3;
	public float final4;
	public float final5;
	public float final6;
	public float final7;
	public float final8;
	public float final9;
	public float final10;
	public float final11;
}


public class CmSlotPatternProbDbData
{
	public long id;
	public int groupId;
	public bool auto;
	public string name;
	
	/// <summary>
	/// Each list holds twelve values in column order, so index i is the weight for pattern id i as
	/// GetCmSlotPattern maps it.
	/// </summary>
	public List<float> _normalModeProbList = new List<float>();
	public List<float> _feverModeProbList = new List<float>();
	public List<float> _finalModeProbList = new List<float>();
	
	public CmSlotPatternProbDbData (CmSlotPatternProbDbRecord cmSlotPatternProbDbRecord)
	{
		this.id = cmSlotPatternProbDbRecord.id;
		this.groupId = cmSlotPatternProbDbRecord.groupId;
		
		// Any nonzero value counts as auto; for example 2 gives true.
		if (cmSlotPatternProbDbRecord.auto == 0)
		{
			this.auto = false;
		}
		else
		{
			this.auto = true;
		}
		this.name = cmSlotPatternProbDbRecord.name;
		
		this._normalModeProbList.Add(cmSlotPatternProbDbRecord.normal0);
		this._normalModeProbList.Add(cmSlotPatternProbDbRecord.normal1);
		this._normalModeProbList.Add(cmSlotPatternProbDbRecord.normal2);
		this._normalModeProbList.Add(cmSlotPatternProbDbRecord.normal3);
		this._normalModeProbList.Add(cmSlotPatternProbDbRecord.normal4);
		this._normalModeProbList.Add(cmSlotPatternProbDbRecord.normal5);
		this._normalModeProbList.Add(cmSlotPatternProbDbRecord.normal6);
		this._normalModeProbList.Add(cmSlotPatternProbDbRecord.normal7);
		this._normalModeProbList.Add(cmSlotPatternProbDbRecord.normal8);
		this._normalModeProbList.Add(cmSlotPatternProbDbRecord.normal9);
		this._normalModeProbList.Add(cmSlotPatternProbDbRecord.normal10);
		this._normalModeProbList.Add(cmSlotPatternProbDbRecord.normal11);
		
		this._feverModeProbList.Add(cmSlotPatternProbDbRecord.fever0);
		this._feverModeProbList.Add(cmSlotPatternProbDbRecord.fever1);
		this._feverModeProbList.Add(cmSlotPatternProbDbRecord.fever2);
		this._feverModeProbList.Add(cmSlotPatternProbDbRecord.fever3);
		this._feverModeProbList.Add(cmSlotPatternProbDbRecord.fever4);
		this._feverModeProbList.Add(cmSlotPatternProbDbRecord.fever5);
		this._feverModeProbList.Add(cmSlotPatternProbDbRecord.fever6);
		this._feverModeProbList.Add(cmSlotPatternProbDbRecord.fever7);
		this._feverModeProbList.Add(cmSlotPatternProbDbRecord.fever8);
		this._feverModeProbList.Add(cmSlotPatternProbDbRecord.fever9);
		this._feverModeProbList.Add(cmSlotPatternProbDbRecord.fever10);
		this._feverModeProbList.Add(cmSlotPatternProbDbRecord.fever11);
		
		this._finalModeProbList.Add(cmSlotPatternProbDbRecord.final0);
		this._finalModeProbList.Add(cmSlotPatternProbDbRecord.final1);
		this._finalModeProbList.Add(cmSlotPatternProbDbRecord.final2);
		this._finalModeProbList.Add(cmSlotPatternProbDbRecord.final3);
		this._finalModeProbList.Add(cmSlotPatternProbDbRecord.final4);
		this._finalModeProbList.Add(cmSlotPatternProbDbRecord.final5);
		this._finalModeProbList.Add(cmSlotPatternProbDbRecord.final6);
		this._finalModeProbList.Add(cmSlotPatternProbDbRecord.final7);
		this._finalModeProbList.Add(cmSlotPatternProbDbRecord.final8);
		this._finalModeProbList.Add(cmSlotPatternProbDbRecord.final9);
		this._finalModeProbList.Add(cmSlotPatternProbDbRecord.final10);
		this._finalModeProbList.Add(cmSlotPatternProbDbRecord.final11);
	}
}


public class CmSlotPatternProbDbBunch
{
	/// <summary>
	/// Keyed by record id within one group.
	/// </summary>
	public Dictionary<long, CmSlotPatternProbDbData> _slotPatternProbDbDic = new Dictionary<long, CmSlotPatternProbDbData>();
}


public class CmSlotPatternProbDbMgr : DbMgr
{
	private static CmSlotPatternProbDbMgr _instance;
	
	// 分類ごとのDB
	private Dictionary<int, CmSlotPatternProbDbBunch> _manualClassifyDbDic = new Dictionary<int, CmSlotPatternProbDbBunch>();
	/// <summary>
	/// Auto rows and manual rows live in separate maps, so one group id can hold a different table
	/// for each control style.
	/// </summary>
	private Dictionary<int, CmSlotPatternProbDbBunch> _autoClassifyDbDic = new Dictionary<int, CmSlotPatternProbDbBunch>();
	
	// ロード済みのDBリスト
	private List<int> _loadedSlotPatternProbDbs = new List<int>();
	
	private CmSlotPatternProbDbMgr() : base(DbId.CmSlotPatternProbDb) {}
	
	public static CmSlotPatternProbDbMgr Instance
	{
		get
		{
			if (_instance == null)
			{
				_instance = new CmSlotPatternProbDbMgr();
				_instance.PreInit();
				_instance.Init();
				_instance.PostInit();
			}
			return _instance;
		}
	}
	
	/// <summary>
	/// Empty because tables load lazily, per group, on first lookup.
	/// </summary>
	public void Init()
	{
	}
	
	public CmSlotPatternProbDbData GetCmSlotPatternProbDbData(int missionId, long id, bool isBeginner, bool isAutoControl)
	{
		CmSlotPatternProbDbData cmSlotPatternProbDbData = null;
		
		// Beginners always get record 0 of group 99, whatever missionId and id are.
		if (isBeginner)
		{
			CmSlotPatternProbDbBunch cmSlotPatternProbDbBunch = GetCmSlotPatternProbDbBunch(isAutoControl, 99);
			cmSlotPatternProbDbData = cmSlotPatternProbDbBunch._slotPatternProbDbDic[0];
		}
		else
		{
			// Otherwise the group comes from the mission's cmSlotPatternProbGrpId, and a missing
			// record id throws KeyNotFoundException.
			MissionDbData mission = MissionDbMgr.Instance.GetMissionDbData(missionId);
			CmSlotPatternProbDbBunch cmSlotPatternProbDbBunch = GetCmSlotPatternProbDbBunch(isAutoControl, mission.cmSlotPatternProbGrpId);
			cmSlotPatternProbDbData = cmSlotPatternProbDbBunch._slotPatternProbDbDic[id];
		}
		
		return cmSlotPatternProbDbData;
	}
	
	private CmSlotPatternProbDbBunch GetCmSlotPatternProbDbBunch(bool isAutoControl, int groupId)
	{
		// Loading first means any lookup path reads the group's file on demand.
		LoadSlotPatternProb(groupId);
		
		// 分類ごとのDB取得
		Dictionary<int, CmSlotPatternProbDbBunch> classifyDbDic = null;
		// The dictionary index below throws KeyNotFoundException if the group's file had no rows
		// with the requested auto flag.
		if (isAutoControl)
		{
			classifyDbDic = _autoClassifyDbDic;
		}
		else
		{
			classifyDbDic = _manualClassifyDbDic;
		}
		
		// DB取得
		CmSlotPatternProbDbBunch cmSlotPatternProbDbBunch = classifyDbDic[groupId];
		return cmSlotPatternProbDbBunch;
	}
	
	public int GetRandomSlotPatternId
	(
		int missionId, int cmSlotPatternProbId, 
		int missionLv, bool isBeginner, bool isAutoControl,
	 	bool isMaximumMode = false, int maximumModeComboCount = 0)
	{
		// テーブル取得
		CmSlotPatternProbDbData db = GetCmSlotPatternProbDbData(missionId, cmSlotPatternProbId, isBeginner, isAutoControl);
		
		// レベルごとに監視要素のパターン取得。
		List<float> patternProbList = null;
		patternProbList = new List<float>();

		// Bonus tables apply only for combo counts 0 to 5; any other count, for example 6, falls
		// back to the missionLv table.
		if (isMaximumMode && 0 <= maximumModeComboCount && maximumModeComboCount <= 5)
		{
			// Twelve zeros match the twelve pattern ids before the weights are written.
			for (int i = 0; i < 12; i++)
			{
				patternProbList.Add(0f);
			}
			
			// ボーナス抽選。
			float maximumModeBonusProb = ClientLogicConst._data.MaximumModeBonusPatternProbList[maximumModeComboCount];
			// Weights total 100: every entry first gets (100 - b) / 8, then indices 3 to 6 are
			// overwritten with b / 4. With b = 20 that gives eight entries of 10 and four of 5,
			// totalling 100.
			for (int i = 0; i < patternProbList.Count; i++)
			{
				patternProbList[i] = (100f - maximumModeBonusProb) / 8f;
			}
			
			// スマホ↑の数合わせ。スロット数4だけど。
			patternProbList[3] = maximumModeBonusProb / 4f;
			patternProbList[4] = maximumModeBonusProb / 4f;
			patternProbList[5] = maximumModeBonusProb / 4f;
			patternProbList[6] = maximumModeBonusProb / 4f;
		}
		else
		{
		// A missionLv other than 0, 1 or 2 leaves the empty list, so no running totals are built.
		switch(missionLv)
		{
		case 0:
			patternProbList = db._normalModeProbList;
			break;
		case 1:
			patternProbList = db._feverModeProbList;
			break;
		case 2:
			patternProbList = db._finalModeProbList;
			break;
		}
		}
		
		// ロジックで扱いやかすい形に変換。
		List<float> logicPatternProbList = new List<float>();
		float probSum = 0f;
		string debugProbText = string.Empty;
		// Converts weights to running totals; for example [10, 30, 60] becomes [10, 40, 100].
		for (int i = 0; i < patternProbList.Count; i++)
		{
			probSum += patternProbList[i];
			logicPatternProbList.Add(probSum);
			
			if (RbDebug._setting._isDebug)
			{
				debugProbText += patternProbList[i].ToString();
				debugProbText += ", ";
			}
		}
		
		// ランダムで発生させるパターン決める。
		// 各演出が累積和で確率を持って、乱数から抽選。
		int result = ClientCommonFunc.GetRandomIndex(logicPatternProbList);
		// The index is used directly as the pattern id, since list index i holds the weight for id
		// i.
		int slotPatternId = result; // 0番目から始めて欲しい。

		return slotPatternId;
	}
	
	/// <summary>
	/// スロットパターンDBのロード。
	/// ガチェ含むDBは一度ロードしたら要らない書かない。
	/// </summary>
	public void LoadSlotPatternProb(int groupId)
	{
		// Reads nothing once a group is listed, even if the earlier read produced no rows.
		if (IsLoadedSlotPatternProbDb(groupId))
		{
			// ロード済みなら再度ロードしない。
		}
		else
		{
			LoadSlotPatternProbInternal(groupId);
		}
	}
	
	private void LoadSlotPatternProbInternal(int groupId)
	{
		string path = ResourcesPath.GetDbPath(_dbId);
		// The group id is appended as text, so group 3 reads the table path followed by 3.
		path += groupId;
		// The group is marked loaded before DbLoader runs, so a read that throws is not retried.
		AddLoadedMissionEventDb(groupId);
		
		List<CmSlotPatternProbDbRecord> list = new List<CmSlotPatternProbDbRecord>();
		DbLoader<CmSlotPatternProbDbRecord>.Load(path, list);
		
		foreach (CmSlotPatternProbDbRecord record in list)
		{
			CmSlotPatternProbDbData db = new CmSlotPatternProbDbData(record);
			
			// 分類ごとのDB取得
			Dictionary<int, CmSlotPatternProbDbBunch> classifyDbDic = null;
			// Rows are filed by their own groupId, which need not equal the file's group id; a
			// duplicate id under the same group and flag throws ArgumentException.
			if (db.auto)
			{
				classifyDbDic = _autoClassifyDbDic;
			}
			else
			{
				classifyDbDic = _manualClassifyDbDic;
			}
			
			// DB登録
			if (classifyDbDic.ContainsKey(db.groupId))
			{
				CmSlotPatternProbDbBunch cmSlotPatternProbDbBunch = classifyDbDic[db.groupId];
				cmSlotPatternProbDbBunch._slotPatternProbDbDic.Add(db.id, db);
			}
			else
			{
				CmSlotPatternProbDbBunch cmSlotPatternProbDbBunch = new CmSlotPatternProbDbBunch();
				cmSlotPatternProbDbBunch._slotPatternProbDbDic.Add(db.id, db);
				classifyDbDic.Add(db.groupId, cmSlotPatternProbDbBunch);
			}
		}
	}
	
	/// <summary>
	/// ロード済みのスロットパターンDBに存在するかを確認する
	/// </summary>
	/// <returns>true:ロード済み / false:ロードしていない</returns>
	private bool IsLoadedSlotPatternProbDb(int groupId)
	{
		// Linear search of the loaded group ids.
		int index = _loadedSlotPatternProbDbs.FindIndex(temp => temp == groupId);
		if (index == -1)
		{
			return false;
		}
		return true;
	}
	
	private void AddLoadedMissionEventDb(int groupId)
	{
		// Skips group ids already present, so each id appears in the list at most once.
		int index = _loadedSlotPatternProbDbs.FindIndex(temp => temp == groupId);
		if (index == -1)
		{
			_loadedSlotPatternProbDbs.Add(groupId);
		}
	}
}
