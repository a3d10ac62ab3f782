/*
 * ScriptableObject asset holding a CollectionDbData list and an enabled flag, both unset by
 * default.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

[System.Serializable]
public class CollectionDbSo : ScriptableObject
{
	public bool		_enabled	= false;
	// データ
	public List<CollectionDbData>	_collectionDbDataList = null;
} 
