/*
 * Holds one deck rank row: its rankCapId and the minDeckCp threshold for it.
 */
using UnityEngine;

public class DeckRankDbData
{
	public int _id;
	public string rankCapId;
	public float minDeckCp;
}
