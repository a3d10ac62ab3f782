/*
 * Represents one owned costume with its id, equipped flag, leader id, accumulated experience and
 * acquire time. Equip, Unequip and AddExp change this object in place, and GetCostumeDataCv copies
 * the current values into a new CostumeDataCv.
 */
using UnityEngine;

public class Costume
{
	public int _id = -1;
	public bool _isEquipped;
	public long _leaderId = -1L;
	public int _curAccExp;
	public long _acquiredTime;

	public Costume(int id, bool isEquipped, long leaderId, long acquiredTime = 0)
	{
		_id = id;
		_isEquipped = isEquipped;
		_leaderId = leaderId;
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

	public void AddExp(int exp)
	{
		// Adds without a cap or a sign check, so a negative amount lowers the total.
		_curAccExp += exp;
	}

	public CostumeDataCv GetCostumeDataCv()
	{
		CostumeDataCv dataCv = new CostumeDataCv(_id, IsEquipped(), _curAccExp, _leaderId, _acquiredTime);
		return dataCv;
	}
}
