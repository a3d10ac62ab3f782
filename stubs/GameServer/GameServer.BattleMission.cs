// Stands in for the game's server: battle missions (the Battle and Assault missions of the special ops area): the day's
// entries, the room's reward drawn at begin, the paid continue and the paid second reward, the repeat-clear card.
using System.Collections.Generic;
using JsonFx.Json;

public static partial class GameServer
{
	const int BattleMissionMaxCnt = 3;
	const int BattleMissionContinueEc = 5;
	const int BattleMissionOnceMoreEc = 3;

	// the reward a battle mission room holds: drawn at begin, given once the player takes it
	class BattleMissionRoom
	{
		public MissionRecord record;
		public List<Entity.RewardQuantity> rewards;
		public bool rewarded;
		public bool onceMore;
	}

	class BattleMissionDay
	{
		public long day;
		public int cnt;
	}

	static readonly Dictionary<Account, BattleMissionRoom> _battleMissionRooms = new Dictionary<Account, BattleMissionRoom>();
	static readonly Dictionary<Account, BattleMissionDay> _battleMissionDays = new Dictionary<Account, BattleMissionDay>();
	static readonly System.Random _battleMissionRandom = new System.Random();

	static Entity.DungeonMissionDef BattleMissionDef()
	{
		return new Entity.DungeonMissionDef { maxCnt = BattleMissionMaxCnt, continueEc = BattleMissionContinueEc, onceMoreEc = BattleMissionOnceMoreEc };
	}

	// today's entries (a new day starts at none)
	static BattleMissionDay BattleMissionToday(Account account)
	{
		BattleMissionDay today;
		long day = Now() / 86400000;
		if (!_battleMissionDays.TryGetValue(account, out today) || today.day != day)
		{
			_battleMissionDays[account] = today = new BattleMissionDay { day = day };
		}
		return today;
	}

	static void BattleMissionAgitStatus(Account account, Entity.AgitStatus agit)
	{
		agit.dungeonMissionStatus.maxCnt = BattleMissionMaxCnt;
		agit.dungeonMissionStatus.cnt = BattleMissionToday(account).cnt;
	}

	// the battle mission a "missionRoom/begin" names, or null for another kind of mission
	static MissionRecord BattleMissionOf(string body)
	{
		int missionId = JsonReader.Deserialize<Entity.CreateMissionParam>(body).missionId;
		MissionRecord record = Load<MissionRecord>("MissionDb").Find(r => r.id == missionId);
		return (record != null && (record.missionType == (int)MissionType.Battle || record.missionType == (int)MissionType.Assault)) ? record : null;
	}

	// "missionRoom/begin" of a battle mission: an entry of the day opens the room with its reward drawn; a continue
	// (isContinue) takes the continue EC and keeps the room
	static string BattleMissionBegin(Account account, MissionRecord record, Entity.CreateMissionParam param, ref int status)
	{
		Entity.Player player = account.player;
		Entity.BeginMissionResult result = new Entity.BeginMissionResult();
		result.uc = new Entity.UnifiedChanged();
		BattleMissionRoom room;
		if (param.isContinue)
		{
			if (!_battleMissionRooms.TryGetValue(account, out room) || room.record.id != record.id)
			{
				return Error(ErrorDefine.CONDITION_NOT_MATCH, "missionRoom/begin", ref status);
			}
			if (player.ec < BattleMissionContinueEc)
			{
				return Error(ErrorDefine.NOT_ENOUGH_EC, "missionRoom/begin", ref status);
			}
			player.ec -= BattleMissionContinueEc;
			result.uc.ec = Changed(-BattleMissionContinueEc, player.ec);
			result.room = account.us.missionRoom;
			return JsonWriter.Serialize(result);
		}
		BattleMissionDay today = BattleMissionToday(account);
		if (today.cnt >= BattleMissionMaxCnt)
		{
			return Error(ErrorDefine.OVER_ENTER_COUNT, "missionRoom/begin", ref status);
		}
		if (MissionOf(account, record).locked)
		{
			return Error(ErrorDefine.CONDITION_NOT_MATCH, "missionRoom/begin", ref status);
		}
		today.cnt++;
		account.us.cardDeckPool = param.cardDeckPool;
		account.player.equippedItems = new List<long>(param.itemNos);
		Entity.MissionRoom missionRoom = new Entity.MissionRoom();
		missionRoom.missionId = record.id;
		missionRoom.cmCeilings = new int[4];
		missionRoom.strangers = MissionStrangers(account, param.reqStrangers);
		account.us.missionRoom = result.room = missionRoom;
		room = new BattleMissionRoom { record = record };
		_battleMissionRooms[account] = room;
		result.dungeonMissionRewardIdx = BattleMissionDraw(room);
		result.dungeonMissionRewards = room.rewards;
		result.uc.dungeonMissionCnt = Changed(1, today.cnt);
		return JsonWriter.Serialize(result);
	}

	// draws one of the five rewards (special, normal, evade, recovery, steal): its index is the slot pattern the
	// reward spin shows
	static int BattleMissionDraw(BattleMissionRoom room)
	{
		int idx = _battleMissionRandom.Next(5);
		Entity.RewardQuantity[] rewards =
		{
			Reward(CommonDefine.RewardType.Item, room.record.cards[0], 1),
			Reward(CommonDefine.RewardType.Money, 0, 300),
			Reward(CommonDefine.RewardType.GachaTicket, 0, 1),
			Reward(CommonDefine.RewardType.Money, 0, 100),
			Reward(CommonDefine.RewardType.Money, 0, Load<DungenRewardDbData>("DungeonRewardDb").Find(r => r.id == room.record.id).value5)
		};
		room.rewards = new List<Entity.RewardQuantity> { rewards[idx] };
		return idx;
	}

	// "missionRoom/reward": isOnceMore takes the EC for a second reward, drawn and given at once; otherwise the reward
	// drawn at begin is given (once)
	static string BattleMissionReward(Account account, Entity.DungeonMissionRewardParam param, ref int status)
	{
		BattleMissionRoom room;
		if (!_battleMissionRooms.TryGetValue(account, out room) || room.record.id != param.missionId)
		{
			return Error(ErrorDefine.CONDITION_NOT_MATCH, "missionRoom/reward", ref status);
		}
		Entity.DungeonMissionRewardResult result = new Entity.DungeonMissionRewardResult();
		result.uc = new Entity.UnifiedChanged();
		if (param.isOnceMore)
		{
			if (room.onceMore)
			{
				return Error(ErrorDefine.ALREADY_RECEIVE_REWARD_AGAIN, "missionRoom/reward", ref status);
			}
			if (account.player.ec < BattleMissionOnceMoreEc)
			{
				return Error(ErrorDefine.NOT_ENOUGH_EC, "missionRoom/reward", ref status);
			}
			account.player.ec -= BattleMissionOnceMoreEc;
			result.uc.ec = Changed(-BattleMissionOnceMoreEc, account.player.ec);
			List<Entity.RewardQuantity> first = room.rewards;
			result.dungeonMissionRewardIdx = BattleMissionDraw(room);
			result.dungeonMissionRewards = room.rewards;
			room.rewards.ForEach(r => GiveReward(account, r, result.uc));
			room.rewards = first;
			room.onceMore = true;
		}
		else if (!room.rewarded)
		{
			room.rewards.ForEach(r => GiveReward(account, r, result.uc));
			room.rewarded = true;
		}
		return JsonWriter.Serialize(result);
	}

	// "missionRoom/end" and "missionRoom/cancel" of a battle mission: the room closes as any mission's; a cleared one
	// that completes the mission's repeat count brings its card
	static string BattleMissionEnd(Account account, Entity.EndMissionParam param, ref int status)
	{
		MissionRecord record = _battleMissionRooms[account].record;
		_battleMissionRooms.Remove(account);
		string answer = MissionEnd(account, param, ref status);
		Entity.Mission mission = MissionOf(account, record);
		if (param == null || param.isCancel || status != 200 || mission.repeat % record.repeat != 0)
		{
			return answer;
		}
		Entity.UnifiedChanged uc = JsonReader.Deserialize<Entity.UnifiedChanged>(answer);
		uc.createdItems.kaizinCards.Add(NewKaizinCard(account, record.cards[0]));
		return JsonWriter.Serialize(uc);
	}
}
