/*
 * Converts a server GiftBox into client gift data. Each RewardQuantity becomes a
 * RewardQuantityCvData stamped with the same leader id passed to the gift.
 */
using System.Collections.Generic;
using static Entity;

public class GiftCvData
{
	public long _id;
	public long _time;
	public int _type;
	public string _msg;
	public long _leaderId;
	public List<RewardQuantityCvData> _rewards = new List<RewardQuantityCvData>();

	public GiftCvData(GiftBox giftBox, long leaderId)
	{
		_id = giftBox.id;
		_time = giftBox.time;
		_type = giftBox.type;
		_msg = giftBox.msg;
		_leaderId = leaderId;

		// Rewards are converted in the box's order. A null rewards collection would throw here.
		foreach (RewardQuantity rewardQuantity in giftBox.rewards)
		{
			RewardQuantityCvData rewardQuantityCvData = new RewardQuantityCvData(rewardQuantity, leaderId);
			_rewards.Add(rewardQuantityCvData);
		}
	}
}

/// <summary>
/// Copies the type, id and count of one reward and records the leader id it was converted for.
/// </summary>
public class RewardQuantityCvData
{
	public int _type;
	public int _id;
	public int _cnt;
	public long _leaderId;

	public RewardQuantityCvData(RewardQuantity rewardQuantity, long leaderId)
	{
		_type = rewardQuantity.type;
		_id = rewardQuantity.id;
		_cnt = rewardQuantity.cnt;
		_leaderId = leaderId;
	}
}
