/*
 * Holds an owned normal item's id, stack count and acquisition time. It can look up the sell price
 * by id and convert itself back into an Entity NormalItem.
 */
using static Entity;


public class NormalItemCvData
{
	public int _id { get; private set; }
	public int _count { get; private set; }
	public long _acquiredTime { get; private set; }

	public NormalItemCvData(int id, int count, long acquiredTime)
	{
		_id = id;
		_count = count;
		_acquiredTime = acquiredTime;
	}

	/// <summary>
	/// The acquisition time defaults to zero.
	/// </summary>
	public NormalItemCvData(int id, int count) : this(id, count, 0)
	{
	}

	public int GetSellPrice()
	{
		NormalItemDbData normalItemDbData = NormalItemDbMgr.Instance.GetNormalItemDbData(_id);

		return normalItemDbData.sellPrice;
	}

	public NormalItem GetEntityNormalItem()
	{
		return new NormalItem() { itemId = _id, stack = _count, ctime = _acquiredTime };
	}
}
