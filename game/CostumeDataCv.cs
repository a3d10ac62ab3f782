/// <summary>
/// Holds an owned costume's id, equipped flag, accumulated experience, leader id and acquisition
/// time. Both power getters look up the costume definition by id and leader id on every call, so
/// nothing is cached.
/// </summary>
public class CostumeDataCv
{
	public long _id;
	public bool _isEquipped;
	public int _curAccExp;

	public long _leaderId;
	public long _acquiredTime;

	public CostumeDataCv(long id, bool isEquipped, int curAccExp,
		long leaderId, long acquiredTime = 0)
	{
		_id = id;
		_isEquipped = isEquipped;
		_curAccExp = curAccExp;

		_acquiredTime = acquiredTime;
		_leaderId = leaderId;
	}

	public int GetOffensePower()
	{
		CostumeDbData costumeDbData = CostumeDbMgr.Instance.GetCostumeDbData(_id, _leaderId);

		return costumeDbData.offensePower;
	}

	public int GetDefensePower()
	{
		CostumeDbData costumeDbData = CostumeDbMgr.Instance.GetCostumeDbData(_id, _leaderId);

		return costumeDbData.defensePower;
	}
}
