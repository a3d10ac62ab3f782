/*
 * Turns a raw slot-pattern record, as read from master data, into the typed CmSlotPatternDataDb:
 * the event name becomes an enum, the sound flag string becomes a bool, and the coin lists are
 * copied. The per-level getters index those lists directly with the mission level, and
 * CmSlotPatternDataBunch groups converted entries by id.
 */
using UnityEngine;

using System.CodeDom;
using System.Collections.Generic;

// Const
using static CommonDefine;

// ライブラリ
using JsonFx.Json;

public class CmSlotPatternRecord
{
	public int id;

	public int groupId;

	public int winType;

	public string nameCapId;

	public int matchCount;

	public int matchSlotId;

	public int rewardConquestPoint;

	public List<int> rewardCoin;

	public List<float> paneltyCoinRatio;

	public string eventType;

	public long eventConditionId;

	public string sfxId;

	public int order;

	public string descCapId;

	public string descCapId2;

	public string isPlayHighlightSlotSfx;
}

public class CmSlotPatternDataDb : SlotPatternDataDb
{
	public int groupId;

	public int winType;

	public string nameCapId;

	public int rewardConquestPoint;

	public List<int> rewardCoinList;

	public List<float> paneltyCoinRatioList;

	public MissionEventType eventType;

	public long eventConditionId;

	public string sfxId;

	public string descCapId;

	public string descCapId2;

	public bool isPlayHighlightSlotSfx;

	public CmSlotPatternDataDb(CmSlotPatternRecord cmSlotPatternRecord)
	{
		id = cmSlotPatternRecord.id;
		groupId = cmSlotPatternRecord.groupId;
		winType = cmSlotPatternRecord.winType;
		nameCapId = cmSlotPatternRecord.nameCapId;
		matchCount = cmSlotPatternRecord.matchCount;
		matchSlotId = cmSlotPatternRecord.matchSlotId;
		rewardConquestPoint = cmSlotPatternRecord.rewardConquestPoint;
		// Copies the lists so later edits to the record do not reach this object; a null list in
		// the record throws here.
		rewardCoinList = new List<int>(cmSlotPatternRecord.rewardCoin);
		paneltyCoinRatioList = new List<float>(cmSlotPatternRecord.paneltyCoinRatio);
		// Unknown or missing event names map to MissionEventType.InvalidType.
		eventType = CmSlotDbMgr.GetMissionEventType(cmSlotPatternRecord.eventType);
		eventConditionId = cmSlotPatternRecord.eventConditionId;
		sfxId = cmSlotPatternRecord.sfxId;
		order = cmSlotPatternRecord.order;
		descCapId = cmSlotPatternRecord.descCapId;
		descCapId2 = cmSlotPatternRecord.descCapId2;
		// Only the exact lowercase string "true" enables the sound; "True", "1" or null give
		// false.
		if (cmSlotPatternRecord.isPlayHighlightSlotSfx == "true")
		{
			isPlayHighlightSlotSfx = true;
		}
		else
		{
			isPlayHighlightSlotSfx = false;
		}
	}

	/// <summary>
	/// ミッションレベルによって獲得できるコインを返却.
	/// </summary>
	/// <returns>The reward coin.</returns>
	/// <param name="missionLv">Mission lv.</param>
	public int GetRewardCoin(int missionLv)
	{
		// The level is a zero-based index: with rewardCoin [10, 20, 30], level 1 returns 20 and
		// level 3 throws ArgumentOutOfRangeException.
		return rewardCoinList[missionLv];
	}

	/// <summary>
	/// GetPanelty the coin ratio.
	/// </summary>
	/// <returns>The panelty coin ratio.</returns>
	/// <param name="missionLv">Mission lv.</param>
	public float GetPaneltyCoinRatio(int missionLv)
	{
		// Same indexing as GetRewardCoin, applied to the penalty ratio list.
		return paneltyCoinRatioList[missionLv];
	}
}

public class CmSlotPatternDataBunch
{
	public Dictionary<long, CmSlotPatternDataDb> _slotPatternDbDic = new Dictionary<long, CmSlotPatternDataDb>();
}
