/// <summary>
/// Reward entry with a reward type, an item definition id and a defined product count;
/// _currentCount starts at zero and is set separately.
/// </summary>
public class ItemCvData
{
	public ItemCvData(int rewardType, int itemDefId, int count)
	{
		_rewardType = rewardType;
		_itemDefId = itemDefId;
		_productCount = count;
	}

	public int _rewardType { get; private set; }
	public int _itemDefId { get; private set; }
	public int _productCount { get; private set; }	// 定義で決められた製品個数。
	public int _currentCount { get; set; }			// 実際にストアから渡される値。
}
