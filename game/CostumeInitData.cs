/*
 * Plain holder for an id and an equipped flag, with no behavior.
 */
using UnityEngine;
using static Entity;

public class CostumeInitData
{
	public long _id;
	public bool _isEquipped;
}
