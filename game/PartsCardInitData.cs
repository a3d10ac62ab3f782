/*
 * Plain holder for an id and an equipped flag, with no behavior.
 */
using UnityEngine;

public class PartsCardInitData
{
	public long _id;
	public bool _isEquipped;
}
