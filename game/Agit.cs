/*
 * Records one owned item by id, with an equipped flag and an acquire time. Equip and Unequip only
 * flip the flag, and the constructor always overwrites the -1 default id.
 */
using UnityEngine;

public class Agit
{
	public long _id = -1L;
	public bool _isEquipped;
	public long _acquiredTime;

	public Agit(long id, bool isEquipped, long acquiredTime = 0)
	{
		_id = id;
		_isEquipped = isEquipped;
		_acquiredTime = acquiredTime;
	}


	public bool IsEquipped()
	{
		return _isEquipped;
	}

	public void Equip()
	{
		_isEquipped = true;
	}

	public void Unequip()
	{
		_isEquipped = false;
	}
}
