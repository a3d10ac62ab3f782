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
		public string questDay;
		public HashSet<int> questsGot = new HashSet<int>();
		public int giftsToday;
		public int giftsTotal;
		public Dictionary<int, int> achieveTiers = new Dictionary<int, int>();
		public HashSet<string> codesUsed = new HashSet<string>();
		public List<Entity.BefriendMsg> befriendMsgs = new List<Entity.BefriendMsg>();
		public List<Entity.CommentMsg> commentMsgs = new List<Entity.CommentMsg>();
	}

	static long _nextMsgId = 1;

	// the promotion codes the server hands out, each good once per player: three gacha tickets for pre-registering
	static readonly Dictionary<string, Entity.RewardQuantity> PromotionCodes = new Dictionary<string, Entity.RewardQuantity>
	{
		{ "PREREGISTER", Reward(CommonDefine.RewardType.GachaTicket, 0, 3) },
	};

	// the events the server holds: the event gacha's (a type the client reacts to nowhere else) and the friend invite event (its banner is LiveEventAssetDb 4001)
	const int GachaEventNo = 1;
	const int InviteEventNo = 2;

	static readonly int[][] AchieveGoals = { new[] { 2, 5, 10, 20 }, new[] { 1, 10, 50 } };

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

	// the events held this UTC week (Monday to Monday)
	static List<Entity.LiveEventScrap> HomeEvents()
	{
		List<Entity.LiveEventScrap> events = new List<Entity.LiveEventScrap>();
		foreach (int[] e in new[] { new[] { 0, GachaEventNo, 0 }, new[] { CommonDefine.LiveEventType.FriendInvite, InviteEventNo, 4001 } })
		{
			Entity.LiveEventScrap scrap = new Entity.LiveEventScrap();
			scrap.eventType = e[0];
			scrap.eventNo = e[1];
			scrap.resId = e[2];
			scrap.webUri = string.Empty;
			scrap.beginTime = WeekBegin();
			scrap.endTime = WeekBegin() + 7 * 86400000L;
			events.Add(scrap);
		}
		return events;
	}

	static long WeekBegin()
	{
		DateTime today = DateTime.UtcNow.Date;
		return new DateTimeOffset(today.AddDays(-(((int)today.DayOfWeek + 6) % 7)), TimeSpan.Zero).ToUnixTimeMilliseconds();
	}

	// what a new player finds in the gift box, one gift each: money and EC to spend, potions, parts to equip (one) and to
	// train a socket to its top and fill it (three), the leader's second costume and a second base, copies of a card to
	// build up to its top level and evolve, two cards of other groups for a deck of three within a new player's cost (one
	// SuperRare, a supporter), the event gacha's tickets and a first DNA piece
	static void HomeWelcome(Account account)
	{
		LeaderRecord leader = Load<LeaderRecord>("LeaderDb").Find(r => r.kaizinTypeId == account.player.kaizinType);
		CostumeRecord costume = Load<CostumeRecord>("CostumeDb").Find(c => c.leaderId == leader.id && c.id != leader.initCostumeId);
		Entity.RewardQuantity[] rewards =
		{
			Reward(CommonDefine.RewardType.Money, 0, 3000),
			Reward(CommonDefine.RewardType.Item, 10000001, 12),
			Reward(CommonDefine.RewardType.Item, 10000003, 1),
			Reward(CommonDefine.RewardType.Item, 10000002, 1),
			Reward(CommonDefine.RewardType.EC, 0, 100),
			Reward(CommonDefine.RewardType.Item, 0, 2),
			Reward(CommonDefine.RewardType.Item, 1, 2),
			Reward(CommonDefine.RewardType.Item, 20000001, 4),
			Reward(CommonDefine.RewardType.Costume, (int)costume.id, 1),
			Reward(CommonDefine.RewardType.Agit, 2, 1),
			Reward(CommonDefine.RewardType.EventGachaTicket, 0, 3),
			Reward(CommonDefine.RewardType.Dna, Load<DnaCodeRecord>("DnaCodeDb")[0].id, 1),
		};
		foreach (Entity.RewardQuantity reward in rewards)
		{
			AddGift(HomeOf(account), CommonDefine.GiftType.General, reward);
		}
	}

	// the day's first status stamps the calendar, sends that day's reward to the gift box and shows the calendar
	static void HomeAgitStatus(Account account, Entity.AgitStatus agit)
	{
		Home home = HomeOf(account);
		string today = DateTimeOffset.UtcNow.ToString("yyyy-MM-dd");
		if (account.player == null)
		{
			return;
		}
		if (home.attendDay != today)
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
		account.us.events.RemoveAll(e => e.eventNo == GachaEventNo || e.eventNo == InviteEventNo);
		account.us.events.AddRange(HomeEvents());
		agit.giftsCount = home.gifts.Count;
		home.befriendMsgs.ForEach(m => agit.beFriendMsgs.Add(m.time));
		home.commentMsgs.ForEach(m => agit.commentMsgs.Add(m.time));
		agit.dailyQuestRewardCnt = DailyQuests(account).FindAll(q => q.state == 1).Count;
		agit.achievementRewardCnt = Achievements(account).FindAll(a => a.state == 1).Count;
	}

	// the day's quests: 0 is all of the others done, 1 logging in, 2 accepting a gift
	static List<Entity.DailyQuestStatus> DailyQuests(Account account)
	{
		Home home = HomeOf(account);
		string today = DateTimeOffset.UtcNow.ToString("yyyy-MM-dd");
		if (home.questDay != today)
		{
			home.questDay = today;
			home.questsGot.Clear();
			home.giftsToday = 0;
		}
		List<Entity.DailyQuestStatus> quests = new List<Entity.DailyQuestStatus>();
		quests.Add(Quest(home.questsGot, 0, "Clear every daily quest", 2, 0, Reward(CommonDefine.RewardType.GachaTicket, 0, 1)));
		quests.Add(Quest(home.questsGot, 1, "Log in", 1, (home.attendDay == today) ? 1 : 0, Reward(CommonDefine.RewardType.Money, 0, 300)));
		quests.Add(Quest(home.questsGot, 2, "Accept a gift", 1, Math.Min(home.giftsToday, 1), Reward(CommonDefine.RewardType.Money, 0, 300)));
		quests[0].doneCnt = quests.FindAll(q => q != quests[0] && q.doneCnt >= q.goalCnt).Count;
		quests[0].state = home.questsGot.Contains(0) ? 2 : (quests[0].doneCnt >= quests[0].goalCnt) ? 1 : 0;
		return quests;
	}

	static Entity.DailyQuestStatus Quest(HashSet<int> got, int id, string caption, int goal, int done, Entity.RewardQuantity reward)
	{
		Entity.DailyQuestStatus quest = new Entity.DailyQuestStatus();
		quest.caption = caption;
		quest.goalCnt = goal;
		quest.doneCnt = done;
		quest.state = got.Contains(id) ? 2 : (done >= goal) ? 1 : 0;
		quest.rewards = new List<Entity.RewardQuantity> { reward };
		return quest;
	}

	static string DailyQuestRewards(Account account, Entity.DailyQuestRewardsParam param, ref int status)
	{
		List<Entity.DailyQuestStatus> quests = DailyQuests(account);
		if (param.questId < 0 || param.questId >= quests.Count || quests[param.questId].state != 1)
		{
			return Error(ErrorDefine.ALREADY_RECEIVE_REWARD_AGAIN, "getDailyQuestRewards", ref status);
		}
		Entity.DailyQuestRewardsResult result = new Entity.DailyQuestRewardsResult();
		result.uc = new Entity.UnifiedChanged();
		quests[param.questId].rewards.ForEach(r => GiveReward(account, r, result.uc));
		HomeOf(account).questsGot.Add(param.questId);
		result.statuses = DailyQuests(account);
		return JsonWriter.Serialize(result);
	}

	// achievements in tiers: 1 reaching a level, 2 accepting gifts; a claimed tier gives way to the next
	static List<Entity.AchievementStatus> Achievements(Account account)
	{
		Home home = HomeOf(account);
		List<Entity.AchievementStatus> list = new List<Entity.AchievementStatus>();
		for (int id = 1; id <= AchieveGoals.Length; id++)
		{
			int tier;
			home.achieveTiers.TryGetValue(id, out tier);
			int[] goals = AchieveGoals[id - 1];
			Entity.AchievementStatus achievement = new Entity.AchievementStatus();
			achievement.id = id;
			achievement.goalCnt = goals[Math.Min(tier, goals.Length - 1)];
			achievement.caption = ((id == 1) ? "Reach level {0}" : "Accept {0} gifts").Replace("{0}", achievement.goalCnt.ToString());
			achievement.doneCnt = Math.Min((id == 1) ? account.player.lv : home.giftsTotal, achievement.goalCnt);
			achievement.state = (tier < goals.Length && achievement.doneCnt >= achievement.goalCnt) ? 1 : 0;
			achievement.rewards = new List<Entity.RewardQuantity> { Reward(CommonDefine.RewardType.Money, 0, 1000 * (tier + 1)) };
			list.Add(achievement);
		}
		return list;
	}

	static string AchievementRewards(Account account, Entity.AchievementRewardsParam param, ref int status)
	{
		Entity.AchievementStatus achievement = Achievements(account).Find(a => a.id == param.achieveId);
		if (achievement == null || achievement.state != 1)
		{
			return Error(ErrorDefine.ALREADY_RECEIVE_REWARD_AGAIN, "getAchievementRewards", ref status);
		}
		Entity.AchievementRewardsResult result = new Entity.AchievementRewardsResult();
		result.uc = new Entity.UnifiedChanged();
		achievement.rewards.ForEach(r => GiveReward(account, r, result.uc));
		Home home = HomeOf(account);
		int tier;
		home.achieveTiers.TryGetValue(achievement.id, out tier);
		home.achieveTiers[achievement.id] = tier + 1;
		result.statuses = Achievements(account);
		return JsonWriter.Serialize(result);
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
		DailyQuests(account);
		Entity.UnifiedChanged uc = new Entity.UnifiedChanged();
		uc.removedGifts = new List<long>();
		foreach (Entity.GiftBox gift in accepted)
		{
			gift.rewards.ForEach(r => GiveReward(account, r, uc));
			home.gifts.Remove(gift);
			uc.removedGifts.Add(gift.id);
			home.giftsToday++;
			home.giftsTotal++;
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
			case CommonDefine.RewardType.EC:
				player.ec += reward.cnt;
				uc.ec = Changed(reward.cnt + ((uc.ec != null) ? uc.ec.delta : 0), player.ec);
				break;
			case CommonDefine.RewardType.EventGachaTicket:
				player.eventGachaTicket += reward.cnt;
				player.eventGachaEventNo = GachaEventNo;
				uc.eventGachaTicket = new Entity.EventGachaTicketChanged();
				uc.eventGachaTicket.eventNo = GachaEventNo;
				uc.eventGachaTicket.delta = reward.cnt;
				uc.eventGachaTicket.now = player.eventGachaTicket;
				break;
			case CommonDefine.RewardType.Costume:
				Entity.Costume costume = new Entity.Costume();
				costume.id = reward.id;
				costume.lv = 1;
				account.us.costumes.Add(costume);
				uc.costumes = uc.costumes ?? new List<Entity.Costume>();
				uc.costumes.Add(costume);
				break;
			case CommonDefine.RewardType.Agit:
				account.us.agits.Add(reward.id);
				uc.agits = uc.agits ?? new List<int>();
				uc.agits.Add(reward.id);
				break;
			case CommonDefine.RewardType.Item:
				GiveItems(account, reward, uc);
				break;
			case CommonDefine.RewardType.Dna:
				DnaCodeRecord code = Load<DnaCodeRecord>("DnaCodeDb").Find(c => c.id == reward.id);
				Entity.DnaSet set = PvpDnaSet(account, Load<DnaSetDbData>("DnaSetDb").Find(s => s.dnaCodeDbIdList.Contains(reward.id)).itemDbId);
				set.pieces[code.pieceNo].pieceCnt += reward.cnt;
				uc.dnaPieces = uc.dnaPieces ?? new List<Entity.DnaPieceCntChanged>();
				uc.dnaPieces.Add(PvpPieceChanged(set, code.pieceNo, reward.cnt));
				break;
			default:
				throw new NotSupportedException("reward type " + reward.type);
		}
	}

	// an item reward by its id's category (ClientCommonFunc.GetItemCategoryType): normal items stack, cards and parts are made one by one
	static void GiveItems(Account account, Entity.RewardQuantity reward, Entity.UnifiedChanged uc)
	{
		int category = ClientCommonFunc.GetItemCategoryType(reward.id);
		if (category == CommonDefine.ItemCategoryType.NormalItem)
		{
			uc.normalItemStacks = uc.normalItemStacks ?? new List<Entity.ItemStackChanged>();
			uc.normalItemStacks.Add(InvenAddItem(account, reward.id, reward.cnt));
			return;
		}
		uc.createdItems = uc.createdItems ?? new Entity.UnifiedItems();
		uc.createdItems.kaizinCards = uc.createdItems.kaizinCards ?? new List<Entity.KaizinCard>();
		uc.createdItems.partsCards = uc.createdItems.partsCards ?? new List<Entity.PartsCard>();
		for (int n = 0; n < reward.cnt; n++)
		{
			if (category == CommonDefine.ItemCategoryType.KaizinCard)
			{
				uc.createdItems.kaizinCards.Add(NewKaizinCard(account, reward.id));
			}
			else
			{
				Entity.PartsCard parts = new Entity.PartsCard();
				parts.itemNo = _nextItemNo++;
				parts.itemId = reward.id;
				parts.ctime = Now();
				account.us.partsCards.Add(parts);
				uc.createdItems.partsCards.Add(parts);
			}
		}
		uc.cardAlbum = AlbumOf(uc.createdItems.kaizinCards);
	}

	// the card album keeps each card seen as [id, 1] (CardAlbumMgr reads [first id, bit i for first id + i])
	static void AlbumSee(Entity.CardAlbum album, int itemId)
	{
		List<int[]> cards = new List<int[]>(album.cards ?? new int[0][]);
		if (!cards.Exists(c => c[0] == itemId))
		{
			cards.Add(new[] { itemId, 1 });
			album.cards = cards.ToArray();
		}
	}

	// the album's change for the client: the cards just made
	static Entity.CardAlbum AlbumOf(List<Entity.KaizinCard> made)
	{
		Entity.CardAlbum album = new Entity.CardAlbum();
		made.ForEach(c => AlbumSee(album, c.itemId));
		return album;
	}

	// checkPromotionCode: error 1 already received, 2 no such code
	static Entity.CheckPreregCodeResult CheckPromotionCode(Account account, Entity.CheckPreregCodeParam param)
	{
		Entity.CheckPreregCodeResult result = new Entity.CheckPreregCodeResult();
		string code = (param.code ?? string.Empty).Trim().ToUpperInvariant();
		Home home = HomeOf(account);
		if (!PromotionCodes.ContainsKey(code))
		{
			result.error = 2;
		}
		else if (!home.codesUsed.Add(code))
		{
			result.error = 1;
		}
		else
		{
			result.uc = new Entity.UnifiedChanged();
			GiveReward(account, PromotionCodes[code], result.uc);
		}
		return result;
	}

	static bool IsFriend(Account account, Account other)
	{
		return account.us.friends.Exists(f => f.playerId == other.playerId);
	}

	static Entity.FriendInfo FriendInfo(Account account)
	{
		Entity.FriendInfo info = new Entity.FriendInfo();
		info.playerId = account.playerId;
		info.name = account.player.name;
		info.lv = account.player.lv;
		info.friendCnt = account.us.friends.Count;
		info.kaizinType = account.player.kaizinType;
		info.costumeId = account.player.costumeId;
		info.agitId = account.player.agitId;
		info.contactTime = Now();
		info.greeting = account.player.greeting;
		info.countryCode = account.player.countryCode ?? string.Empty;
		return info;
	}

	// friends/find: by name, by player id (the invite code) or, with neither, any players; never oneself or a friend
	static List<Entity.FriendInfo> FindFriends(Account account, Entity.FindFriendsParam param)
	{
		List<Entity.FriendInfo> found = new List<Entity.FriendInfo>();
		foreach (Account other in _players.Values)
		{
			if (found.Count < Math.Max(param.count, 1) && other != account && other.player != null && !IsFriend(account, other)
				&& (string.IsNullOrEmpty(param.playerName) || other.player.name.Contains(param.playerName)) && (param.playerId < 0 || param.playerId == other.playerId))
			{
				found.Add(FriendInfo(other));
			}
		}
		return found;
	}

	// friends/{1}/detail, friends/{1}/delete, msgs/{1}/accept
	static string FriendAnswer(Account account, string path, ref int status)
	{
		string[] parts = path.Split('/');
		Account other;
		long id;
		if (parts.Length != 3 || !long.TryParse(parts[1], out id))
		{
			return Error(ErrorDefine.INVALID_URI_VARIABLE, path, ref status);
		}
		Home home = HomeOf(account);
		if (parts[0] == "msgs")
		{
			Entity.BefriendMsg msg = home.befriendMsgs.Find(m => m.id == id);
			Entity.AcceptBefriendMsgResult accepted = new Entity.AcceptBefriendMsgResult();
			_players.TryGetValue((msg != null) ? msg.senderId : -1, out other);
			int max = Load<LevelDataDb>("LevelDb").Find(l => l.id == account.player.lv).maxFriends;
			accepted.error = (other == null) ? 4 : IsFriend(account, other) ? 3 : (account.us.friends.Count >= max) ? 1
				: (other.us.friends.Count >= Load<LevelDataDb>("LevelDb").Find(l => l.id == other.player.lv).maxFriends) ? 2 : 0;
			if (msg != null)
			{
				home.befriendMsgs.Remove(msg);
			}
			if (accepted.error == 0)
			{
				account.us.friends.Add(FriendInfo(other));
				other.us.friends.Add(FriendInfo(account));
				other.player.maxEnergy++;
				account.player.maxEnergy++;
				accepted.createFriendResult = new Entity.CreateFriendResult();
				accepted.createFriendResult.friendInfo = FriendInfo(other);
				accepted.createFriendResult.maxEnergy = Changed(1, account.player.maxEnergy);
			}
			return JsonWriter.Serialize(accepted);
		}
		if (!_players.TryGetValue(id, out other) || other.player == null)
		{
			return Error(ErrorDefine.PLAYER_NOT_FOUND, path, ref status);
		}
		if (parts[2] == "detail")
		{
			Entity.FriendDetailInfo detail = new Entity.FriendDetailInfo();
			Entity.FriendInfo info = FriendInfo(other);
			detail.playerId = info.playerId;
			detail.name = info.name;
			detail.lv = info.lv;
			detail.friendCnt = info.friendCnt;
			detail.kaizinType = info.kaizinType;
			detail.costumeId = info.costumeId;
			detail.agitId = info.agitId;
			detail.countryCode = info.countryCode;
			detail.greeting = info.greeting;
			detail.leaderCards = new int[0];
			return JsonWriter.Serialize(detail);
		}
		account.us.friends.RemoveAll(f => f.playerId == other.playerId);
		other.us.friends.RemoveAll(f => f.playerId == account.playerId);
		other.player.maxEnergy--;
		account.player.maxEnergy--;
		Entity.DeleteFriendResult deleted = new Entity.DeleteFriendResult();
		deleted.playerId = other.playerId;
		deleted.maxEnergy = Changed(-1, account.player.maxEnergy);
		int energy = account.player.energy;
		account.player.energy = Math.Min(energy, account.player.maxEnergy);
		deleted.energy = Changed(account.player.energy - energy, account.player.energy);
		deleted.energyRefTime = account.player.energyRefTime;
		return JsonWriter.Serialize(deleted);
	}

	// msgs/sendBefriendMsg: error 1 to oneself, 2 already asked or friends, 3 no such player
	static Entity.SendBefriendMsgResult SendBefriendMsg(Account account, Entity.SendBefriendMsgParam param)
	{
		Entity.SendBefriendMsgResult result = new Entity.SendBefriendMsgResult();
		Account other;
		if (param.recipientId == account.playerId)
		{
			result.error = 1;
		}
		else if (!_players.TryGetValue(param.recipientId, out other) || other.player == null)
		{
			result.error = 3;
		}
		else if (IsFriend(account, other) || HomeOf(other).befriendMsgs.Exists(m => m.senderId == account.playerId))
		{
			result.error = 2;
		}
		else
		{
			Entity.FriendInfo me = FriendInfo(account);
			Entity.BefriendMsg msg = new Entity.BefriendMsg();
			msg.id = _nextMsgId++;
			msg.time = Now();
			msg.senderId = me.playerId;
			msg.senderLv = me.lv;
			msg.senderType = me.kaizinType;
			msg.senderFriendCnt = me.friendCnt;
			msg.senderCostumeId = me.costumeId;
			msg.senderAgitId = me.agitId;
			msg.senderName = me.name;
			msg.senderCountryCode = me.countryCode;
			msg.greeting = me.greeting;
			HomeOf(other).befriendMsgs.Add(msg);
		}
		return result;
	}

	// msgs/sendCommentMsg: a comment to a friend earns 10 conspiracy points up to the cap; the replied message goes
	static string SendCommentMsg(Account account, Entity.SendCommentMsgParam param, ref int status)
	{
		Account other;
		if (!_players.TryGetValue(param.recipientId, out other) || other.player == null)
		{
			return Error(ErrorDefine.PLAYER_NOT_FOUND, "sendCommentMsg", ref status);
		}
		Entity.UnifiedChanged uc = new Entity.UnifiedChanged();
		if (IsFriend(account, other))
		{
			if (account.player.cspPnt >= account.us.maxCspPnt)
			{
				uc.errors = new List<int> { ErrorDefine.CONSPIRACY_POINT_FULL._code };
				return JsonWriter.Serialize(uc);
			}
			int gain = Math.Min(10, account.us.maxCspPnt - account.player.cspPnt);
			account.player.cspPnt += gain;
			uc.conspiracyPnt = Changed(gain, account.player.cspPnt);
		}
		Entity.CommentMsg msg = new Entity.CommentMsg();
		msg.id = _nextMsgId++;
		msg.time = Now();
		msg.text = param.comment ?? string.Empty;
		msg.senderId = account.playerId;
		msg.senderName = account.player.name;
		msg.senderLv = account.player.lv;
		msg.senderCostumeId = account.player.costumeId;
		msg.senderAgitId = account.player.agitId;
		msg.senderKaizinType = account.player.kaizinType;
		msg.senderCountryCode = account.player.countryCode ?? string.Empty;
		HomeOf(other).commentMsgs.Add(msg);
		uc.removedMsgs = DeleteMsgs(account, new List<long> { param.delMsgId });
		return JsonWriter.Serialize(uc);
	}

	static List<long> DeleteMsgs(Account account, List<long> ids)
	{
		Home home = HomeOf(account);
		List<long> removed = new List<long>();
		foreach (long id in ids ?? new List<long>())
		{
			if (home.befriendMsgs.RemoveAll(m => m.id == id) + home.commentMsgs.RemoveAll(m => m.id == id) > 0)
			{
				removed.Add(id);
			}
		}
		return removed;
	}

	static Entity.UnifiedMsg UnifiedMsg(Account account)
	{
		Entity.UnifiedMsg msg = new Entity.UnifiedMsg();
		msg.befriendMsgs = HomeOf(account).befriendMsgs;
		msg.commentMsgs = HomeOf(account).commentMsgs;
		msg.strikeLogMsgs = new List<Entity.StrikeLogMsg>();
		return msg;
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
