/*
 * ScriptableObject asset that stores an array of CmSlotPatternProbDbRecord entries, null until
 * assigned.
 */
using UnityEngine;


public class CmSlotPatternProbDbSo : ScriptableObject
{
    // 変数
	public CmSlotPatternProbDbRecord[]	_recordList = null;
}
