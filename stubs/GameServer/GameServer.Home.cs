// Stands in for the game server's home jobs: settings, greeting, daily stamp, gift box, quests, friends and promotion codes.
using System;
using System.Collections.Generic;
using JsonFx.Json;

public static partial class GameServer
{
	const int AttendDays = 28;

	class Home
	{
		public string attendDay;
		public int attendCnt;
		public List<Entity.GiftBox> gifts = new List<Entity.GiftBox>();
	}

	static readonly Dictionary<Account, Home> _homes = new Dictionary<Account, Home>();
	static long _nextGiftId = 1;

	static Home HomeOf(Account account)
	{
		Home home;
		if (!_homes.TryGetValue(account, out home))
		{
			_homes[account] = home = new Home();
		}
		return home;
	}

	// the day's first status stamps the calendar, sends that day's reward to the gift box and shows the calendar
	static void HomeAgitStatus(Account account, Entity.AgitStatus agit)
	{
		Home home = HomeOf(account);
		string today = DateTimeOffset.UtcNow.ToString("yyyy-MM-dd");
		if (account.player != null && home.attendDay != today)
		{
			home.attendDay = today;
			home.attendCnt = home.attendCnt % AttendDays + 1;
			agit.attendCalendar = new Entity.AttendCalendar();
			agit.attendCalendar.rewards = new List<Entity.RewardQuantity>();
			for (int day = 0; day < AttendDays; day++)
			{
				agit.attendCalendar.rewards.Add((day % 7 == 6) ? Reward(CommonDefine.RewardType.GachaTicket, 0, 1) : Reward(CommonDefine.RewardType.Money, 0, 500));
			}
			agit.attendCalendar.attendCnt = home.attendCnt;
			AddGift(home, CommonDefine.GiftType.DailyAttendReward, agit.attendCalendar.rewards[home.attendCnt - 1]);
		}
		agit.giftsCount = home.gifts.Count;
	}

	static Entity.RewardQuantity Reward(int type, int id, int cnt)
	{
		Entity.RewardQuantity reward = new Entity.RewardQuantity();
		reward.type = type;
		reward.id = id;
		reward.cnt = cnt;
		return reward;
	}

	static void AddGift(Home home, int type, Entity.RewardQuantity reward)
	{
		Entity.GiftBox gift = new Entity.GiftBox();
		gift.id = _nextGiftId++;
		gift.time = Now();
		gift.type = type;
		gift.msg = string.Empty;
		gift.rewards = new List<Entity.RewardQuantity> { reward };
		home.gifts.Add(gift);
	}

	// gifts/{1}/accept and gifts/acceptAll: the rewards go to the player, the gifts leave the box
	static string AcceptGifts(Account account, string path, ref int status)
	{
		Home home = HomeOf(account);
		List<Entity.GiftBox> accepted = (path == "gifts/acceptAll") ? new List<Entity.GiftBox>(home.gifts) : home.gifts.FindAll(g => "gifts/" + g.id + "/accept" == path);
		if (accepted.Count == 0 && path != "gifts/acceptAll")
		{
			return Error(ErrorDefine.ELEMENT_NOT_FOUND, path, ref status);
		}
		Entity.UnifiedChanged uc = new Entity.UnifiedChanged();
		uc.removedGifts = new List<long>();
		foreach (Entity.GiftBox gift in accepted)
		{
			gift.rewards.ForEach(r => GiveReward(account, r, uc));
			home.gifts.Remove(gift);
			uc.removedGifts.Add(gift.id);
		}
		return JsonWriter.Serialize(uc);
	}

	static void GiveReward(Account account, Entity.RewardQuantity reward, Entity.UnifiedChanged uc)
	{
		Entity.Player player = account.player;
		switch (reward.type)
		{
			case CommonDefine.RewardType.Money:
				player.money += reward.cnt;
				uc.money = uc.money ?? new Entity.LongChanged();
				uc.money.delta += reward.cnt;
				uc.money.now = player.money;
				break;
			case CommonDefine.RewardType.GachaTicket:
				player.gachaTicket += reward.cnt;
				uc.gachaTicket = Changed(reward.cnt + ((uc.gachaTicket != null) ? uc.gachaTicket.delta : 0), player.gachaTicket);
				break;
			default:
				throw new NotSupportedException("reward type " + reward.type);
		}
	}

	// setLangType/{1}: the links of the chosen language
	static Entity.SetLangTypeResult SetLangType(string path)
	{
		Entity.SetLangTypeResult result = new Entity.SetLangTypeResult();
		result.urls = CheckVersion();
		result.urls.lang = path.Substring("setLangType/".Length);
		return result;
	}

	static string SetGreeting(Account account, Entity.SetGreetingParam param)
	{
		account.player.greeting = param.msg ?? string.Empty;
		return "{}";
	}
}
