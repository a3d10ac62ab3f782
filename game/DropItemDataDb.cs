/*
 * Holds weighted drop table rows, plus a list type that groups rows sharing one id.
 */
using UnityEngine;
using System.Collections.Generic;

public class DropItemDataDb
{
	public int id;
	public string itemType;
	public int itemId;
	public float probability;
}


// DropItemDataDbリスト
public class DropItemDataDbList
{
	public List<DropItemDataDb> _list = new List<DropItemDataDb>();
}
