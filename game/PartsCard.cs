/*
 * A value type for one owned parts card: _no and _id identify it, with an equipped flag and an
 * acquire time. Because it is a struct, Equip and Unequip change only the instance they run on, so
 * a copy read from a collection has to be stored back.
 */
using UnityEngine;

public struct PartsCard
{
	public long _no;
	public int _id; //db unq id
	public bool _isEquipped;
	public long _acquiredTime;

	public PartsCard(long no, int id, bool isEquipped, long acquiredTime)
	{
		_no = no;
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

	public PartsCardDataCv GetPartsCardDataCv()
	{
		// The acquired time is passed as _acquiredTime.
		PartsCardDataCv dataCv = new PartsCardDataCv(_no, _id, _isEquipped, _acquiredTime);
		return dataCv;
	}
}
