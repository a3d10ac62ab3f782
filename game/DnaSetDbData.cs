/*
 * Holds one DNA set row: its id, member code ids and an itemDbId.
 */
using UnityEngine;
using System.Collections.Generic;

public class DnaSetDbData
{
	public int id;
	public List<int> dnaCodeDbIdList;
	public int itemDbId;
}
