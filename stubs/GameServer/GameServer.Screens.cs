// Stands in for the game server's event quests (a UTC week, Monday to Monday) and the agit status's content switches.
using System;
using System.Collections.Generic;
using JsonFx.Json;

public static partial class GameServer
{
	class EventQuests
	{
		public long begin;
		public HashSet<string> days = new HashSet<string>();
		public int giftsBase;
		public HashSet<int> got = new HashSet<int>();
	}

	static readonly Dictionary<Account, EventQuests> _eventQuests = new Dictionary<Account, EventQuests>();

	// this week's event: a new week starts it again, counting the gifts accepted from then on
	static EventQuests EventQuestsOf(Account account)
	{
		DateTime today = DateTime.UtcNow.Date;
		long begin = new DateTimeOffset(today.AddDays(-(((int)today.DayOfWeek + 6) % 7))).ToUnixTimeMilliseconds();
		EventQuests quests;
		if (!_eventQuests.TryGetValue(account, out quests) || quests.begin != begin)
		{
			_eventQuests[account] = quests = new EventQuests();
			quests.begin = begin;
			quests.giftsBase = HomeOf(account).giftsTotal;
		}
		return quests;
	}

	// the event quests by questId: 0 is both others done (shown, as the status asks the client to use it), 1 logging in on two days, 2 accepting three gifts
	static List<Entity.DailyQuestStatus> EventQuestList(Account account)
	{
		EventQuests quests = EventQuestsOf(account);
		List<Entity.DailyQuestStatus> list = new List<Entity.DailyQuestStatus>();
		list.Add(Quest(quests.got, 0, "Clear every event quest", 2, 0, Reward(CommonDefine.RewardType.GachaTicket, 0, 2)));
		list.Add(Quest(quests.got, 1, "Log in on 2 days of the event", 2, Math.Min(quests.days.Count, 2), Reward(CommonDefine.RewardType.GachaTicket, 0, 1)));
		list.Add(Quest(quests.got, 2, "Accept 3 gifts during the event", 3, Math.Min(HomeOf(account).giftsTotal - quests.giftsBase, 3), Reward(CommonDefine.RewardType.Money, 0, 1000)));
		list[0] = Quest(quests.got, 0, list[0].caption, 2, list.FindAll(q => q != list[0] && q.doneCnt >= q.goalCnt).Count, list[0].rewards[0]);
		return list;
	}

	static string EventQuestRewards(Account account, Entity.DailyQuestRewardsParam param, ref int status)
	{
		List<Entity.DailyQuestStatus> list = EventQuestList(account);
		if (param.questId < 0 || param.questId >= list.Count || list[param.questId].state != 1)
		{
			return Error(ErrorDefine.ALREADY_RECEIVE_REWARD_AGAIN, "getDailyQuestEventRewards", ref status);
		}
		Entity.DailyQuestRewardsResult result = new Entity.DailyQuestRewardsResult();
		result.uc = new Entity.UnifiedChanged();
		list[param.questId].rewards.ForEach(r => GiveReward(account, r, result.uc));
		EventQuestsOf(account).got.Add(param.questId);
		result.statuses = EventQuestList(account);
		return JsonWriter.Serialize(result);
	}

	// each status counts the day as one the player came by; it carries the event's period, its claimable quests and whether the event gacha is open
	static void ScreensAgitStatus(Account account, Entity.AgitStatus agit)
	{
		if (account.player == null)
		{
			return;
		}
		EventQuests quests = EventQuestsOf(account);
		quests.days.Add(DateTime.UtcNow.ToString("yyyy-MM-dd"));
		account.us.dailyQuestEventBeginTime = quests.begin;
		account.us.dailyQuestEventEndTime = quests.begin + (long)TimeSpan.FromDays(7).TotalMilliseconds - 1;
		account.us.dailyQuestEventUseAllClear = 1;
		agit.dailyQuestEventRewardCnt = EventQuestList(account).FindAll(q => q.state == 1).Count;
		agit.isContentsEventGacha = EventGachaOpen(account);
	}
}
