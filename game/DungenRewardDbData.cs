/*
 * Holds one DungenReward row: a long id and its value5 number.
 */
using UnityEngine;

public class DungenRewardDbData
{
	public long id;
	public int value5;
}
