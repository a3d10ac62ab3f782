/// <summary>
/// Holds one owned agit's id, equipped flag and acquisition time; GetSlotCount looks up the slot
/// count by id through AgitDbMgr.
/// </summary>
public class AgitDataCv
{
	public long _id;
	public bool _isEquipped;
	public long _acquiredTime;

	public AgitDataCv(long id, bool isEquipped = false, long acquiredTime = 0)
	{
		_id = id;
		_isEquipped = isEquipped;
		_acquiredTime = acquiredTime;
	}

	public int GetSlotCount()
	{
		AgitDbData agitDbData = AgitDbMgr.Instance.GetAgitDataDb(_id);

		return agitDbData.slotCount;
	}
}
