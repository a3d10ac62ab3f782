/*
 * Row pairing a level upper bound, levelBlock, with a rankCapId string.
 */
using UnityEngine;

public class SlotMatchRatioRankDbData
{
	public int		id;
	public string	rankCapId;
	public int		levelBlock;
}
