/*
 * Keeps the current entry count and the entry limit for a battle mission, plus two cost values
 * taken from its definition. The two Update overloads fill the costs and the counts from server
 * data, UpdateUnifiedChanged replaces only the current count, and CanEnterBattleMission compares
 * the two counts.
 */
using UnityEngine;
using static Entity;

public class BattleMissionEnterMgr
{
	private int _curEnteredCount; // 今日のドゥーエ達成回数
	private int _maxEnterableCount; // 現在のドゥーエバトルのハードランクで一日の達成可能回数

	public BattleMissionEnterMgr()
	{
	}

	public int _continueEc { get; private set; } // S級コンティニューで使う、その前に、大型アイテムを使用していたら、2倍になる。

	public int _rewardAgainEc { get; private set; } // もう一回インベストで使う、その前に、大型アイテムを使用していたら、2倍となる。

	public void Update(DungeonMissionDef def)
	{
		this._continueEc = def.continueEc;
		this._rewardAgainEc = def.onceMoreEc;
	}

	public void Update(DungeonMissionStatus status)
	{
		this._curEnteredCount = status.cnt;
		this._maxEnterableCount = status.maxCnt;
	}

	/// <summary>
	/// A null change leaves the count as it was; the limit is only ever set by
	/// Update(DungeonMissionStatus).
	/// </summary>
	public void UpdateUnifiedChanged(IntChanged enterCount)
	{
		if ( enterCount != null )
		{
			this._curEnteredCount = enterCount.now;
		}
	}

	public void GetBattleMissionEnterCountInfo(ref int curEnteredCount, ref int maxEnterableCount)
	{
		curEnteredCount = _curEnteredCount;
		maxEnterableCount = _maxEnterableCount;
	}

	/// <summary>
	/// デイリーのミッションに敗北したあと、挑戦できるかできないかを判断するために使う。
	/// 挑戦できれば、その場でコンティニューができる。
	/// デイリーのバトルミッションでは尚更使う
	/// </summary>
	/// <returns></returns>
	public bool CanEnterBattleMission()
	{
		// Before any status update both counts are 0, so this returns false. With a count of 2 and
		// a limit of 3 it returns true.
		return _curEnteredCount < _maxEnterableCount;
	}

	public void EnterBattleMission()
	{
	}
}
