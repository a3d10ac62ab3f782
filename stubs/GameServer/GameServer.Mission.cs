// Stands in for the game's server: mission areas, mission rooms (slot machine missions) and the battles inside them.
using System.Collections.Generic;
using System.Text.RegularExpressions;
using JsonFx.Json;

public static partial class GameServer
{
	// the development constants the agit status carries: the third reel turns at its usual speed
	const string MissionClientConstants = "{\"alwayActiveSkill\":0,\"thirdReelSpeedMultiple\":1.0}";

	// the players whose last mission room closed with an end: the client posts a cleared mission's end twice
	static readonly HashSet<Account> _missionsEnded = new HashSet<Account>();

	// "missionAreas/{area}/get" and "missionAreas/{mission}/unlock"
	static string MissionAreaAnswer(Account account, string path, ref int status)
	{
		Match m = Regex.Match(path, @"^missionAreas/(\d+)/(get|unlock)$");
		if (!m.Success)
		{
			return Error(ErrorDefine.NOT_IMPLEMENTED, path, ref status);
		}
		int id = int.Parse(m.Groups[1].Value);
		if (m.Groups[2].Value == "get")
		{
			Entity.MissionArea area = MissionAreaOf(account, id);
			return (area == null) ? Error(ErrorDefine.ELEMENT_NOT_FOUND, path, ref status) : JsonWriter.Serialize(area);
		}
		MissionRecord record = Load<MissionRecord>("MissionDb").Find(r => r.id == id);
		if (record == null || record.reqTickets <= 0)
		{
			return Error(ErrorDefine.INVALID_PARAM, path, ref status);
		}
		Entity.Mission mission = MissionOf(account, record);
		if (!mission.locked)
		{
			return Error(ErrorDefine.DUPLICATED_ACTION, path, ref status);
		}
		if (account.player.hiramekiPnt < record.reqTickets)
		{
			return Error(ErrorDefine.CONDITION_NOT_MATCH, path, ref status);
		}
		account.player.hiramekiPnt -= record.reqTickets;
		mission.locked = false;
		Entity.UnifiedChanged uc = new Entity.UnifiedChanged();
		uc.hiramekiPnt = new Entity.IntChanged { delta = -record.reqTickets, now = account.player.hiramekiPnt };
		uc.missionStages = new List<Entity.MissionStage> { MissionStageOf(account, record.stageId) };
		return JsonWriter.Serialize(uc);
	}

	// the player's progress in an area, kept with the unified status' area heads; null for an unknown area
	static Entity.MissionArea MissionAreaOf(Account account, int areaId)
	{
		Entity.MissionArea area = account.us.missionAreaHeads.Find(a => a.id == areaId);
		AreaRecord record = (area == null) ? Load<AreaRecord>("MissionAreaDb").Find(r => r.id == areaId) : null;
		if (record != null)
		{
			area = new Entity.MissionArea();
			area.id = areaId;
			area.heroes = new List<int>(new int[record.heroes.Count]);
			area.stages = new List<Entity.MissionStage>();
			account.us.missionAreaHeads.Add(area);
		}
		return area;
	}

	static Entity.MissionStage MissionStageOf(Account account, int stageId)
	{
		Entity.MissionArea area = MissionAreaOf(account, stageId / 100000 * 100000);
		Entity.MissionStage stage = area.stages.Find(s => s.id == stageId);
		if (stage == null)
		{
			stage = new Entity.MissionStage();
			stage.id = stageId;
			stage.cards = new List<int>(new int[Load<StageRecord>("MissionStageDb").Find(r => r.id == stageId).cards.Count]);
			stage.missions = new List<Entity.Mission>();
			area.stages.Add(stage);
		}
		return stage;
	}

	static Entity.Mission MissionOf(Account account, MissionRecord record)
	{
		Entity.MissionStage stage = MissionStageOf(account, record.stageId);
		Entity.Mission mission = stage.missions.Find(x => x.id == record.id);
		if (mission == null)
		{
			mission = new Entity.Mission();
			mission.id = record.id;
			mission.locked = record.reqTickets > 0;
			mission.lv = -1;
			mission.cards = new List<int>(new int[(record.cards == null) ? 0 : record.cards.Count]);
			stage.missions.Add(mission);
		}
		return mission;
	}

	// "missionRoom/begin": a room for the mission at a level the player has opened, its energy taken
	static string MissionBegin(Account account, Entity.CreateMissionParam param, ref int status)
	{
		MissionRecord record = Load<MissionRecord>("MissionDb").Find(r => r.id == param.missionId);
		if (record == null || param.lv < 0 || param.lv > 2)
		{
			return Error(ErrorDefine.INVALID_PARAM, "missionRoom/begin", ref status);
		}
		Entity.Mission mission = MissionOf(account, record);
		if (mission.locked || param.lv > mission.lv + 1)
		{
			return Error(ErrorDefine.CONDITION_NOT_MATCH, "missionRoom/begin", ref status);
		}
		Entity.Player player = account.player;
		int energy = MissionEnergy(account, record);
		if (player.energy < energy)
		{
			return Error(ErrorDefine.NOT_ENOUGH_ENERGY, "missionRoom/begin", ref status);
		}
		player.energy -= energy;
		player.energyRefTime = Now();
		account.us.cardDeckPool = param.cardDeckPool;
		account.player.equippedItems = new List<long>(param.itemNos);
		Entity.MissionRoom room = new Entity.MissionRoom();
		room.missionId = record.id;
		room.level = param.lv;
		room.conquestValue = record.conquestValueList[param.lv];
		room.cmCeilings = new int[4];
		room.strangers = MissionStrangers(account, param.reqStrangers);
		room.raidCnt = RaidCount(account);
		account.us.missionRoom = room;
		Entity.BeginMissionResult result = new Entity.BeginMissionResult();
		result.room = room;
		result.uc = new Entity.UnifiedChanged();
		result.uc.energy = new Entity.TimedIntChanged { delta = -energy, now = player.energy, refTime = player.energyRefTime };
		result.dungeonMissionRewards = new List<Entity.RewardQuantity>();
		return JsonWriter.Serialize(result);
	}

	// the energy a mission takes at the player's level: boss and sub-boss missions their own
	static int MissionEnergy(Account account, MissionRecord record)
	{
		List<int> energies = Load<LevelDataDb>("LevelDb").Find(r => r.id == account.player.lv).reqMissionEnergy;
		return energies[(record.missionType == (int)MissionType.Boss || record.missionType == (int)MissionType.SubBoss) ? 1 : 0];
	}

	// "missionRoom/end" and "missionRoom/cancel": the room closes; an end brings the mission's takings home
	static string MissionEnd(Account account, Entity.EndMissionParam param, ref int status)
	{
		Entity.MissionRoom room = account.us.missionRoom;
		if (room == null)
		{
			return _missionsEnded.Contains(account) ? "{}" : Error(ErrorDefine.CONDITION_NOT_MATCH, "missionRoom/end", ref status);
		}
		account.us.missionRoom = null;
		Entity.UnifiedChanged uc = new Entity.UnifiedChanged();
		if (param == null || param.isCancel)
		{
			_missionsEnded.Remove(account);
			return JsonWriter.Serialize(uc);
		}
		_missionsEnded.Add(account);
		Entity.Player player = account.player;
		player.money += param.money;
		player.exp += param.exp;
		uc.money = new Entity.LongChanged { delta = param.money, now = player.money };
		uc.exp = Changed(param.exp, player.exp);
		// the cards, parts and clear items the mission brought, one each
		foreach (int itemId in param.items)
		{
			GiveItems(account, new Entity.RewardQuantity { id = itemId, cnt = 1 }, uc);
		}
		MissionRecord record = Load<MissionRecord>("MissionDb").Find(r => r.id == room.missionId);
		Entity.Mission mission = MissionOf(account, record);
		BattleBossEnd(account, record, param, uc);
		mission.repeat++;
		mission.lv = System.Math.Max(mission.lv, System.Math.Min(param.level, room.level));
		mission.score = System.Math.Max(mission.score, param.score);
		Entity.MissionStage stage = MissionStageOf(account, record.stageId);
		stage.score = 0;
		stage.missions.ForEach(x => stage.score += x.score);
		uc.missionStages = new List<Entity.MissionStage> { stage };
		return JsonWriter.Serialize(uc);
	}

	// "giveReward": what a mission pays back (resurrection takes energy: a negative amount)
	static string MissionGiveReward(Account account, Entity.GiveRewardParam param, ref int status)
	{
		Entity.Player player = account.player;
		if (player.energy + param.energy < 0)
		{
			return Error(ErrorDefine.NOT_ENOUGH_ENERGY, "giveReward", ref status);
		}
		player.energy += param.energy;
		player.exp += param.exp;
		player.money += param.money;
		return "{}";
	}

	// other players, for a mission's chance encounters
	static List<Entity.FriendInfo> MissionStrangers(Account account, int count)
	{
		List<Entity.FriendInfo> strangers = new List<Entity.FriendInfo>();
		foreach (Account other in _players.Values)
		{
			if (strangers.Count < count && other != account && other.player != null && !account.us.friends.Exists(f => f.playerId == other.playerId))
			{
				Entity.Player p = other.player;
				strangers.Add(new Entity.FriendInfo { playerId = p.id, name = p.name, lv = p.lv, kaizinType = p.kaizinType, costumeId = p.costumeId, agitId = p.agitId, greeting = p.greeting, countryCode = p.countryCode });
			}
		}
		return strangers;
	}

	// "miscBattle/begin": a battle inside the mission room, with up to helperCnt friends to help
	static string MissionBattleBegin(Account account, Entity.BeginMiscBattleParam param, ref int status)
	{
		if (account.us.missionRoom == null)
		{
			return Error(ErrorDefine.CONDITION_NOT_MATCH, "miscBattle/begin", ref status);
		}
		Entity.BeginMiscBattleResult result = new Entity.BeginMiscBattleResult();
		result.uc = new Entity.UnifiedChanged();
		result.helpers = new List<Entity.BattlePlayer>();
		foreach (Entity.FriendInfo friend in account.us.friends)
		{
			Account helper;
			if (result.helpers.Count < param.helperCnt && _players.TryGetValue(friend.playerId, out helper) && helper.player != null)
			{
				result.helpers.Add(PvpBattlePlayer(helper));
			}
		}
		return JsonWriter.Serialize(result);
	}

	// "doAllOutAttack": the attack spends all the battle energy left
	static string MissionAllOutAttack(Account account, ref int status)
	{
		Entity.Player player = account.player;
		if (player.battleEnergy <= 0)
		{
			return Error(ErrorDefine.CONDITION_NOT_MATCH, "doAllOutAttack", ref status);
		}
		Entity.UnifiedChanged uc = new Entity.UnifiedChanged();
		uc.battleEnergy = new Entity.TimedIntChanged { delta = -player.battleEnergy, now = 0, refTime = player.battleEnergyRefTime = Now() };
		player.battleEnergy = 0;
		return JsonWriter.Serialize(uc);
	}
}
