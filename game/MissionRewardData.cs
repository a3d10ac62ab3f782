/*
 * Holds one mission's reward totals. Reset zeroes every field, and because this is a struct it
 * affects only the instance it is called on.
 */
using UnityEngine;

public struct MissionRewardData
{
	public int _missionId;
	public long _money;
	public int _exp;
	public int _conquestValue;
	public long _cmResultCoin;
	public long _cmPaneltyCoin;

	public void Reset()
	{
		_missionId = 0;
		_money = 0L;
		_exp = 0;
		_conquestValue = 0;
		_cmResultCoin = 0L;
		_cmPaneltyCoin = 0L;
	}
}
