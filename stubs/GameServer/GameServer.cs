// Stands in for the game's server: answers the client's REST calls over HTTP on 127.0.0.1, state in memory.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using JsonFx.Json;

public static partial class GameServer
{
	class Account
	{
		public string accountId;
		public int idType;
		public long playerId;
		public string authKey;
		public string passwd;
		public Entity.Player player;
		public Entity.UnifiedStatus us;
	}

	static readonly object _lock = new object();
	static HttpListener _listener;
	static string _url;
	static string _dbDir;
	static readonly Dictionary<string, Account> _accounts = new Dictionary<string, Account>();
	static readonly Dictionary<long, Account> _players = new Dictionary<long, Account>();
	static long _nextPlayerId = 1000;

	public static void Main(string[] args)
	{
		Start(args.Length > 0 ? int.Parse(args[0]) : 18080);
		Console.WriteLine("game server stand-in at " + _url + " (Enter stops it)");
		Console.ReadLine();
		Stop();
	}

	public static void Start(int port)
	{
		_url = "http://127.0.0.1:" + port;
		_dbDir = FindDbDir();
		PvpResidents();
		RaidResidents();
		_listener = new HttpListener();
		_listener.Prefixes.Add(_url + "/");
		_listener.Start();
		new Thread(Loop) { IsBackground = true }.Start();
	}

	public static void Stop()
	{
		lock (_lock)
		{
			if (_listener != null)
			{
				_listener.Close();
			}
			_accounts.Clear();
			_players.Clear();
		}
	}

	static string FindDbDir()
	{
		foreach (string start in new[] { Directory.GetCurrentDirectory(), AppContext.BaseDirectory })
		{
			for (DirectoryInfo d = new DirectoryInfo(start); d != null; d = d.Parent)
			{
				string dir = Path.Combine(d.FullName, "game", "Resources", "Db");
				if (Directory.Exists(dir))
				{
					return dir;
				}
			}
		}
		throw new DirectoryNotFoundException("game/Resources/Db");
	}

	static void Loop()
	{
		while (_listener.IsListening)
		{
			HttpListenerContext ctx;
			try { ctx = _listener.GetContext(); }
			catch (Exception) { return; }
			string body = new StreamReader(ctx.Request.InputStream, Encoding.UTF8).ReadToEnd();
			int status = 200;
			string reply;
			try
			{
				lock (_lock) { reply = Answer(ctx.Request.Url.AbsolutePath, body, ref status); }
			}
			catch (Exception e)
			{
				reply = Error(ErrorDefine.UNHANDLED_EXCEPTION, e.Message, ref status);
			}
			byte[] bytes = Encoding.UTF8.GetBytes(reply);
			ctx.Response.StatusCode = status;
			ctx.Response.ContentType = "application/json";
			ctx.Response.OutputStream.Write(bytes, 0, bytes.Length);
			ctx.Response.Close();
		}
	}

	static string Error(ErrorDefine.ServerError serverError, string description, ref int status)
	{
		status = 290;
		Entity.ServerErrorData error = new Entity.ServerErrorData();
		error.code = serverError._code;
		error.codeName = serverError._capId;
		error.description = description;
		error.stackTrace = string.Empty;
		return JsonWriter.Serialize(error);
	}

	class AuthParam
	{
		public string _auth_;
	}

	static string Answer(string path, string body, ref int status)
	{
		switch (path)
		{
			case "/version/check2": return JsonWriter.Serialize(CheckVersion());
			case "/front/login": return JsonWriter.Serialize(Login(JsonReader.Deserialize<Entity.LoginParam>(body)));
			case "/front/createAccount": return JsonWriter.Serialize(CreateAccount(JsonReader.Deserialize<Entity.CreateAccountParam>(body)));
			case "/front/createPlayer": return JsonWriter.Serialize(CreatePlayer(JsonReader.Deserialize<Entity.CreatePlayerParam>(body)));
			case string battlePlayer when battlePlayer.StartsWith("/battlePlayers/"): return PvpBattlePlayerAnswer(battlePlayer);
			case string raidRoom when raidRoom.StartsWith("/raidRooms/"): return RaidRoomAnswer(raidRoom, ref status);
		}
		Match m = Regex.Match(path, @"^/players/(\d+)/(.+)$");
		if (!m.Success)
		{
			return Error(ErrorDefine.NOT_IMPLEMENTED, path, ref status);
		}
		Account account;
		if (!_players.TryGetValue(long.Parse(m.Groups[1].Value), out account))
		{
			return Error(ErrorDefine.PLAYER_NOT_FOUND, path, ref status);
		}
		if (JsonReader.Deserialize<AuthParam>(body)._auth_ != account.authKey)
		{
			return Error(ErrorDefine.AUTH_FAIL, path, ref status);
		}
		switch (m.Groups[2].Value)
		{
			case "agitStatus/get": return JsonWriter.Serialize(NewAgitStatus(account));
			case "dnaSets/get": return JsonWriter.Serialize(account.us.dnaSets);
			case "findDnaPlayers": return JsonWriter.Serialize(PvpFindDnaPlayers(account, JsonReader.Deserialize<Entity.FindDnaPlayersParam>(body)));
			case "strikeBattle/begin2": return PvpBeginStrike(account, body, ref status);
			case "strikeBattle/end2": return PvpEndStrike(account, body, ref status);
			case "liveEvent/rankingBattle/getEventStatus": return JsonWriter.Serialize(PvpRankingStatus(account));
			case "liveEvent/rankingBattle/getWorldRankingBoard": return JsonWriter.Serialize(PvpRankingBoard(JsonReader.Deserialize<Entity.GetRankingBoardParam>(body)));
			case "rankingBattle/begin": return PvpBeginRanking(account, body, ref status);
			case "rankingBattle/end": return PvpEndRanking(account, body, ref status);
			case "gacha/getGachaHomeInfo": return JsonWriter.Serialize(GachaHomeInfo(account));
			case "gacha/playFreeGacha": return FreeGacha(account, JsonReader.Deserialize<Entity.QuantityParam>(body), ref status);
			case string gacha when gacha.StartsWith("gacha/"): return Gacha(account, gacha, ref status);
			case string shop when shop.StartsWith("shopProducts/"): return Shop(account, shop, ref status);
			case "getEcShopInfo": return JsonWriter.Serialize(EcShopInfo());
			case "billing/createPayload": return JsonWriter.Serialize(CreatePayload());
			case "billing/checkPurchase": return JsonWriter.Serialize(CheckPurchase(account, JsonReader.Deserialize<CheckPurchaseParam>(body)));
			case string area when area.StartsWith("missionAreas/"): return MissionAreaAnswer(account, area, ref status);
			case "missionRoom/begin" when BattleMissionOf(body) != null: return BattleMissionBegin(account, BattleMissionOf(body), JsonReader.Deserialize<Entity.CreateMissionParam>(body), ref status);
			case "missionRoom/end" when _battleMissionRooms.ContainsKey(account): return BattleMissionEnd(account, JsonReader.Deserialize<Entity.EndMissionParam>(body), ref status);
			case "missionRoom/cancel" when _battleMissionRooms.ContainsKey(account): return BattleMissionEnd(account, null, ref status);
			case "missionRoom/begin": return MissionBegin(account, JsonReader.Deserialize<Entity.CreateMissionParam>(body), ref status);
			case "missionRoom/end": return MissionEnd(account, JsonReader.Deserialize<Entity.EndMissionParam>(body), ref status);
			case "missionRoom/endDev": return MissionEnd(account, JsonReader.Deserialize<Entity.EndMissionParam>(body), ref status);
			case "missionRoom/cancel": return MissionEnd(account, null, ref status);
			case "giveReward": return MissionGiveReward(account, JsonReader.Deserialize<Entity.GiveRewardParam>(body), ref status);
			case "findStrangers": return JsonWriter.Serialize(MissionStrangers(account, JsonReader.Deserialize<Entity.QuantityParam>(body).count));
			case "miscBattle/begin": return BattleBegin(account, body, ref status);
			case "miscBattle/end": return BattleEnd(account, ref status);
			case "doAllOutAttack": return MissionAllOutAttack(account, ref status);
			case "items/enhance": return LabEnhance(account, body, ref status);
			case "items/evolve2": return LabEvolve(account, body, ref status);
			case "items/extendLevel": return LabExtendLevel(account, body, ref status);
			case "items/enhanceSkill": return LabEnhanceSkill(account, body, ref status);
			case "items/trainSocket": return LabTrainSocket(account, body, ref status);
			case "items/equipSocket": return LabEquipSocket(account, body, ref status);
			case string album when album.StartsWith("cardAlbum/"): return LabAlbumReward(account, album, ref status);
			case "items/sell": return InvenSell(account, body, false, ref status);
			case "items/breakdown": return InvenSell(account, body, true, ref status);
			case "items/useItem": return InvenUseItem(account, body, ref status);
			case "expandInventory": return InvenExpand(account, body, ref status);
			case "equip": Entity.ItemEquipParam eq = JsonReader.Deserialize<Entity.ItemEquipParam>(body); return InvenEquip(account, eq.slot, eq.itemNo, ref status);
			case "unequip": return InvenEquip(account, JsonReader.Deserialize<Entity.ItemUnequipParam>(body).slot, -1, ref status);
			case "changeCostume": return InvenCostume(account, body, ref status);
			case "changeAgit": return InvenAgit(account, body, ref status);
			case "setCardDeckPool": return InvenDecks(account, body, ref status);
			case "setEquippedItems": return InvenSetEquipped(account, body, ref status);
			case "items/setSupporters": return InvenSupporters(account, body, ref status);
			case "checkInviteCode": return JsonWriter.Serialize(CheckInviteCode(account, JsonReader.Deserialize<Entity.CheckInviteCodeParam>(body)));
			case string lang when lang.StartsWith("setLangType/"): return JsonWriter.Serialize(SetLangType(lang));
			case "setGreeting": return SetGreeting(account, JsonReader.Deserialize<Entity.SetGreetingParam>(body));
			case "gifts/get": return JsonWriter.Serialize(HomeOf(account).gifts);
			case string gift when gift.StartsWith("gifts/"): return AcceptGifts(account, gift, ref status);
			case "getDailyQuestStatus": return JsonWriter.Serialize(DailyQuests(account));
			case "getDailyQuestRewards": return DailyQuestRewards(account, JsonReader.Deserialize<Entity.DailyQuestRewardsParam>(body), ref status);
			case "getAchievementStatus": return JsonWriter.Serialize(Achievements(account));
			case "getAchievementRewards": return AchievementRewards(account, JsonReader.Deserialize<Entity.AchievementRewardsParam>(body), ref status);
			case "checkPromotionCode": return JsonWriter.Serialize(CheckPromotionCode(account, JsonReader.Deserialize<Entity.CheckPreregCodeParam>(body)));
			case "unifiedMsg/get": return JsonWriter.Serialize(UnifiedMsg(account));
			case "friends/get": return JsonWriter.Serialize(account.us.friends = account.us.friends.ConvertAll(f => FriendInfo(_players[f.playerId])));
			case "friends/find": return JsonWriter.Serialize(FindFriends(account, JsonReader.Deserialize<Entity.FindFriendsParam>(body)));
			case "msgs/sendBefriendMsg": return JsonWriter.Serialize(SendBefriendMsg(account, JsonReader.Deserialize<Entity.SendBefriendMsgParam>(body)));
			case "msgs/sendCommentMsg": return SendCommentMsg(account, JsonReader.Deserialize<Entity.SendCommentMsgParam>(body), ref status);
			case "msgs/delete": Entity.UnifiedChanged deleted = new Entity.UnifiedChanged(); deleted.removedMsgs = DeleteMsgs(account, JsonReader.Deserialize<Entity.DeleteMsgsParam>(body).msgIds); return JsonWriter.Serialize(deleted);
			case string friend when friend.StartsWith("friends/") || friend.StartsWith("msgs/"): return FriendAnswer(account, friend, ref status);
			// tutorials
			case string tutorial when tutorial.StartsWith("tutorial/") && tutorial.EndsWith("/complete2"): return TutorialComplete(account, tutorial.Substring("tutorial/".Length, tutorial.Length - "tutorial/".Length - "/complete2".Length));
			case string checkout when checkout.StartsWith("checkoutTutorial/"): return TutorialCheckout(account, int.Parse(checkout.Substring("checkoutTutorial/".Length)), ref status);
			// screens: the event quests
			case "getDailyQuestEventStatus": return JsonWriter.Serialize(EventQuestList(account));
			case "getDailyQuestEventRewards": return EventQuestRewards(account, JsonReader.Deserialize<Entity.DailyQuestRewardsParam>(body), ref status);
			// raids
			case string raid when raid.StartsWith("raidRooms/") || raid.StartsWith("railBattle/") || raid == "liveEvent/railBattle/getWorldRankingBoard": return RaidAnswer(account, raid, body, ref status);
			// battle missions
			case "missionRoom/reward": return BattleMissionReward(account, JsonReader.Deserialize<Entity.DungeonMissionRewardParam>(body), ref status);
		}
		return Error(ErrorDefine.NOT_IMPLEMENTED, path, ref status);
	}

	static Entity.CheckVersionResult CheckVersion()
	{
		Entity.CheckVersionResult result = new Entity.CheckVersionResult();
		result.serverVer = "1";
		result.apiVersion = string.Empty;
		result.bundleRev = 1;
		result.bundleUrl = _url + "/bundle/<os>/<lang>/";
		result.gameServerUrl = _url;
		result.lang = string.Empty;
		result.cafeUrl = result.snsUrl = result.officalCommunityUrl = result.officalCommunityUrlScheme = string.Empty;
		result.iOsAppUrl = result.androidAppUrl = result.tStoreAppUrl = result.userReviewUrl = string.Empty;
		result.fbInviteBanner = result.buyMyCardUrl = result.lineButtonUrl = result.lostAccountUrl = string.Empty;
		result.gvSupportUrl = result.gvTermsUrl = result.gvPolicyUrl = result.serverDownUrl = string.Empty;
		result.isContentsAchieve = true;
		result.isContentsCollection = true;
		result.isContentsSupporter = true;
		result.isContentsEventQuest = true;
		return result;
	}

	static Entity.LoginResult Login(Entity.LoginParam param)
	{
		Entity.LoginResult result = new Entity.LoginResult();
		Account account;
		if (!_accounts.TryGetValue(param.idType + ":" + param.accountId, out account))
		{
			// an unknown guest takes the client's UserNotFound path (it then creates the account); 1 = account not found
			result.error = (param.idType == CommonDefine.AccountIdType.UUID) ? (int)ClientErrorCode.UserNotFound : 1;
			return result;
		}
		if (account.passwd != null && account.passwd != param.passwd)
		{
			result.error = 5;
			return result;
		}
		result.playerId = account.playerId;
		result.authKey = account.authKey;
		result.inviteeRewards = new List<Entity.RewardQuantity>();
		result.needCharSelect = account.player == null;
		if (account.player != null)
		{
			account.us.serverClock = Now();
			result.us = account.us;
			result.agit = NewAgitStatus(account);
		}
		return result;
	}

	static Entity.CreateAccountResult CreateAccount(Entity.CreateAccountParam param)
	{
		Entity.CreateAccountResult result = new Entity.CreateAccountResult();
		string key = param.idType + ":" + param.accountId;
		if (_accounts.ContainsKey(key))
		{
			result.error = 1;
			return result;
		}
		Account account = new Account();
		account.accountId = param.accountId;
		account.idType = param.idType;
		account.passwd = param.passwd;
		account.playerId = _nextPlayerId++;
		account.authKey = Guid.NewGuid().ToString("N");
		_accounts.Add(key, account);
		_players.Add(account.playerId, account);
		result.playerId = account.playerId;
		result.authKey = account.authKey;
		result.inviteeRewards = new Entity.RewardQuantity[0];
		return result;
	}

	static Entity.CreatePlayerResult CreatePlayer(Entity.CreatePlayerParam param)
	{
		Entity.CreatePlayerResult result = new Entity.CreatePlayerResult();
		Account account;
		if (!_accounts.TryGetValue(param.idType + ":" + param.accountId, out account) || account.player != null)
		{
			result.error = 3;
			return result;
		}
		if (string.IsNullOrEmpty(param.playerName) || param.playerName.Trim().Length == 0)
		{
			result.error = 3;
			return result;
		}
		foreach (Account other in _players.Values)
		{
			if (other.player != null && other.player.name == param.playerName)
			{
				result.error = 1;
				return result;
			}
		}
		Account invitor = null;
		if (param.invitorId != 0 && (!_players.TryGetValue(param.invitorId, out invitor) || invitor.player == null))
		{
			result.error = 2;
			return result;
		}
		LeaderRecord leader = Load<LeaderRecord>("LeaderDb").Find(r => r.kaizinTypeId == param.kaizinType);
		if (leader == null)
		{
			result.error = 3;
			return result;
		}
		LevelDataDb level = Load<LevelDataDb>("LevelDb")[0];
		List<AgitRecord> agits = Load<AgitRecord>("AgitDb");

		Entity.Player player = new Entity.Player();
		player.id = account.playerId;
		player.accountId = account.accountId;
		player.kaizinType = param.kaizinType;
		player.name = param.playerName;
		player.countryCode = param.countryCode;
		player.lv = (int)level.id;
		player.energy = player.maxEnergy = level.maxEnergy;
		player.energyRefTime = player.battleEnergyRefTime = Now();
		player.battleEnergy = player.battleCost = level.cost;
		player.money = 1000;
		player.equippedItems = new List<long>();
		player.maxNormalItems = 100;
		player.agitId = (int)agits[0].id;
		player.costumeId = (int)leader.initCostumeId;
		player.greeting = string.Empty;
		account.player = player;

		Entity.UnifiedStatus us = new Entity.UnifiedStatus();
		us.serverClock = Now();
		us.player = player;
		us.normalItems = new List<int>();
		foreach (NormalItemRecord item in Load<NormalItemRecord>("NormalItemDb"))
		{
			while (us.normalItems.Count <= item.id)
			{
				us.normalItems.Add(0);
			}
		}
		us.kaizinCards = new List<Entity.KaizinCard>();
		us.partsCards = new List<Entity.PartsCard>();
		us.agits = new List<int> { player.agitId };
		Entity.Costume costume = new Entity.Costume();
		costume.id = player.costumeId;
		costume.lv = 1;
		us.costumes = new List<Entity.Costume> { costume };
		us.dnaSets = new List<Entity.DnaSet>();
		us.friends = new List<Entity.FriendInfo>();
		us.noticeMsgs = new List<Entity.NoticeMsg>();
		us.shoutMsgs = new List<Entity.NoticeMsg>();
		us.maxCspPnt = 100;
		us.energyStepTime = 180000;
		us.battleEnergyStepTime = 180000;
		us.cardDeckPool = new Entity.CardDeckPool();
		us.cardDeckPool.decks = new List<Entity.CardDeck>();
		us.cardDeckPool.decks.Add(new Entity.CardDeck { name = string.Empty, cards = new List<long>() });
		us.kaizinInvenSize = 50;
		InvenOffer(us);
		us.supporterPrice = 100;
		us.cardExtLvCostMul = 5;
		us.cardSkillUpCostMul = 2;
		us.events = new List<Entity.LiveEventScrap>();
		us.tutorials = new List<string>();
		us.webBaseUrl = us.eventHomeUrl = string.Empty;
		us.cardOptions = new List<Entity.CardOption>();
		us.missionAreaHeads = new List<Entity.MissionArea>();
		us.beginnerBuffLv = 1;
		us.cmMaxCeilings = new List<int>();
		us.itemActivityStatus = new Entity.ItemActivityStatus();
		for (int slot = 0; slot < 4; slot++)
		{
			us.itemActivityStatus.missionDrinks[slot] = new Entity.ItemActivityStack();
			us.itemActivityStatus.battleDrinks[slot] = new Entity.ItemActivityStack();
		}
		us.cardAlbum = new Entity.CardAlbum();
		us.dungeonMissionDef = BattleMissionDef();
		us.unitedClass = new Entity.UnitedClass();
		us.unitedClass.beginTime = Now();
		us.unitedClass.interval = 3600000;
		account.us = us;
		FirstDeck(account);
		if (invitor != null)
		{
			invitor.us.numInvite++;
		}
		HomeWelcome(account);

		result.us = us;
		result.agit = NewAgitStatus(account);
		return result;
	}

	static Entity.CheckInviteCodeResult CheckInviteCode(Account account, Entity.CheckInviteCodeParam param)
	{
		Entity.CheckInviteCodeResult result = new Entity.CheckInviteCodeResult();
		Account invitor;
		if (param.code == 0)
		{
			result.error = 1;
		}
		else if (param.code == account.playerId || !_players.TryGetValue(param.code, out invitor) || invitor.player == null)
		{
			result.error = 2;
		}
		return result;
	}

	static Entity.AgitStatus NewAgitStatus(Account account)
	{
		Entity.AgitStatus agit = new Entity.AgitStatus();
		agit.commentMsgs = new List<long>();
		agit.beFriendMsgs = new List<long>();
		agit.strikeLogMsgs = new List<long>();
		agit.dnaSets = account.us.dnaSets;
		agit.events = account.us.events;
		agit.tickerNewses = new List<Entity.TickerNews>();
		agit.missionOpenTimes = new List<List<Entity.MissionTimeRange>>();
		agit.hqMissionOpenTimes = new List<List<Entity.MissionTimeRange>>();
		for (int day = 0; day < 7; day++)
		{
			agit.missionOpenTimes.Add(new List<Entity.MissionTimeRange>());
			agit.hqMissionOpenTimes.Add(new List<Entity.MissionTimeRange>());
		}
		agit.ecTimeSaleProducts = new List<Entity.ECTimeSaleProduct>();
		agit.ecPackageProducts = new List<Entity.ECPackageProduct>();
		agit.dungeonMissionStatus = new Entity.DungeonMissionStatus();
		agit.dungeonMissionStatus.rewards = new List<Entity.RewardQuantity>();
		HomeAgitStatus(account, agit);
		ScreensAgitStatus(account, agit);
		RaidAgitStatus(account, agit);
		agit.clientConstantsJ = MissionClientConstants;
		BattleMissionAgitStatus(account, agit);
		return agit;
	}

	static List<T> Load<T>(string dbName)
	{
		string text = File.ReadAllText(Path.Combine(_dbDir, dbName + ".json"));
		return JsonReader.Deserialize<CDBObject<List<T>>>(text).records;
	}

	static long Now()
	{
		return DateTimeOffset.UtcNow.ToUnixTimeMilliseconds();
	}
}
