/*
 * Bundles a copied list of friend entries with the current and maximum friend counts for a friend
 * screen. The counts are stored as given, not derived from the list length.
 */
using System.Collections.Generic;
using static Entity;

public class FriendUiData : IUiData
{
	public FriendUiData(List<FriendCvData> friendCvDataList, int curFriendCount, int maxFriendCount)
	{
		_friendCvDataList = new List<FriendCvData>();
		_friendCvDataList.AddRange(friendCvDataList);
		_curFriendCount = curFriendCount;
		_maxFriendCount = maxFriendCount;
	}

	public List<FriendCvData> _friendCvDataList { get; private set; }
	public int _curFriendCount { get; private set; }
	public int _maxFriendCount { get; private set; }
}
