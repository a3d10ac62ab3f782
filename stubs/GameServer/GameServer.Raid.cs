// Stands in for the game's server: raid rooms (the lobby, entering a room, checkout, rewards, the raid ranking board),
// the rail battle met in a mission (it opens the room others join) and the collection event Home shows.
using System;
using System.Collections.Generic;
using JsonFx.Json;

public static partial class GameServer
{
	const int RaidEventNo = 3001;
	const int RaidEventResId = 5001;

	class RaidRoom
	{
		public Entity.RaidRoomStatus status;
		public int railBattleId;
		public List<long> rewarded = new List<long>();
	}

	static readonly List<RaidRoom> _raidRooms = new List<RaidRoom>();
	static readonly Dictionary<long, RaidRoom> _railBattles = new Dictionary<long, RaidRoom>();

	// the server's own player Ryu has met a rail battle in a mission and hit its boss once: its room is open for others to join
	static void RaidResidents()
	{
		_raidRooms.Clear();
		_railBattles.Clear();
		_collectionPnts.Clear();
		Account ryu = _accounts[CommonDefine.AccountIdType.NORM + ":Ryu"];
		int status = 200;
		RaidRailBegin(ryu, ref status);
		Entity.EndRailBattleParam end = new Entity.EndRailBattleParam();
		end.dmg = 100;
		end.turns = 3;
		RaidRailEnd(ryu, end, ref status);
	}

	static RaidRoom RaidOpen(Account finder, int railBattleId)
	{
		RaidDbRecord raid = Load<RaidDbRecord>("RaidDb")[0];
		EnemyRecord enemy = Load<EnemyRecord>("EnemyDb").Find(e => e.id == raid.enemyId);
		RaidRoom room = new RaidRoom();
		room.railBattleId = railBattleId;
		Entity.RaidRoomStatus s = room.status = new Entity.RaidRoomStatus();
		s.id = _raidRooms.Count + 1;
		s.raidType = raid.raidType;
		s.raidId = raid.id;
		s.raidName = raid.defaultName;
		s.enemyId = raid.enemyId;
		s.ctime = Now();
		s.duration = raid.duration * 60000L;
		s.openState = CommonDefine.RaidOpenState.Opened;
		s.atk = enemy.atkPower;
		s.currGuts = s.maxGuts = enemy.guts;
		s.lv = 1;
		s.finderName = finder.player.name;
		s.finderId = finder.playerId;
		s.firstAttackerName = s.finalAttackerName = string.Empty;
		s.maxPlayerCnt = 30;
		s.playerRecords = new List<Entity.RaidPlayerRecord>();
		s.kaizinCardCnts = new List<int>();
		s.partsCardCnts = new List<int>();
		_raidRooms.Add(room);
		return room;
	}

	// a room closes when its boss falls or its time runs out
	static RaidRoom RaidRoomOf(long id)
	{
		RaidRoom room = _raidRooms.Find(r => r.status.id == id);
		if (room != null && room.status.openState == CommonDefine.RaidOpenState.Opened && Now() > room.status.ctime + room.status.duration)
		{
			RaidClose(room, CommonDefine.RaidCloseReasonType.TimeExpired);
		}
		return room;
	}

	static void RaidClose(RaidRoom room, int reason)
	{
		room.status.openState = CommonDefine.RaidOpenState.Closed;
		room.status.closeReason = reason;
		room.status.etime = Now();
	}

	static Entity.RaidPlayerRecord RaiderOf(RaidRoom room, long playerId)
	{
		return room.status.playerRecords.Find(r => r.playerId == playerId);
	}

	static bool RaidHasReward(RaidRoom room, long playerId)
	{
		Entity.RaidPlayerRecord raider = RaiderOf(room, playerId);
		return room.status.openState == CommonDefine.RaidOpenState.Closed && room.status.closeReason == CommonDefine.RaidCloseReasonType.BossDead
			&& raider != null && raider.dmg > 0 && !room.rewarded.Contains(playerId);
	}

	// the rooms a player sees: the open ones and the closed ones it fought in
	static List<RaidRoom> RaidRoomsOf(Account account)
	{
		return _raidRooms.FindAll(r => RaidRoomOf(r.status.id).status.openState == CommonDefine.RaidOpenState.Opened || RaiderOf(r, account.playerId) != null);
	}

	static int RaidCount(Account account)
	{
		return RaidRoomsOf(account).FindAll(r => r.status.openState == CommonDefine.RaidOpenState.Opened).Count;
	}

	static void RaidAgitStatus(Account account, Entity.AgitStatus agit)
	{
		if (account.player == null)
		{
			return;
		}
		agit.raidCnt = RaidCount(account);
		account.us.events.RemoveAll(e => e.eventNo == RaidEventNo);
		Entity.LiveEventScrap scrap = new Entity.LiveEventScrap();
		scrap.eventType = CommonDefine.LiveEventType.ItemCollection;
		scrap.eventNo = RaidEventNo;
		scrap.resId = RaidEventResId;
		scrap.webUri = string.Empty;
		scrap.beginTime = WeekBegin();
		scrap.endTime = WeekBegin() + 7 * 86400000L;
		account.us.events.Add(scrap);
		agit.itemCollectionEventNo = RaidEventNo;
		agit.itemCollectionPnt = RaidCollectionPnt(account);
	}

	static int RaidCollectionPnt(Account account)
	{
		int pnt;
		_collectionPnts.TryGetValue(account.playerId, out pnt);
		return pnt;
	}

	static string RaidRoomAnswer(string path, ref int status)
	{
		string[] parts = path.Split('/');
		RaidRoom room = parts.Length == 4 && parts[3] == "get" ? RaidRoomOf(long.Parse(parts[2])) : null;
		return room == null ? Error(ErrorDefine.INVALID_RAID_ROOM_ID, path, ref status) : JsonWriter.Serialize(room.status);
	}

	static string RaidAnswer(Account account, string path, string body, ref int status)
	{
		switch (path)
		{
			case "raidRooms/lobbyStatus": return JsonWriter.Serialize(RaidLobby(account));
			case "raidRooms/getAllRewards": return RaidAllRewards(account, ref status);
			case "liveEvent/railBattle/getWorldRankingBoard": return JsonWriter.Serialize(RaidRankingBoard(account, JsonReader.Deserialize<Entity.GetRankingBoardParam>(body)));
			case "railBattle/begin": return RaidRailBegin(account, ref status);
			case "railBattle/end": return RaidRailEnd(account, JsonReader.Deserialize<Entity.EndRailBattleParam>(body), ref status);
		}
		string[] parts = path.Split('/');
		long id;
		RaidRoom room = parts.Length == 3 && long.TryParse(parts[1], out id) ? RaidRoomOf(id) : null;
		if (room == null)
		{
			return Error(ErrorDefine.INVALID_RAID_ROOM_ID, path, ref status);
		}
		switch (parts[2])
		{
			case "enter3": return RaidEnter(account, room, JsonReader.Deserialize<Entity.EnterRaidRoomParam>(body), ref status);
			case "checkout": return RaidCheckout(account, room, JsonReader.Deserialize<Entity.RaidCheckoutParam>(body), ref status);
			case "getRewards":
				if (!RaidHasReward(room, account.playerId))
				{
					return Error(room.rewarded.Contains(account.playerId) ? ErrorDefine.RAID_ROOM_GOT_REWARDS_ALREADY : ErrorDefine.RAID_ROOM_NOT_CLOSED, path, ref status);
				}
				Entity.UnifiedChanged uc = new Entity.UnifiedChanged();
				RaidReward(account, room, uc);
				return JsonWriter.Serialize(uc);
		}
		return Error(ErrorDefine.NOT_IMPLEMENTED, path, ref status);
	}

	static Entity.RaidLobbyStatus RaidLobby(Account account)
	{
		Entity.RaidLobbyStatus lobby = new Entity.RaidLobbyStatus();
		lobby.rooms = new List<Entity.RaidRoomBrief2>();
		foreach (RaidRoom room in RaidRoomsOf(account))
		{
			Entity.RaidRoomStatus s = room.status;
			Entity.RaidPlayerRecord raider = RaiderOf(room, account.playerId);
			Entity.RaidRoomBrief2 brief = new Entity.RaidRoomBrief2();
			brief.raidType = s.raidType;
			brief.railBattleId = room.railBattleId;
			brief.enemyId = s.enemyId;
			brief.raidId = s.raidId;
			brief.openState = s.openState;
			brief.closeReason = s.closeReason;
			brief.roomId = s.id;
			brief.joined = raider != null ? 1 : 0;
			brief.dmg = raider != null ? raider.dmg : 0;
			brief.currGuts = s.currGuts;
			brief.maxGuts = s.maxGuts;
			brief.atk = s.atk;
			brief.lv = s.lv;
			brief.raidName = s.raidName;
			brief.finderName = s.finderName;
			brief.finderMsg = string.Empty;
			brief.turnCnt = s.turnCnt;
			brief.ctime = s.ctime;
			brief.duration = (int)s.duration;
			brief.etime = s.etime;
			brief.maxPlayerCnt = s.maxPlayerCnt;
			brief.playerCnt = s.playerCnt;
			brief.kaizinCardCnts = s.kaizinCardCnts;
			brief.partsCardCnts = s.partsCardCnts;
			brief.coinCnt = s.coinCnt;
			brief.hasRewards = RaidHasReward(room, account.playerId);
			lobby.hasRewards |= brief.hasRewards;
			lobby.rooms.Add(brief);
		}
		lobby.eventStatus = new Entity.LiveEventStatus();
		lobby.eventStatus.eventResId = RaidEventResId;
		lobby.eventStatus.openState = (int)Entity.EventOpenState.Opened;
		lobby.eventStatus.beginTime = WeekBegin();
		lobby.eventStatus.endTime = WeekBegin() + 7 * 86400000L;
		lobby.eventStatus.rewardsDescWebUri = string.Empty;
		lobby.eventStatus.rankingStatus = new Entity.MyRankingStatus();
		lobby.eventStatus.rankingStatus.subEventCaption = string.Empty;
		List<Account> board = RaidBoard();
		lobby.eventStatus.rankingStatus.worldRanking = lobby.eventStatus.rankingStatus.groupRanking = board.IndexOf(account);
		lobby.eventStatus.rankingStatus.score = RaidScore(account.playerId);
		lobby.timeSyncValues = new Entity.TimeSyncValues();
		lobby.timeSyncValues.serverClock = Now();
		return lobby;
	}

	// entering spends the raid's battle energy and takes the deck the player fights with
	static string RaidEnter(Account account, RaidRoom room, Entity.EnterRaidRoomParam param, ref int status)
	{
		Entity.EnterRaidRoomResult result = new Entity.EnterRaidRoomResult();
		result.raidRoomId = (int)room.status.id;
		result.uc = new Entity.UnifiedChanged();
		Entity.RaidPlayerRecord raider = RaiderOf(room, account.playerId);
		if (room.status.openState != CommonDefine.RaidOpenState.Opened)
		{
			result.error = 1;
			return JsonWriter.Serialize(result);
		}
		if (raider == null && room.status.playerCnt >= room.status.maxPlayerCnt)
		{
			result.error = 2;
			return JsonWriter.Serialize(result);
		}
		int cost = Load<RaidDbRecord>("RaidDb").Find(r => r.id == room.status.raidId).reqEnergy;
		if (account.player.battleEnergy < cost)
		{
			return Error(ErrorDefine.NOT_ENOUGH_ENERGY, "battle energy", ref status);
		}
		if (raider == null)
		{
			raider = RaidJoin(account, room);
		}
		raider.battleCnt++;
		result.uc = RaidSpend(account, cost, param.cardDeckPool, param.itemNos);
		result.usedEnergy = cost;
		result.finalEnergy = account.player.battleEnergy;
		result.finalMoney = account.player.money;
		result.kaizinCardCnts = new List<int>();
		result.partsCardCnts = new List<int>();
		result.helpers = new List<Entity.BattlePlayer>();
		return JsonWriter.Serialize(result);
	}

	static Entity.RaidPlayerRecord RaidJoin(Account account, RaidRoom room)
	{
		Entity.RaidPlayerRecord raider = new Entity.RaidPlayerRecord();
		raider.playerName = account.player.name;
		raider.playerId = account.playerId;
		raider.lv = account.player.lv;
		raider.leaderId = Load<LeaderRecord>("LeaderDb").Find(r => r.kaizinTypeId == account.player.kaizinType).id;
		raider.costumeId = account.player.costumeId;
		raider.agitId = account.player.agitId;
		raider.countryCode = account.player.countryCode;
		raider.rewardGoals = new List<int>();
		room.status.playerRecords.Add(raider);
		room.status.playerCnt++;
		return raider;
	}

	static Entity.UnifiedChanged RaidSpend(Account account, int cost, Entity.CardDeckPool pool, long[] itemNos)
	{
		account.us.cardDeckPool = pool ?? account.us.cardDeckPool;
		account.player.equippedItems = itemNos == null ? account.player.equippedItems : new List<long>(itemNos);
		account.player.battleEnergy -= cost;
		account.player.battleEnergyRefTime = Now();
		Entity.UnifiedChanged uc = new Entity.UnifiedChanged();
		uc.battleEnergy = new Entity.TimedIntChanged();
		uc.battleEnergy.delta = -cost;
		uc.battleEnergy.now = account.player.battleEnergy;
		uc.battleEnergy.refTime = account.player.battleEnergyRefTime;
		return uc;
	}

	// the damage dealt comes off the boss; the coins taken in the battle are paid, a win adds collection event points; the last blow closes the room
	static string RaidCheckout(Account account, RaidRoom room, Entity.RaidCheckoutParam param, ref int status)
	{
		Entity.RaidPlayerRecord raider = RaiderOf(room, account.playerId);
		if (raider == null)
		{
			return Error(ErrorDefine.INVALID_REQUEST_PARAM, "not in the room", ref status);
		}
		Entity.RaidCheckoutResult result = new Entity.RaidCheckoutResult();
		RaidHit(account, room, param.dmg, param.turnCnt);
		room.status.coinCnt += param.coinCnt;
		account.player.money += param.coinCnt;
		result.rewards = new Entity.UnifiedChanged();
		result.rewards.money = new Entity.LongChanged();
		result.rewards.money.delta = param.coinCnt;
		result.rewards.money.now = account.player.money;
		result.rewards.itemCollectionPnt = CollectionPoints(account, param.winType == 1 ? CollectionPntPerWin : 0);
		result.roomStatus = room.status;
		result.raidCnt = RaidCount(account);
		return JsonWriter.Serialize(result);
	}

	static void RaidHit(Account account, RaidRoom room, long dmg, int turns)
	{
		Entity.RaidRoomStatus s = room.status;
		Entity.RaidPlayerRecord raider = RaiderOf(room, account.playerId);
		int hit = s.openState == CommonDefine.RaidOpenState.Opened ? (int)Math.Max(0, Math.Min(dmg, s.currGuts)) : 0;
		if (hit > 0 && s.firstAttackerName.Length == 0)
		{
			s.firstAttackerName = account.player.name;
		}
		s.currGuts -= hit;
		raider.dmg += hit;
		s.turnCnt += turns;
		if (hit > 0 && s.currGuts == 0)
		{
			s.finalAttackerName = account.player.name;
			RaidClose(room, CommonDefine.RaidCloseReasonType.BossDead);
		}
	}

	// a fallen boss's reward to each raider who hit it: the raid's card and money of the damage dealt
	static void RaidReward(Account account, RaidRoom room, Entity.UnifiedChanged uc)
	{
		room.rewarded.Add(account.playerId);
		RaidDbRecord raid = Load<RaidDbRecord>("RaidDb").Find(r => r.id == room.status.raidId);
		if (uc.createdItems == null)
		{
			uc.createdItems = new Entity.UnifiedItems();
			uc.createdItems.kaizinCards = new List<Entity.KaizinCard>();
			uc.money = new Entity.LongChanged();
		}
		uc.createdItems.kaizinCards.Add(NewKaizinCard(account, raid.kcardDrop[0].items[0]));
		int dmg = RaiderOf(room, account.playerId).dmg;
		account.player.money += dmg;
		uc.money.delta += dmg;
		uc.money.now = account.player.money;
	}

	static string RaidAllRewards(Account account, ref int status)
	{
		Entity.GetAllRaidRewardsResult result = new Entity.GetAllRaidRewardsResult();
		result.checkedRooms = new List<long>();
		result.uc = new Entity.UnifiedChanged();
		foreach (RaidRoom room in RaidRoomsOf(account).FindAll(r => RaidHasReward(r, account.playerId)))
		{
			RaidReward(account, room, result.uc);
			result.checkedRooms.Add(room.status.id);
		}
		return result.checkedRooms.Count == 0 ? Error(ErrorDefine.RAID_ROOM_NOT_CLOSED, "no rewards", ref status) : JsonWriter.Serialize(result);
	}

	static int RaidScore(long playerId)
	{
		int score = 0;
		foreach (RaidRoom room in _raidRooms)
		{
			Entity.RaidPlayerRecord raider = RaiderOf(room, playerId);
			score += raider == null ? 0 : raider.dmg;
		}
		return score;
	}

	// players who have hit a raid boss, the most damage first
	static List<Account> RaidBoard()
	{
		List<Account> board = new List<Account>();
		foreach (Account a in _players.Values)
		{
			if (a.player != null && RaidScore(a.playerId) > 0)
			{
				board.Add(a);
			}
		}
		board.Sort((x, y) => RaidScore(y.playerId).CompareTo(RaidScore(x.playerId)));
		return board;
	}

	static List<Entity.RankingBoardItem> RaidRankingBoard(Account account, Entity.GetRankingBoardParam param)
	{
		return RankingBoard(RaidBoard(), 10, param, a => RaidScore(a.playerId));
	}

	// the rail battle met in a mission opens a raid room of the player's own, which others then join; meeting it costs no battle energy
	static string RaidRailBegin(Account account, ref int status)
	{
		RaildBattleDbRecord rail = Load<RaildBattleDbRecord>("RailBattleDb")[0];
		RaidRoom room = RaidOpen(account, rail.id);
		RaidJoin(account, room).battleCnt++;
		_railBattles[account.playerId] = room;
		Entity.BeginRailBattleResult result = new Entity.BeginRailBattleResult();
		result.railBattleId = rail.id;
		result.enemyId = room.status.enemyId;
		result.lv = room.status.lv;
		result.maxHp = room.status.maxGuts;
		result.hp = room.status.currGuts;
		result.atk = room.status.atk;
		result.helpers = new List<Entity.BattlePlayer>();
		result.uc = new Entity.UnifiedChanged();
		return JsonWriter.Serialize(result);
	}

	static string RaidRailEnd(Account account, Entity.EndRailBattleParam param, ref int status)
	{
		RaidRoom room;
		if (!_railBattles.TryGetValue(account.playerId, out room))
		{
			return Error(ErrorDefine.INVALID_REQUEST_PARAM, "no rail battle", ref status);
		}
		_railBattles.Remove(account.playerId);
		RaidHit(account, room, param.dmg, param.turns);
		Entity.EndRailBattleResult result = new Entity.EndRailBattleResult();
		result.hp = room.status.currGuts;
		result.uc = new Entity.UnifiedChanged();
		result.raidCnt = RaidCount(account);
		return JsonWriter.Serialize(result);
	}
}
