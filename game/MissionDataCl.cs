/*
 * Tracks mission positions and per-level conquest progress. MissionLocation and StageLocation are
 * plain coordinate structs. MissionDataCl maps mission level to a current conquest value, seeded
 * with levels 0, 1 and 2 at zero. Init loads a starting value, AddConquestValue raises it up to
 * the maximum MissionDbMgr gives for this _id and level, and IsCleared compares against that same
 * maximum, so _id must be set before either of those is called.
 */
using UnityEngine;
using System.Collections.Generic;

public struct MissionLocation
{
	public int _worldNo;
	public int _areaNo;
	public int _stageNo;
	public int _missionNo;

	public MissionLocation(int worldNo, int areaNo, int stageNo, int missionNo)
	{
		_worldNo = worldNo;
		_areaNo = areaNo;
		_stageNo = stageNo;
		_missionNo = missionNo;
	}
}

public struct StageLocation
{
	public int _worldNo;
	public int _areaNo;
	public int _stageNo;

	public StageLocation(int worldNo, int areaNo, int stageNo)
	{
		_worldNo = worldNo;
		_areaNo = areaNo;
		_stageNo = stageNo;
	}
}

public class MissionDataCl
{
	public int _id;
	public Dictionary<int, int> _curConquestValueDic = new Dictionary<int, int>();

	public MissionDataCl()
	{
		// Reads of any level other than 0, 1 or 2 throw KeyNotFoundException unless an Init call
		// has added that level first; both Init overloads write through the indexer and so can add
		// new keys.
		_curConquestValueDic.Add(0, 0);
		_curConquestValueDic.Add(1, 0);
		_curConquestValueDic.Add(2, 0);
	}

	public void Init(InGameSaveData inGameSaveData, int conquestValue)
	{
		// A null save leaves the dictionary unchanged. Otherwise the larger of the saved and given
		// values wins: a saved 40 against a given 25 stores 40 under the saved mission level.
		if (inGameSaveData != null)
		{
			if (inGameSaveData._conquestValue >= conquestValue)
				_curConquestValueDic[inGameSaveData._missionLv] = inGameSaveData._conquestValue;
			else
				_curConquestValueDic[inGameSaveData._missionLv] = conquestValue;
		}
	}

	public void Init(int startMissionLv, int conquestValue)
	{
		// Overwrites the level's value directly, without comparing against a saved value or the
		// maximum.
		_curConquestValueDic[startMissionLv] = conquestValue;
	}

	public int GetCurConquestValue(int missionLv)
	{
		int curConquestValue = _curConquestValueDic[missionLv];
		return curConquestValue;
	}

	public bool IsCleared(int missionLv)
	{
		MissionDbData missionDbData = MissionDbMgr.Instance.GetMissionDbData(_id);
		int curConquestValue = _curConquestValueDic[missionLv];
		int maxConquestValue = missionDbData.GetConquestValue(missionLv);
		// Counts as cleared only when the value equals the maximum exactly. AddConquestValue
		// clamps to that maximum, so reaching it through additions counts.
		return curConquestValue == maxConquestValue;
	}

	public void AddConquestValue(int missionLv, int conquestValue)
	{
		int curConquestValue = _curConquestValueDic[missionLv];
		curConquestValue += conquestValue;

		MissionDbData missionDbData = MissionDbMgr.Instance.GetMissionDbData(_id);
		int maxConquestValue = missionDbData.GetConquestValue(missionLv);

		// Clamp example: current 90, add 20, maximum 100 stores 100. There is no lower bound, so a
		// negative add can go below zero.
		if (curConquestValue > maxConquestValue)
			curConquestValue = maxConquestValue;

		_curConquestValueDic[missionLv] = curConquestValue;
	}

	public void ResetConquestValue()
	{
		// Copies the keys first, so the loop writes to the dictionary without enumerating it at
		// the same time. Every level, including ones added by Init, returns to 0, and no key is
		// removed.
		List<int> missionLvList = new List<int>(_curConquestValueDic.Keys);

		foreach (int missionLv in missionLvList)
		    _curConquestValueDic[missionLv] = 0;
	}
}
