/// <summary>
/// Holds the server's REST endpoint paths as string constants, leaving the per-call parts as
/// composite format items such as {0}, {1} and {2} for a caller to fill in before sending. Most
/// paths sit under /players/{0}/, so their first item is the segment after players. The /front,
/// /version and /GM paths take no items. The static array s_NIRequests picks out a subset of these
/// same templates, unformatted, so its entries still contain their braces.
/// </summary>
public class RestUri
{
	/// <summary>
	/// Because this is a const, like every other value here, it is copied into calling code at
	/// compile time, so changing a path means rebuilding anything that uses it.
	/// </summary>
	public const string CheckVersion = "/version/check2";
	/// <summary>
	/// Paths under /front have no format items and can be used as they stand, without formatting.
	/// </summary>
	public const string CreateAccount = "/front/createAccount";
	public const string ChangeAccount = "/front/changeAccount";
	public const string FindAccount = "/front/findAccount";
	public const string ChangePassword = "/front/changePassword";
	public const string Login = "/front/login";
	/// <summary>
	/// With string.Format, an argument of 42 turns this into /players/42/agitStatus/get, and the
	/// same pattern holds for every /players/{0}/ template below.
	/// </summary>
	public const string GetAgitStatus = "/players/{0}/agitStatus/get";
	public const string RegisterPush = "/front/registerPush";
	public const string CreatePlayer = "/front/createPlayer";
	public const string SetCountryCode = "/players/{0}/setCountryCode";
	public const string GetPlayer = "/players/{0}/get";
	public const string GetUnifiedStatus = "/players/{0}/unifiedStatus/get";
	public const string GetUnifiedStatus2 = "/players/{0}/unifiedStatus/get2";
	public const string Equip = "/players/{0}/equip";
	public const string Unequip = "/players/{0}/unequip";
	public const string GiveReward = "/players/{0}/giveReward";
	public const string MoveArea = "/players/{0}/moveArea";
	public const string SetEquippedItems = "/players/{0}/setEquippedItems";
	public const string EnhanceItem = "/players/{0}/items/enhance";
	public const string EvolveItem2 = "/players/{0}/items/evolve2";
	public const string ExtendItemLevel = "/players/{0}/items/extendLevel";
	public const string TrainSocket = "/players/{0}/items/trainSocket";
	public const string EquipSocket = "/players/{0}/items/equipSocket";
	public const string BreakdownItem = "/players/{0}/items/breakdown";
	public const string EnhanceSkill = "/players/{0}/items/enhanceSkill";
	public const string SetSupporters = "/players/{0}/items/setSupporters";
	public const string BeginMission = "/players/{0}/missionRoom/begin";
	/// <summary>
	/// CancelMission is not in s_NIRequests, while BeginMission, EndMission and EndMissionDev are.
	/// </summary>
	public const string CancelMission = "/players/{0}/missionRoom/cancel";
	public const string EndMission = "/players/{0}/missionRoom/end";
	public const string EndMissionDev = "/players/{0}/missionRoom/endDev";
	public const string RewardMission = "/players/{0}/missionRoom/reward";
	public const string getDungeonMissionStatus = "/players/{0}/getDungeonMissionStatus";
	public const string ResetMissionArea = "/players/{0}/missionAreas/reset";
	/// <summary>
	/// Takes two items: formatting with 42 and 7 yields /players/42/missionAreas/7/get, with the
	/// second value landing in the segment after missionAreas.
	/// </summary>
	public const string GetMissionArea = "/players/{0}/missionAreas/{1}/get";
	public const string UnlockHiramekiMission = "/players/{0}/missionAreas/{1}/unlock";
	public const string GetDnaSets = "/players/{0}/dnaSets/get";
	public const string DeleteDnaSets = "/players/{0}/dnaSets/deleteAll";
	public const string FindDnaPlayers = "/players/{0}/findDnaPlayers";
	/// <summary>
	/// Unlike the /players templates, the single item here is the segment after battlePlayers
	/// rather than one under /players.
	/// </summary>
	public const string GetBattlePlayer = "/battlePlayers/{0}";
	public const string BeginStrikeBattle2 = "/players/{0}/strikeBattle/begin2";
	public const string EndStrikeBattle2 = "/players/{0}/strikeBattle/end2";
	public const string GetStrikeLogs = "/players/{0}/strikeLogs";
	public const string SellItems = "/players/{0}/items/sell";
	public const string GetItemShopInfo = "/players/{0}/shopProducts/getItemShopInfo";
	/// <summary>
	/// The only template here with three items: arguments 42, a and b give
	/// /players/42/shopProducts/a/b/buy, and string.Format throws a FormatException if fewer than
	/// three arguments are supplied.
	/// </summary>
	public const string BuyShopItem = "/players/{0}/shopProducts/{1}/{2}/buy";
	public const string GetGachaSaleInfo = "/players/{0}/gacha/getGachaSaleInfo";
	public const string GetGachaHomeInfo = "/players/{0}/gacha/getGachaHomeInfo";
	public const string PlayFreeGacha = "/players/{0}/gacha/playFreeGacha";
	public const string PlayGacha = "/players/{0}/gacha/{1}/playGacha";
	/// <summary>
	/// PlayGacha and PlayGacha11 share the {1} segment and differ only in their final segment.
	/// </summary>
	public const string PlayGacha11 = "/players/{0}/gacha/{1}/playGacha11";
	public const string UseGachaTicket = "/players/{0}/gacha/{1}/useGachaTicket";
	public const string ResetGachaBox = "/players/{0}/gacha/{1}/resetGachaBox";
	public const string GetFriends = "/players/{0}/friends/get";
	public const string FindFriend = "/players/{0}/friends/find";
	public const string DeleteFriend = "/players/{0}/friends/{1}/delete";
	public const string GetFriendDetailInfo = "/players/{0}/friends/{1}/detail";
	public const string GetUnifiedMsgs = "/players/{0}/unifiedMsg/get";
	public const string SendBefriendMsg = "/players/{0}/msgs/sendBefriendMsg";
	public const string SendCommentMsg = "/players/{0}/msgs/sendCommentMsg";
	public const string AcceptMsg = "/players/{0}/msgs/{1}/accept";
	public const string DeleteMsg = "/players/{0}/msgs/{1}/delete";
	public const string DeleteMsgs = "/players/{0}/msgs/delete";
	public const string GetCardCollectionRewards = "/players/{0}/cardAlbum/collections/{1}/getRewards";
	public const string OpenRaidRoom = "/players/{0}/raidRooms/open";
	public const string OpenRaidRoom2 = "/players/{0}/raidRooms/open2";
	public const string GetRaidLobbyStatus = "/players/{0}/raidRooms/lobbyStatus";
	public const string EnterRaidRoom3 = "/players/{0}/raidRooms/{1}/enter3";
	/// <summary>
	/// Rooted at /raidRooms with no /players prefix, so {0} here is the value after raidRooms.
	/// </summary>
	public const string GetRaidRoomStatus = "/raidRooms/{0}/get";
	public const string GetRaidRewards = "/players/{0}/raidRooms/{1}/getRewards";
	public const string GetAllRaidRewards = "/players/{0}/raidRooms/getAllRewards";
	public const string CheckoutRaid = "/players/{0}/raidRooms/{1}/checkout";
	public const string GetRaidAlbum = "/players/{0}/raidAlbum/get";
	public const string SendRaidChatMsg = "/players/{0}/raidRooms/{1}/sendChatMsg";
	public const string GetRaidChatMsgs = "/players/{0}/raidRooms/{1}/chatMsgs";
	public const string ChangeAgit = "/players/{0}/changeAgit";
	public const string ChangeCostume = "/players/{0}/changeCostume";
	/// <summary>
	/// The /GM paths take no format items.
	/// </summary>
	public const string GetNoticeMsgs = "/GM/getNoticeMsgs";
	public const string GetShoutMsgs = "/GM/getShoutMsgs";
	public const string GetGifts = "/players/{0}/gifts/get";
	public const string AcceptGift = "/players/{0}/gifts/{1}/accept";
	public const string AcceptAllGifts = "/players/{0}/gifts/acceptAll";
	public const string SetInviteCode = "/players/{0}/inviteEvent/setCode";
	public const string CheckInviteCode = "/players/{0}/checkInviteCode";
	public const string FindStrangers = "/players/{0}/findStrangers";
	public const string UseItem = "/players/{0}/items/useItem";
	public const string ChangeGreeting = "/players/{0}/setGreeting";
	public const string SetCardDeckPool = "/players/{0}/setCardDeckPool";

	// チュートリアル状態
	public const string CheckoutTutorial = "/players/{0}/checkoutTutorial/{1}";
	/// <summary>
	/// Both tutorial templates take the tutorial segment as {1}, but CheckoutTutorial puts it last
	/// while this one follows it with complete2.
	/// </summary>
	public const string CompleteTutorial2 = "/players/{0}/tutorial/{1}/complete2";

	// ステータス変更
	public const string ExpandKaizinSlots = "/players/{0}/expandKaizinSlots";
	/// <summary>
	/// ExpandInventory is listed in s_NIRequests, while ExpandKaizinSlots above it is not.
	/// </summary>
	public const string ExpandInventory = "/players/{0}/expandInventory";

	// イベント
	public const string GetEventPage = "players/{0}/events/{1}/{2}";
	public const string GetRankingBattleEventStatus = "/players/{0}/liveEvent/rankingBattle/getEventStatus";
	// レイルバトル
	public const string BeginRailBattle = "/players/{0}/railBattle/begin";
	/// <summary>
	/// BeginRailBattle and EndRailBattle are both in s_NIRequests, as are the begin and end pairs
	/// for ranking, misc and strike battles.
	/// </summary>
	public const string EndRailBattle = "/players/{0}/railBattle/end";
	// レイルバトル総合ランキング
	public const string GetRailBattleRankingEventStatus = "/players/{0}/liveEvent/railBattle/getEventStatus";
	// ランキングバトル
	public const string BeginRankingBattle = "/players/{0}/rankingBattle/begin";
	public const string EndRankingBattle = "/players/{0}/rankingBattle/end";
	// 季節イベント
	public const string BeginMiscBattle = "/players/{0}/miscBattle/begin";
	public const string EndMiscBattle = "/players/{0}/miscBattle/end";

	/// <summary>
	/// The six ranking board templates differ only in event family (rankingBattle, railBattle,
	/// collectionEvent) and in World or Group before RankingBoard, and each takes only the player
	/// item.
	/// </summary>
	public const string GetRankingBattleBoard = "/players/{0}/liveEvent/rankingBattle/getWorldRankingBoard";
	public const string GetRankingBattleGroupBoard = "/players/{0}/liveEvent/rankingBattle/getGroupRankingBoard";
	public const string GetRailBattleWorldRankingBoard = "/players/{0}/liveEvent/railBattle/getWorldRankingBoard";
	public const string GetRailBattleGroupRankingBoard = "/players/{0}/liveEvent/railBattle/getGroupRankingBoard";
	public const string GetCollectionEventWorldRankingBoard = "/players/{0}/liveEvent/collectionEvent/getWorldRankingBoard";
	public const string GetCollectionEventGroupRankingBoard = "/players/{0}/liveEvent/collectionEvent/getGroupRankingBoard";
	public const string GetCollectionEventStatus = "/players/{0}/liveEvent/collectionEvent/getEventStatus";

	// 言語変更
	public const string SetLangType = "/players/{0}/setLangType/{1}";

	// プロモーションコード
	public const string CheckPromotionCode = "/players/{0}/checkPromotionCode";

	// 課金
	public const string CreatePayload = "/players/{0}/billing/createPayload";
	/// <summary>
	/// Neither this nor CheckPurchase, nor CreatePayload above, is in s_NIRequests.
	/// </summary>
	public const string ConsumeProduct = "/players/{0}/billing/consumeProduct";
	public const string CheckPurchase = "/players/{0}/billing/checkPurchase";
	// MyCard update start
	public const string CheckBuyCacheMyCard = "/billing/{0}/checkBuyCacheMyCard";
	public const string CheckRalratiaGift = "/players/{0}/checkRalratiaGift";
	// MyCard update end

	// スペシャルタップ
	public const string DoAllOutAttack = "/players/{0}/doAllOutAttack";

	// DS移行
	public const string StartServerMigration = "/players/{0}/startServerMigration";

	// ECショップ購入
	public const string GetEcShopInfo = "/players/{0}/getEcShopInfo";
	// 日課クエスト
	public const string GetDailyQuestStatus = "/players/{0}/getDailyQuestStatus";
	/// <summary>
	/// The daily quest status and reward paths take only the player item, and s_NIRequests lists
	/// GetDailyQuestRewards but none of the other three.
	/// </summary>
	public const string GetDailyQuestEventStatus = "/players/{0}/getDailyQuestEventStatus";
	public const string GetDailyQuestRewards = "/players/{0}/getDailyQuestRewards";
	public const string GetDailyQuestEventRewards = "/players/{0}/getDailyQuestEventRewards";

	// 実績
	public const string GetAchievementStatus = "/players/{0}/getAchievementStatus";
	/// <summary>
	/// Neither achievement path appears in s_NIRequests.
	/// </summary>
	public const string GetAchievementRewards = "/players/{0}/getAchievementRewards";

	// タイムシンク
	public const string GetTimeSyncValues = "/players/{0}/getTimeSyncValues";

	/// <summary>
	/// Public, static and not readonly, so any code can replace the array or overwrite its
	/// elements. The entries are the template strings themselves with their braces intact, and
	/// membership depends on the exact text: GetUnifiedStatus2 and OpenRaidRoom2 are listed, while
	/// GetUnifiedStatus and OpenRaidRoom are not. Templates such as GetPlayer and GetFriends do not
	/// appear in it at all.
	/// </summary>
	public static string[] s_NIRequests = new string[] {
		CreateAccount,
		ChangeAccount,
		GetUnifiedStatus2,
		Equip,
		Unequip,
		SetEquippedItems,
		EnhanceItem,
		EvolveItem2,
		ExtendItemLevel,
		TrainSocket,
		EquipSocket,
		BreakdownItem,
		BeginMission,
		EndMission,
		EndMissionDev,
		UnlockHiramekiMission,
		SellItems,
		BuyShopItem,
		PlayFreeGacha,
		PlayGacha,
		PlayGacha11,
		UseGachaTicket,
		ResetGachaBox,
		DeleteFriend,
		SendBefriendMsg,
		SendCommentMsg,
		AcceptMsg,
		DeleteMsg,
		DeleteMsgs,
		OpenRaidRoom2,
		EnterRaidRoom3,
		GetRaidLobbyStatus,
		GetRaidRewards,
		GetAllRaidRewards,
		CheckoutRaid,
		ChangeAgit,
		ChangeCostume,
		AcceptGift,
		AcceptAllGifts,
		UseItem,
		ExpandInventory,
		BeginRailBattle,
		EndRailBattle,
		BeginRankingBattle,
		EndRankingBattle,
		BeginMiscBattle,
		EndMiscBattle,
		BeginStrikeBattle2,
		EndStrikeBattle2,
		StartServerMigration,
		SetCardDeckPool,
		GetDailyQuestRewards,
		GetItemShopInfo,
		GetEcShopInfo,
		CheckPromotionCode,
	};
}
