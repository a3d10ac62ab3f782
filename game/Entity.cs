/*
 * Holds the request (…Param) and response (…Result) shapes exchanged with the game server, all
 * nested inside Entity. They cover version checks, accounts and login, missions, strike, raid,
 * rail, ranking and misc battles, items and cards, gacha, shops, purchases and social messages.
 * Almost every type is only public fields; the one method is ItemEquipParam.ToString. Many results
 * carry a UnifiedChanged, which bundles delta/now pairs and created, modified or removed items.
 * UnifiedStatus and AgitStatus hold the fuller snapshot returned by LoginResult and
 * CreatePlayerResult, and TimeSyncValues recurs to carry the server clock and energy values.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Entity has no members of its own besides nested types, so every shape is named as Entity.X.
/// Reference-type fields in the nested classes start as null unless a field initializer or the
/// filling code assigns them.
/// </summary>
public class Entity
{
		/// <summary>
		/// Carries the figures a raid run reports: damage, turn count, card and coin counts,
		/// pattern and win type. kaizinCardCnts, partsCardCnts and coinCnt share names and types
		/// with the room-side counts in RaidRoomBrief2 and RaidRoomStatus.
		/// </summary>
		public class RaidCheckoutParam
		{
				public int dmg;
				public int turnCnt;
				public List<int> kaizinCardCnts;
				public List<int> partsCardCnts;
				public long coinCnt;
				public int patternId;
				public bool byBattleEnd;
				public int winType;
				public string actionData;
		}

		/// <summary>
		/// Pairs the updated room with a UnifiedChanged of rewards. The four fields rankPnt,
		/// stepReward, nextStepRankPnt and nextStepRewards recur with the same types in
		/// EndRailBattleResult and EndRankingBattleResult, so code that shows ranking steps can
		/// treat all three results alike.
		/// </summary>
		public class RaidCheckoutResult
		{
				public RaidRoomStatus roomStatus;
				public UnifiedChanged rewards;
				public int raidCnt;
				public bool pushSent;
		
				public int rankPnt;
				public RewardQuantity stepReward;
				public int nextStepRankPnt;
				public List<RewardQuantity> nextStepRewards;
		}
		
		
		/// <summary>
		/// Nation, language, OS and market are bare ints, so no enum in this file limits their
		/// values; uuid is the only string.
		/// </summary>
		public class CheckVersionParam
		{
				public int clientRev;
				public int nation;
				public int lang;
				public int os;
				public int market;
				public string uuid;
				public int mcc;
		}
		
		/// <summary>
		/// Groups several concerns in one reply: the update decision (clientRev, isForceUpdate,
		/// bundleRev and the two bundle locations), link strings, server selection, a maintenance
		/// window, content switches and isEncrypted. SetLangTypeResult reuses this whole type as
		/// its urls field.
		/// </summary>
		public class CheckVersionResult
		{
				public int error;
				public long id;
				public string serverVer;
				public string apiVersion;
				public int clientRev;
				public bool isForceUpdate;
				public int bundleRev;
				public string bundleUrl;
				public string bundleUri;
				public string lang;
				public string cafeUrl;
				public string snsUrl;
				public string officalCommunityUrl;
				public string officalCommunityUrlScheme;
				public string iOsAppUrl;
				public string androidAppUrl;
				public string tStoreAppUrl;
				public string userReviewUrl;
				public string fbInviteBanner;
				public string buyMyCardUrl;
				public bool inviteOff;
				
				public bool serverSelectionOn;
				public string gameServerUrl;
				
				public int devGroup;
				
		
				/// <summary>
				/// The maintenance flag travels with a begin and end time as longs; the same three
				/// values form ServerDownData.
				/// </summary>
				public bool isServerDown;
				public string serverDownUrl;
				public long serverDownBeginTime;
				public long serverDownEndTime;

				public string lineButtonUrl;
				
				public string lostAccountUrl;
				
				public string gvSupportUrl;
				public string gvTermsUrl;
				public string gvPolicyUrl;
				
				public bool isContentsBuff;
				public bool isContentsSupporter;
				public bool isContentsCollection;
				public bool isContentsAchieve;
				public bool isContentsEventQuest;
				
				
				public bool isEncrypted;
		}
		
		
		/// <summary>
		/// invitorId is a long, the same type as player ids elsewhere, so a missing invitor reads 0
		/// by the int default unless the sender sets it.
		/// </summary>
		public class CreatePlayerParam
		{
				public string accountId;
				public int idType;
				public string playerName;
				public int kaizinType;
				public int langType;
				public string deviceToken;
				public long invitorId;
				public string countryCode;
		}
		
		public class SetCountryCodeParam
		{
			public string countryCode;
		}
		
		public class SetCountryCodeResult
		{
			public int error;
			public string countryCode;
		}
		
		/// <summary>
		/// Returns the same UnifiedStatus and AgitStatus pair that LoginResult ends with, so code
		/// that loads state after login can also load it after player creation.
		/// </summary>
		public class CreatePlayerResult
		{
				public int error;
				public UnifiedStatus us;
				public AgitStatus agit;
		}


		/// <summary>
		/// energy with energyRefTime and battleEnergy with battleEnergyRefTime each pair a value
		/// with a reference time; TimedIntChanged and TimeSyncValues carry the same pairs, so an
		/// update that takes a value from one of those should also take its reference time.
		/// </summary>
		public class Player
		{
				public long id;
				public string accountId;
				public int kaizinType;
				public string name;
				public string countryCode;
				public int job;
				public int lv;
				public int exp;
				public int energy;
				public int maxEnergy;
				public long energyRefTime;
				public int strikeAtkWins;
				public int strikeAtkLoses;
				public int strikeDfsWins;
				public int strikeDfsLoses;
				public int gachaTicket;
				
				public int racialGachaTicket;
				
				public int eventGachaTicket;
				public int eventGachaEventNo;
				
				public int ofsPower;
				public int dfsPower;
				public int cspPnt;
				public long money;
				public int hiramekiPnt;
				public int ec;
				/// <summary>
				/// Holds item numbers as longs, matching Item.itemNo rather than the int itemId.
				/// </summary>
				public List<long> equippedItems;
				public int areaId;
				public int maxNormalItems;
				public int agitId;
				public int costumeId;
				public string greeting;

				public int battleCost;
				public int battleEnergy;
				public long battleEnergyRefTime;
				public int extraBattleEnergy;
		}


		/// <summary>
		/// id starts at -1 instead of the int default 0, so a PartsSock built without setting id
		/// reads -1.
		/// </summary>
		public class PartsSock
		{
				public int id = -1;
				public int exp;
				/// <summary>
				/// Under that scale a stored amt of 1500 stands for 1.5.
				/// </summary>
				public int amt; // amounto (*1000)
		}


		/**------------------------ item -----------------------------*/
		public abstract class Item
		{
				public long itemNo;
				public int itemId;
				public long ctime;
		}


		// for normal item. stackable
		public class NormalItem : Item
		{
				public int stack;
		}


		/// <summary>
		/// Adds no fields, so a PartsCard differs from other items only by its type.
		/// </summary>
		public class PartsCard : Item
		{
		}


		/// <summary>
		/// socks is a list of PartsSock and sups a list of long item numbers; the supporter count
		/// for each supType is noted on SetSupportersParam.
		/// </summary>
		public class KaizinCard : Item
		{
				public int lv;
				public int cal;
				public int atk;
				public int guts;
				public int extLv;
				public List<PartsSock> socks;
				public int skillLv;
				public int lockType;
				public List<long> sups;
				public int supType;
		}


		/// <summary>
		/// Names an item kind by int itemId with a count; used by ItemCreateParam and
		/// GiveRewardParam.normalItemStacks.
		/// </summary>
		public class ItemIdQuantity
		{
			public int itemId;
			public int count;
		}


		/// <summary>
		/// Names a held item by long itemNo with a count; used by ItemDeleteParam.
		/// </summary>
		public class ItemNoQuantity
		{
			public long itemNo;
			public int count;
		}


		public class ItemCreateParam
		{
				// only for idempotent
				public long tx;
				
				/// <summary>
				/// Items to create are named by kind through ItemIdQuantity, whereas
				/// ItemDeleteParam names held items by itemNo.
				/// </summary>
				public List<ItemIdQuantity> items;
		}


		public class ItemDeleteParam
		{
			// only for idempotent
			public long tx;
			
			public List<ItemNoQuantity> items;
		}
		
		
		/// <summary>
		/// Mixes scalar grants with item changes; createItems is a list of int kinds while
		/// removeItems is a list of long item numbers, the same split as ItemCreateParam and
		/// ItemDeleteParam.
		/// </summary>
		public class GiveRewardParam
		{
			// only for idempotent
			public long tx;
			
			public int exp;
			public int cspPnt;
			public long money;
			public int ec;
			public int honorPnt;
			public int rankPnt;
			
			public int energy;
			public int strikePnt;
			
			public int gachaTicket;
			
			public List<int> createItems;
			public List<long> removeItems;
			
			/// <summary>
			/// Typed as the abstract Item, so the list holds NormalItem, PartsCard or KaizinCard
			/// objects.
			/// </summary>
			public List<Item> modifyItems;

			public List<ItemIdQuantity> normalItemStacks;
			
			public List<DnaPieceQuantity> dnaPieces;
		}

		/*---------------------------------------------------------------------*/

		public class UnifiedChanged
		{
				/// <summary>
				/// money is a LongChanged because Player.money is a long; the other counters fit
				/// IntChanged.
				/// </summary>
				public LongChanged money;

				// 注: リハーサル中は生成→削除→生成 ができるので
				// 最後の生成の時点でどちらのリストにも
				// 同じitemNoが現れることがありえます
				// (createItemsの情報で十分なのでアプリ側では無視できます)
				public UnifiedItems createdItems;
				public UnifiedItems modifiedItems;
				/// <summary>
				/// Removed items are given only by long item number, not as full item objects.
				/// </summary>
				public List<long> removedItems;

				public List<ItemStackChanged> normalItemStacks;

				public List<Costume> costumes;
				public List<int> agits;

				/// <summary>
				/// Pairs with UnifiedStatus.kaizinInvenSize, the value the snapshot holds before
				/// this change.
				/// </summary>
				public IntChanged kaizinInvenSize;
				
				public IntChanged lv;
				public IntChanged exp;
				public IntChanged attendPnt;
				public IntChanged conspiracyPnt;
				public IntChanged hiramekiPnt;
				/// <summary>
				/// strikePnt, energy and battleEnergy use TimedIntChanged, which adds refTime to
				/// the delta/now pair, matching the value-plus-time fields in Player.
				/// </summary>
				public TimedIntChanged strikePnt;
				public TimedIntChanged energy;
				public IntChanged maxEnergy;
				public IntChanged battleCost;
				public TimedIntChanged battleEnergy;
				public IntChanged extraBattleEnergy;
				public IntChanged rankPnt;
				public IntChanged ec;
				public IntChanged gachaTicket;
				
				public IntChanged racialGachaTicket;
				
				/// <summary>
				/// Keyed by eventNo, so a ticket change applies only to the event it names.
				/// </summary>
				public EventGachaTicketChanged eventGachaTicket;

				public CostumeExpChanged costumeExp;

				public List<DnaPieceCntChanged> dnaPieces;
				
				public List<MissionStage> missionStages;
				
				public List<GiftBox> createdGifts;
				public List<long> removedGifts;
				public List<long> withdrawnGifts;
				
				/// <summary>
				/// A plain long, not a delta/now pair, unlike most counters here.
				/// </summary>
				public long coinCnt;
				
				public int completedAreaId;
				
				public List<RewardQuantity> shopResult;
				
				public List<EventPointChanged> eventPnts;

		
				/// <summary>
				/// Errors come back as int codes inside an otherwise normal change set.
				/// </summary>
				public List<int> errors;
				
				public List<long> removedMsgs;
				
				public ItemActivityStatus itemActivityStatus;
				
				public CardAlbum cardAlbum;
				
				/// <summary>
				/// Lets a change set refresh the clock and energy values that TimeSyncValues
				/// carries.
				/// </summary>
				public TimeSyncValues timeSyncValues;
				
				public EventPntChanged itemCollectionPnt;
				
				public IntChanged dungeonMissionCnt;
		}

		/*------------------------ missions ------------------------*/
		public class CreateMissionParam
		{
				// only for idempotent
				public long txNo;
				
				public int missionId;
				public int lv;
				public int reqStrangers;
				public bool isContinue;
				public CardDeckPool cardDeckPool;
				
				public long[] itemNos;
		}
		
		
		/// <summary>
		/// Carries the room plus a dungeon reward index and reward list; the same pair appears in
		/// DungeonMissionStatus and DungeonMissionRewardResult.
		/// </summary>
		public class BeginMissionResult
		{
			public MissionRoom room;
			
			public UnifiedChanged uc; // NULLが設定されることがあります
			
			public int dungeonMissionRewardIdx;
			
			public List<RewardQuantity> dungeonMissionRewards;
		}
		
		/// <summary>
		/// cnt is counted against maxCnt; DungeonMissionDef carries a maxCnt of its own.
		/// </summary>
		public class DungeonMissionStatus
		{
			public int maxCnt;
			public int cnt;
			public int dy;
			public int rewardIdx;
			
			public List<RewardQuantity> rewards;
		}
		
		/// <summary>
		/// continueEc and onceMoreEc are prices in ec; onceMoreEc sits beside
		/// DungeonMissionRewardParam.isOnceMore.
		/// </summary>
		public class DungeonMissionDef
		{
			public int maxCnt;
			public int continueEc;
			public int onceMoreEc;
		}
		
		/// <summary>
		/// The full player snapshot returned by login and player creation; later calls send
		/// UnifiedChanged deltas against it rather than a new snapshot.
		/// </summary>
		public class UnifiedStatus
		{
				/// <summary>
				/// TimeSyncValues carries its own serverClock, so this value can be refreshed by a
				/// sync.
				/// </summary>
				public long serverClock;
		
				public long txNo;
				public Player player;
			
				public List<int> normalItems;
				public List<KaizinCard> kaizinCards;
				public List<PartsCard> partsCards;
				public List<int> agits;
				public List<Costume> costumes;
		
				public MissionRoom missionRoom;
		
				public List<DnaSet> dnaSets;

				public List<FriendInfo> friends;
				public List<NoticeMsg> noticeMsgs;
				public List<NoticeMsg> shoutMsgs;
				public int cspPntForCmtMsg;
				public int cspPntForBattle;
				public long cspResetTime;
				public int maxCspPnt;
				public int energyStepTime;
				public int battleEnergyStepTime; 
				public int expPerBE;
		
				public CardDeckPool cardDeckPool;
				
				/// <summary>
				/// The current size comes with the money, EC and size of the next expansion;
				/// ExpandInventoryResult returns the same three next fields, so they can be
				/// replaced after each expansion.
				/// </summary>
				public int kaizinInvenSize;
				public int nextKaizinInvenMoney;
				public int nextKaizinInvenEC;
				public int nextKaizinInvenSize;
				
				public List<LiveEventScrap> events;
				
				public List<string> tutorials;
				
				public int numInvite;
				
				public string webBaseUrl;
				public string eventHomeUrl;
				
				public List<CardOption> cardOptions;
				
				public List<MissionArea> missionAreaHeads;
		
		
		
				/// <summary>
				/// A List&lt;int&gt; here, while EndMissionParam.cmCeilings and
				/// MissionRoom.cmCeilings are int arrays.
				/// </summary>
				public List<int> cmMaxCeilings;
				public int beginnerBuffLv;
				
				// game balance
				public int autoControlLv;
				public int missionCostFactorA;
				public int missionCostFactorB;
				public int sockAccCostDiv;
				public int cardExtLvCostMul;
				public int cardSkillUpCostMul;
				
				public ItemActivityStatus itemActivityStatus;
			
				public CardAlbum cardAlbum;
				
				public DungeonMissionDef dungeonMissionDef;
				
				public UnitedClass unitedClass;

				public int supporterPrice;
				public int supporterTypePrice;

				public long ecTimeSaleEndTime;
				public int ecTimeSaleTermMin;
				
				public long dailyQuestEventBeginTime;
				public long dailyQuestEventEndTime;
				public int dailyQuestEventUseAllClear;
		}
		

		public class DnaPieceQuantity
		{
				public int compItemId;
				public int pieceNo;
				public int count;
		}


		/// <summary>
		/// isCancel shares the shape with a normal finish, so the reward fields are present either
		/// way.
		/// </summary>
		public class EndMissionParam
		{
				// only for idempotent
				public long txNo;
				
				public bool isCancel;
				public int exp;
				public int cspPnt;
				public long money;
				public List<int> items;
				public List<long> removeItems;
				public List<DnaPieceQuantity> dnaPieces;
				public List<int> heroContacts;

				public int level;
				public int score;
				public List<EventPointDef> eventPnts;

				public int[] cmCeilings; // index: 0=10, 1=25, 2=100, 3=1000

				public string actionData;
		}
		
		
		/// <summary>
		/// Picks a mission and whether the reward is the once-more kind;
		/// DungeonMissionDef.onceMoreEc is the price beside that flag.
		/// </summary>
		public class DungeonMissionRewardParam
		{
				public int missionId;
				public bool isOnceMore;
		}

		
		public class DungeonMissionRewardResult
		{
			public UnifiedChanged uc;
			
			public int dungeonMissionRewardIdx;
			
			public List<RewardQuantity> dungeonMissionRewards;
		}
		
		
		/// <summary>
		/// A plain event number and count; EventPointChanged reports the result as delta and now.
		/// </summary>
		public class EventPointDef
		{
				public int eventNo;
				public int cnt;
		}
		
		public class EventPointChanged
		{
				public int eventNo;
				public int delta;
				public int now;
		}


		/*------------------------ strike battles -----------------------*/
		public class SimpleBattlePlayer
		{
				public string name;
				public long playerId;
				public int kaizinType;
				public int lv;
				public int costumeId;
				public int agitId;
				public int friendCnt;
				public int maxFriendCnt;
				public List<int> leaderCards;
				
				public string countryCode;
				public int langType;
		}
		
		/// <summary>
		/// Carries whole PartsCard and KaizinCard objects, so a helper or opponent can be shown
		/// without loading their cards separately.
		/// </summary>
		public class BattlePlayer
		{
				public string name;
				public long playerId;
				public int kaizinType;
				public int lv;
				public int ofsPower;
				public int dfsPower;
				public int costumeId;
				public int agitId;
				public int friendCnt;
				public int maxFriendCnt;
				public int strikeRank;
				
				public List<PartsCard> partsCards;
				public List<KaizinCard> kaizinCards;
				
				public string countryCode;
				public int langType;
		}


		/// <summary>
		/// Keyed by compItemId and pieceNo, the same pair used by DnaPieceQuantity and
		/// DnaPieceCntChanged.
		/// </summary>
		public class FindDnaPlayersParam
		{
				public int compItemId;
				public int pieceNo;
				public int count;
				public bool tutorial;
		}


		/// <summary>
		/// cmCeilings here is an int array, matching EndMissionParam.cmCeilings.
		/// </summary>
		public class MissionRoom
		{
				public int missionId;
				public int conquestValue;
				public int level;
				public List<FriendInfo> strangers;
				public int[] cmCeilings;
				public int raidCnt;
		}


		/// <summary>
		/// Pairs an int type with a long id.
		/// </summary>
		public class UnitId
		{
				public int type;
				public long id;
		}
		

		/// <summary>
		/// Groups DnaPiece counts under one compItemId; each piece carries a piece count and a trap
		/// count.
		/// </summary>
		public class DnaSet
		{
				public int compItemId;
				
				public List<DnaPiece> pieces;
		}
		
		
		public class DnaPiece
		{
				public int pieceCnt;
				public int trapCnt;
		}
		
		/// <summary>
		/// Names the opponent, card and piece that EndStrikeBattleParam repeats, together with the
		/// deck and item numbers used.
		/// </summary>
		public class BeginStrikeBattleParam
		{
				public long oppyPlayerId;
				public int cardId;
				public int pieceNo;
				public int helperCnt;
				public CardDeckPool cardDeckPool;

				public long[] itemNos;
		}
		
		/// <summary>
		/// entrapped is a separate flag beside the change set and the helper list.
		/// </summary>
		public class BeginStrikeBattleResult
		{
				public UnifiedChanged uc;
				public bool entrapped;
				public List<BattlePlayer> helpers;
		}
		
		public class EndStrikeBattleParam
		{
				public int winType;
				public long oppyPlayerId;
				public int cardId;
				public int pieceNo;
				
				public long coinCnt;
		
				public string actionData;
		}
		
		public class EndStrikeBattleResult
		{
				public int winType;
				public UnifiedChanged uc;
		}
		
		
				
		/// <summary>
		/// score and cards keep the client-held maximum, per the notes beside them.
		/// </summary>
		public class Mission
		{
			public int id;
			
			public bool locked; // redundant but useful in UI
			
			public int lv;
			
			public int score; // client hold max. nullableな報酬は(確定枠=100%*r%)と(確率枠=(p1%...)*r%)の合計
			public int repeat;
			public List<int> cards; // GetRewards, client hold max
		}
		
		public class MissionStage
		{
				public int id;
				public int score;

				public List<int> cards; // GetRewards, client hold max
				public List<Mission> missions;
		}
		
		/// <summary>
		/// Forms a three-level tree: an area holds stages, and each stage holds missions.
		/// </summary>
		public class MissionArea
		{
				public int id;
				public List<int> heroes;
				public List<MissionStage> stages;
				public int done;
		}
		
		/// <summary>
		/// code is an int while codeName and description give it text.
		/// </summary>
		public class ServerErrorData
		{
				public int code;
				public string codeName;
				public string description;
				public string stackTrace;
		}
		/// <summary>
		/// The same maintenance trio as CheckVersionResult, split out on its own.
		/// </summary>
		public class ServerDownData
		{
				public string serverDownUrl;
				public long serverDownBeginTime;
				public long serverDownEndTime;
		}
		
		public class ItemEquipParam
		{
				public int slot;
				public long itemNo;
				/// <summary>
				/// Builds a two-line text with a trailing newline; for slot 2 and itemNo 345 it
				/// returns "ItemEquipParam\nslot : 2, itemNo : 345\n".
				/// </summary>
				public override string ToString ()
				{
						return string.Format ("ItemEquipParam\nslot : {0}, itemNo : {1}\n", slot, itemNo);
				}
		}


		/// <summary>
		/// Unequipping names only the slot, not the item.
		/// </summary>
		public class ItemUnequipParam
		{
				public int slot;
		}
		
		
		public class MissionAreaResetParam
		{
				public int areaId;
		}
		
		/// <summary>
		/// Holds the three item kinds as typed lists, but DNA pieces only as ints.
		/// </summary>
		public class UnifiedItems
		{
				public List<NormalItem> normalItems;
				public List<KaizinCard> kaizinCards;
				public List<PartsCard> partsCards;
				public List<int> dnaPieces;
		}		
		
		/// <summary>
		/// strikeRanking is a long, like the ranking fields in RankingBoardItem.
		/// </summary>
		public class FriendInfo
		{
				public long playerId;
				public string name;
				public int lv;
				public int friendCnt;
				public int kaizinType;
				public int costumeId;
				public int agitId;
				public long contactTime;
				public string greeting;
				public long strikeRanking;
				
				public string countryCode;
				public int langType;
		}
		
		public class ShopItemDef
		{
				public int id;
				public int itemId;
				public int price;
		}
		/// <summary>
		/// Search criteria by name, id, kaizin type and language in one shape.
		/// </summary>
		public class FindFriendsParam
		{
			public int count;
			public string playerName;
			public long playerId;
			public int kaizinType;
			
			public int langType;
		}
		public class SendBefriendMsgParam
		{
				public long recipientId;
		}
		public class SendBefriendMsgResult
		{
			public int error;
		}
		
		
		public class SendCommentMsgParam
		{
				public long recipientId;
				public string comment;
				public long delMsgId;
		}
		
		
		/// <summary>
		/// Numbered 0 to 3, while ShopProductDef.type is a plain int, so a comparison with this
		/// enum needs a cast.
		/// </summary>
		public enum ShopProductType
		{
				Normal = 0,
				OneTime = 1,
				ThreeTimePerDay = 2,
				Starter = 3
		}
		
		/// <summary>
		/// isSet is an int rather than a bool; prices are ints and the sale window is a pair of
		/// longs.
		/// </summary>
		public class ShopProductDef
		{
				public int id;
				
				public string name;
				public string desc;
				
				public string icon;
				
				public int type;

				public int leftCnt;
				
				public List<RewardQuantity> rewards;
				
				public int isSet;
				
				public int payType;
				
				public int origPrice;
				
				public int salePrice;
				
				public long beginDate;

				public long endDate;
				
				public int sortF;

				public int sortC;
		}
		
		
		public class CardAlbumDef
		{
				public int itemGroupId;
				public int qualityBits;
		}
		
		
		public class BefriendMsg
		{
				public long id;
				public long time;
				public long senderId;
				public int senderLv;
				public int senderType;
				public int senderFriendCnt;
				public int senderCostumeId;
				public int senderAgitId;
				public string senderName;
				public string senderCountryCode;
				public int senderLangType;
				public string greeting;
		}
		
		
		/// <summary>
		/// senderLv is a long here but an int in BefriendMsg.
		/// </summary>
		public class CommentMsg
		{
				public long id;
				public long time;
				public string text;
				public long senderId;
				public string senderName;
				public long senderLv;
				public int senderCostumeId;
				public int senderAgitId;
				
				public int senderKaizinType;
				public string senderCountryCode;
				public int senderLangType;
		}
		
		
		/// <summary>
		/// Has the fields of StrikeLog plus id, the agit, country code and language; its type field
		/// corresponds to StrikeLog.logType.
		/// </summary>
		public class StrikeLogMsg
		{
				public long id;
				public long time;
				public int type;
				public string oppyName;
				public long oppyId;
				public int oppyKaizin;
				public int oppyCostume;
				public int oppyAgit;
				public int oppyLv;

				public string oppyCountryCode;
				public int oppyLangType;

				public int cardId;		// 攻めカード
				public int pieceNo;		// 名前入りのDNA (or トラップ名)
				/// <summary>
				/// trapUsed is an int flag, not a bool.
				/// </summary>
				public int trapUsed;	// 使われたのはトラップか？
				public int rank;
				// won or lost 負けた場合も勝った勢力がご褒美を貰う
				public long money;
				public int honor;
		}
		
		
		/// <summary>
		/// Collects the three message kinds in separate lists.
		/// </summary>
		public class UnifiedMsg
		{
				public List<BefriendMsg> befriendMsgs;
				public List<CommentMsg> commentMsgs;
				public List<StrikeLogMsg> strikeLogMsgs;
		}
		
		/// <summary>
		/// Wraps a CreateFriendResult beside the error code.
		/// </summary>
		public class AcceptBefriendMsgResult
		{
				public int error;
				public CreateFriendResult createFriendResult;
		}
		
		/// <summary>
		/// Adding a friend reports maxEnergy as a change.
		/// </summary>
		public class CreateFriendResult
		{
				public FriendInfo friendInfo;
				public IntChanged maxEnergy;
		}
		
		/// <summary>
		/// Removing a friend reports both maxEnergy and energy as changes plus a new energyRefTime.
		/// </summary>
		public class DeleteFriendResult
		{
				public long playerId;
				public IntChanged maxEnergy;
				public IntChanged energy;
				public long energyRefTime;
		}
		
		/// <summary>
		/// helperCnt, cardDeckPool and itemNos form the same triple as BeginRankingBattleParam.
		/// </summary>
		public class EnterRaidRoomParam
		{
				public int helperCnt;
				public CardDeckPool cardDeckPool;
				public long[] itemNos;
		}

		/// <summary>
		/// Energy and money come as used/final pairs rather than IntChanged or LongChanged, beside
		/// a full UnifiedChanged.
		/// </summary>
		public class EnterRaidRoomResult
		{
				public int error;
				
				public int serverNo;
				public int raidRoomId;
				
				public int usedEnergy;
				public int finalEnergy;
				public long usedMoney;
				public long finalMoney;
				
				public UnifiedChanged uc;
				
				
				public List<int> kaizinCardCnts;
				public List<int> partsCardCnts;
				
				public List<BattlePlayer> helpers;
		}
		
		/// <summary>
		/// A lobby summary of one raid room. atk and dmg are longs here, while RaidRoomStatus holds
		/// atk as an int.
		/// </summary>
		public class RaidRoomBrief2
		{
				public int raidType;
				public int serverNo;
				public int railBattleId;
				
				public int rank;
				
				// ギルド戦
				public int enemyId;
				
				// レアレイド情報
				public int raidId;
		
				public int openState;
				public int closeReason; // openState=2時に
				public long roomId; // redundant but useful
				public bool sentInvite;
				public int joined;
				
				// 残り
				public long dmg; // redundant but useful
				public int currGuts;
				public int maxGuts;
				
				// レアレイド情報
				public long atk;
				
				public int lv;
				public string raidName;
				
				public string finderName;
				public string finderMsg;
				
				public int turnCnt;
				public long ctime; // ctime + duration > now なら誰かが闘ってる r引
				public int duration;
				public long etime; // close時刻 dmg>=guts now>etime
				
				public int maxPlayerCnt;
				public int playerCnt;
				
				public List<int> kaizinCardCnts; // 貢献度index付き
				public List<int> partsCardCnts;
				public long coinCnt;
				public bool hasRewards;
		}
		
		/// <summary>
		/// The full room view with per-player records. duration is a long here and an int in
		/// RaidRoomBrief2.
		/// </summary>
		public class RaidRoomStatus
		{
				public long id;
				
				public int raidType;
				
				public string raidName;
				
				// ギルド戦
				public int enemyId;
				
				// レアレイド情報
				public int raidId;
				
				public long ctime;
				public long etime;
				public long duration;
				public int openState;
				public int closeReason;
		
				public int atk;
		
				public int currGuts;
				public int maxGuts;
				
				public int lv;
				
				public string finderName;
				public long finderId;
				public string firstAttackerName;
				public string finalAttackerName;
				
				public int playerCnt;
				public int maxPlayerCnt;
				
				/// <summary>
				/// One RaidPlayerRecord for each player in the room.
				/// </summary>
				public List<RaidPlayerRecord> playerRecords;
				
				public int turnCnt;
				public List<int> kaizinCardCnts;
				public List<int> partsCardCnts;
				public long coinCnt;
				
				public int tripleCritCnt;
		}
		
		
		public class RaidAlbumDef
		{
				public int raidId;
				public int findCnt;
		}
		
		
		public class SendRaidChatMsgParam
		{
				public string msg;
		}
		
		
		public class RaidChatMsg
		{
				public long time;
				public long playerId;
				public string playerName;
				public string msg;
		}
		
		
		/// <summary>
		/// dmg is an int here, while RaidRoomBrief2.dmg is a long.
		/// </summary>
		public class RaidPlayerRecord
		{
				public string playerName;
				public int dmg;
				public long playerId;
				public int battleCnt;
				public int lv;
				
				public int leaderId;
				public int costumeId;
				public int agitId;
				
				public string countryCode;
				public int langType;
				
				public List<int> rewardGoals; // indices of goals that are achieved by the player
		}
		
		
		/// <summary>
		/// arg1 and arg2 are strings whatever content type they refer to.
		/// </summary>
		public class UseItemParam
		{
				public int itemId;
				public int cnt;

				// 利用コンテンツ
				public int contentType; // MissionType || RaidType || ...
				public string arg1; // MissionRoomId || raidId || ...
				public string arg2; // missionId || railId || ...
		}
		
		/// <summary>
		/// Reports one stack change, not a list, beside the created items.
		/// </summary>
		public class UseItemResult
		{
				public UnifiedItems createdItems;
				public ItemStackChanged itemStack;
		}
		
		
		/// <summary>
		/// As with the other delta/now pairs, the stack before the change is now minus delta.
		/// </summary>
		public class ItemStackChanged
		{
				public int itemId;
				public int delta;
				public int now;
		}
		
		
		/// <summary>
		/// One base card and the list of material cards spent on it.
		/// </summary>
		public class EnhanceItemParam
		{
				public long baseCard;
				public List<long> matCards;
		}
		
		/// <summary>
		/// Three material slots, each with a card list, an item id and a count.
		/// </summary>
		public class EvolveItemParam
		{
				public long baseCard;
				public List<long> mtrl1Cards;
				public int mtrl1ItemId;	// 特殊効果チケットなど
				public int mtrl1Cnt;
				public List<long> mtrl2Cards;
				public int mtrl2ItemId;
				public int mtrl2Cnt;
				public List<long> mtrl3Cards;
				public int mtrl3ItemId;
				public int mtrl3Cnt;
		}
		
		/// <summary>
		/// Keeps only three card lists and adds txNo, with no item id or count per slot.
		/// </summary>
		public class EvolveItemParam2
		{
				public long txNo;
				public long baseCard;
				public List<long> mat1Cards;
				public List<long> mat2Cards;
				public List<long> mat3Cards;
		}
		
		/// <summary>
		/// Items to sell are named by long item number.
		/// </summary>
		public class SellItemsParam
		{
			public long txNo;
			public List<long> itemNos;
		}
		
		/// <summary>
		/// Returns its room as a RaidRoomBrief2, the same shape the lobby lists.
		/// </summary>
		public class OpenRaidRoomParam
		{
				public int raidId;
				public string raidName;
		}
		
		public class OpenRaidRoomResult
		{
				public RaidRoomBrief2 createdRoom;
				public UnifiedChanged uc;
		}
		
		
		/// <summary>
		/// The same facts as StrikeLogMsg without id, agit, country and language.
		/// </summary>
		public class StrikeLog
		{
				public int logType; // 負け/預け/勝ち
				public long time;
			
				public string oppyName;
				public long oppyId;
				public int oppyKaizin;
				public int oppyCostume;
				public int oppyLv;
				
				// 攻めカード
				public int cardId;
				public int pieceNo;
				public int trapUsed;
				public int rank;
				
				// won or lost 負けた場合も勝った勢力がご褒美を貰う
				public long money;
				public int honor;
		}

		public class ChangeAgitParam
		{
				public int agitId;
		}

		public class ChangeCostumeParam
		{
				public int costumeId;
		}
		
		
		public class AttendPntsRewardsDef
		{
			public int pnts;
			
			public List<RewardQuantity> rewards;
		}
		
		
		/// <summary>
		/// A generic reward line of type, id, count and reason, reused by many results and
		/// definitions.
		/// </summary>
		public class RewardQuantity
		{
				public int type;
				public int id;
				public int cnt;
				public int reason;
		}
		
		/// <summary>
		/// A gift holds any number of RewardQuantity lines.
		/// </summary>
		public class GiftBox
		{
				public long id;
				public long time;
				public int type;
				public string msg;
				public List<RewardQuantity> rewards;
		}
		
		
		/// <summary>
		/// Both the leader card layout and the strike result codes are held as plain int arrays,
		/// per the notes beside them.
		/// </summary>
		public class FriendDetailInfo
		{
				public long playerId;
				public string name;
				public int lv;
				public int friendCnt;
				
				public int kaizinType;
				public int costumeId;
				public int agitId;
		
				public int[] leaderCards; // DNA(id, num, name), kaizin(skillId, skillLv), tmice(skillId, skillLv)
				
				public string countryCode;
				public int langType;				
				
				public string greeting;
				
				public int[] recentStrikeResult; // 1:lose, 2:win
				public string[] recentStrikeOppy;
				
				public long strikeRanking;
				public int strikeWins;
				public int strikeLoses;
				
				public int kcardCnt;
				public int kcardTotalCnt;
				public int dnaCnt;
				
				public int[] recentRaid;
				
				// 仮所属
				public int legion;
				
				// added at v0.30
				public bool gotCsp; // 貰う csp の有無（回数制限）
		}
		
		
		public class SetInviteCodeParam
		{
				public long code;
		}
		
		/// <summary>
		/// For example now 7 with delta -3 means the value was 10 before.
		/// </summary>
		public class IntChanged
		{
				public int delta;
				public int now;
		}
		
		
		/// <summary>
		/// The long form of IntChanged, used for money.
		/// </summary>
		public class LongChanged
		{
				public long delta;
				public long now;
		}
		
		
		/// <summary>
		/// Adds refTime to the delta/now pair for values paired with a reference time.
		/// </summary>
		public class TimedIntChanged
		{
				public int delta;
				public int now;
				public long refTime;
		}
		
		
		/// <summary>
		/// Uses deltaCnt and finalCnt for the pair other Changed types call delta and now.
		/// </summary>
		public class DnaPieceCntChanged
		{
				public int compItemId;
				public int pieceNo;
				public int deltaCnt;
				public int finalCnt;
		}
		
		
		public class CostumeExpChanged
		{
				public int costumeId;
				public int delta;
				public int now;
		}

		
		public class EventGachaTicketChanged
		{
			public int eventNo;
			public int delta;
			public int now;
		}
		
		public class EventPntChanged
		{
			public int eventNo;
			public int delta;
			public int now;
		}
		
		public class NoticeMsg
		{
				public long time;
				public string msg;
		}
		
		/// <summary>
		/// Members after Notice take implicit values, so the reserved ones are 1 to 9 and
		/// RaidAttack is 10; a member added before RaidAttack would shift its value.
		/// </summary>
		public enum PushType
		{
			Notice = 0, // お知らせ通知
			NoticeReserved1,
			NoticeReserved2,
			NoticeReserved3,
			NoticeReserved4,
			NoticeReserved5,
			NoticeReserved6,
			NoticeReserved7,
			NoticeReserved8,
			NoticeReserved9,
			
			RaidAttack // ギルド戦攻撃通知
		}
		
		
		/// <summary>
		/// Describes an attendance event and its table of point thresholds with rewards.
		/// </summary>
		public class AttendEventDesc
		{
				public long regTime;
			
				public string name;
				public string desc;
				
				public long beginTime;
				public long endTime;
				
				public List<AttendPntsRewardsDef> rewardTable;
		}


		/// <summary>
		/// rewardCards is an int array.
		/// </summary>
		public class InviteEventDesc
		{
				public long id;
				
				public string name;
				public string descForInvitee;
				public string descForInvitor;

				public string invitingPhrase;

				public long beginTime;
				public long endTime;
				public int[] rewardCards;
		}


		/// <summary>
		/// Reports the points spent and the points left.
		/// </summary>
		public class AcceptAttendPntRewardsResult
		{
			public int comsumedAttendPnt;
			public int finalAttendPnt;
		}
		
		public class Costume
		{
				public int id;
				public int lv;
				public int xp; // exp considered expiration 
		}
		

		/// <summary>
		/// The account id and its idType sit beside platform and locale codes.
		/// </summary>
		public class CreateAccountParam
		{
				public string accountId;
				public int idType;
				public string passwd;
				public string phone;
				
				
				public string mac;
				public bool newStart; // other params are needless if newStart==false
				public int nationType;
				public int marketType;
				public int osType;
				public string uuid;
				public int utcOffset;
				
				public int langType;
				public string deviceToken;
				public string modelName;
				
				public int mcc;

				public int clientRev; // added at v0.30
		}
		
		
		public class CreateAccountResult
		{
			public int error;
			public long playerId;
			public string authKey;
			public RewardQuantity[] inviteeRewards;
		}
		
		
		public class FindAccountParam
		{
			public string uuid;
		}
		
		public class FindAccountResult
		{
			public int idType;
			public string accountId;
		}
		
		
		public class ChangePasswordParam
		{
			public string accountId;
			public string nickname;
			public string uuid;
			public string passwd;
		}
		
		public class ChangePasswordResult
		{
			public bool isSuccess;
		}
		
		
		public class ChangeAccountParam
		{
				public string oldAccountId;
				public int oldIdType;
				public string newAccountId;
				public int newIdType;
				public string newPhone;
		}
		
		
		/// <summary>
		/// The many fields of a login request.
		/// </summary>
		public class LoginParam
		{
				public string accountId;
				public int idType;
				public string passwd;
				public int clientRev;
				public int bundleRev;
				public int osType;

				public int marketType;
				public string uuid;
				public string mac;
				public int utcOffset;
				public int langType;
				
				public string deviceToken;
				public bool deviceCheck;
				
				public int mcc;
				
				// それぞれの項目の有効性はidTypeによる
				public string phone; // 電話番号変更してしまった人用（FindAccount用）
				public string modelName;
		
				// added at v0.30
				public int apiVer;  // アプリのapiバージョン　未設定だと失敗する
		}


		/// <summary>
		/// error and the player id come first; UnifiedStatus and AgitStatus at the end carry the
		/// state loaded at login.
		/// </summary>
		public class LoginResult
		{
			public int error;
			public long playerId;
			public bool supressBanner;
			public bool needCharSelect;
			public bool needPushReg;
	
			// エラー情報
			public string newAccountId;
			public int newIdType;
			
			// ここからis_loginをtrueで受け付ける。
			public string authKey;
			public List<RewardQuantity> inviteeRewards; // added at v0.27
			
			public CheckBuyCacheMyCardResult mycard;
			
			public UnifiedStatus us;
			public AgitStatus agit;
		}
		
		

		/// <summary>
		/// beginTime and interval describe a schedule, with the interval in milliseconds per its
		/// note.
		/// </summary>
		public class UnitedClass
		{
				public long beginTime;
				public int interval; // msec
				public bool isBegin;
		}
		
		/// <summary>
		/// The home-screen state: unread message ids, gift counts, events, news, calendar, mission
		/// opening times, sale products and dungeon status.
		/// </summary>
		public class AgitStatus
		{
				public int raidCnt;
				
				public List<long> commentMsgs;
				
				// 未読戦闘報告
				public List<long> beFriendMsgs;
				public List<long> strikeLogMsgs;
				
				public int giftsCount;
				public int eventGiftsCount;
				
				public int playerAttendType;
				public List<DnaSet> dnaSets;

				public List<LiveEventScrap> events;
				
				public List<TickerNews> tickerNewses;

				public AttendCalendar attendCalendar;

				/// <summary>
				/// Two levels: the outer list holds lists of MissionTimeRange, each range with its
				/// own grp and begin/end.
				/// </summary>
				public List<List<MissionTimeRange>> missionOpenTimes;
				public List<List<MissionTimeRange>> hqMissionOpenTimes;
				
				/// <summary>
				/// A single string field.
				/// </summary>
				public string clientConstantsJ;
				
				public bool isContentsRecialGacha;
				public bool isContentsEventGacha;
				public TimeSyncValues timeSyncValues;
				
				public bool itemShopEvent;
				public bool ecShopEvent;
				
				public int dailyQuestRewardCnt;
				public int dailyQuestEventRewardCnt;
				public int achievementRewardCnt;

				public List<ECTimeSaleProduct> ecTimeSaleProducts;
				public List<ECPackageProduct> ecPackageProducts;
				
				public int itemCollectionEventNo;
				public int itemCollectionPnt;
				
				public DungeonMissionStatus dungeonMissionStatus;
		}
		
		public class MissionTimeRange
		{
			public int grp;
			public long begin;
			public long end;
		}
		
		public class RegisterPushParam
		{
				public string accountId;
				public int idType;
				public string regKey;
		}
		
		
		public class StrikeRecord
		{
				public int atkWins;
				public int atkLoses;
				public int dfsWins;
				public int dfsLoses;
		}
		
		public class SetGreetingParam
		{
				public string msg;
		}
		
		/// <summary>
		/// A named deck holding card item numbers.
		/// </summary>
		public class CardDeck
		{
				public string name;
				public List<long> cards;
		}
		

		/// <summary>
		/// The active deck is held as an int beside the list of decks, not as a reference to one.
		/// </summary>
		public class CardDeckPool
		{
				public int activeDeck;
				public List<CardDeck> decks;
		}
		
		
		public class QuantityParam
		{
				public int count;
		}
		
		
		/// <summary>
		/// byEC picks between the two prices reported as nextKaizinInvenMoney and
		/// nextKaizinInvenEC.
		/// </summary>
		public class ExpandInventoryParam
		{
				public bool byEC;
		}
		
		public class ExpandInventoryResult
		{
				public int nextKaizinInvenMoney;
				public int nextKaizinInvenEC;
				public int nextKaizinInvenSize;
				
				public UnifiedChanged uc;
		}
		
		
		// カードセットで手に入りやすくなる特殊条件
		public class EventItemDropDef
		{
				public List<Condition> conditions;
				public int dropCnt;
		}
		
		public class LiveEventScrap
		{
				public int eventType; // 0:アイテム配布 1:ガチャ or アイテム配布 2:イベント区分なし（告知ページのみ）
				public int eventNo; // eventType=0,1 の時に有効
				public int resId;
				public string webUri; // イベントやガチャのページ開いた先に表示されるウェブページ
				
				public long beginTime;
				public long endTime;
		}
		
	
		/// <summary>
		/// A generic condition: a type code with two int arguments.
		/// </summary>
		public class Condition
		{
				public int condType;

				public int arg1;
				public int arg2;
		}
		
		
		public class SetEquippedItemsParam
		{
				public long[] itemNos;
		}
		
		public class CardWin
		{
				public int itemId;
				public string playerName;
		}
		
		/// <summary>
		/// Two members that share names with TickerNews.cardWin and TickerNews.notice;
		/// TickerNews.type holds their value as an int.
		/// </summary>
		public enum TickerNewsType
		{
				Notice = 0,
				CardWin = 1
		}
		
		public class TickerNews
		{
				public long id;
				public int type;
				
				public CardWin cardWin;
				public string notice;
		}
		
		public class BeginRailBattleParam
		{
				public int helperCnt;
				public int conquestValue;
		}
		
		/// <summary>
		/// maxHp and hp are longs; EndRailBattleParam reports a new hp and EndRailBattleResult
		/// returns one.
		/// </summary>
		public class BeginRailBattleResult
		{
				public int railBattleId;
				public int rank;
				
				// 対戦相手
				public int enemyId;
				public int lv;
				
				public long maxHp;
				public long hp;
				public long atk;

				public List<BattlePlayer> helpers;
				
				public UnifiedChanged uc;
		}
		
		
		public class EndRailBattleParam
		{
				public long dmg;
				public long hp;
				public int turns;
		}
		
		public class EndRailBattleResult
		{
				public long hp;
				public UnifiedChanged uc;
				public int raidCnt;
				public bool pushSent;
				
				public int rankPnt;
				public RewardQuantity stepReward;
				public int nextStepRankPnt;
				public List<RewardQuantity> nextStepRewards;
		}
		
		
		/// <summary>
		/// winRate is a float; the ranking positions are longs.
		/// </summary>
		public class MyRankingStatus
		{
				public float winRate;
				public long worldRanking;
				public long groupRanking;
				public int score; // そのイベント用の個人スコア機能は今回はありません
				public string subEventCaption;
		}
		
		
		/// <summary>
		/// openState uses the numbering listed beside it, the same values as EventOpenState.
		/// </summary>
		public class LiveEventStatus
		{
			public int eventResId;
			public int openState; // NotOpen = 0, Opened = 1, Closed = 2,
			
			public long beginTime;
			public long endTime;
			
			public string rewardsDescWebUri;
			
			public MyRankingStatus rankingStatus;
			
			public TimeSyncValues timeSyncValues;
		}
		
		public class BeginRankingBattleParam
		{
				public int helperCnt;
				public CardDeckPool cardDeckPool;
				public long[] itemNos;
		}
		
		/// <summary>
		/// Int constants rather than an enum, matching the int BeginRankingBattleResult.oppyType.
		/// </summary>
		public class PvpBattleOpponentType
		{
			public const int User = 0;
			public const int WinnerNpc = 1;
			public const int EventNpc = 2;
		}
		
		public class BeginRankingBattleResult
		{
			// BattlePlayerを流用する
			public BattlePlayer oppy;
			
			public int oppyType;
			public UnifiedChanged uc;
			
			public List<BattlePlayer> helpers;
		}
		
		/// <summary>
		/// coinCnt, winType and actionData match EndStrikeBattleParam, plus a turn count.
		/// </summary>
		public class EndRankingBattleParam
		{
				public int winType;
				public long oppyPlayerId;
				public long coinCnt;
				public int turns;
				
				public string actionData;
		}

		public class EndRankingBattleResult
		{
			public int[] definedScores;
			public int straightWins;
			public UnifiedChanged uc;
			
			public int rankPnt;
			public RewardQuantity stepReward;
			public int nextStepRankPnt;
			public List<RewardQuantity> nextStepRewards;
		}
		
		
		public class BeginMiscBattleParam
		{
				public int helperCnt;
		}
		
		public class BeginMiscBattleResult
		{
				public UnifiedChanged uc;
				public List<BattlePlayer> helpers;
		}

		/// <summary>
		/// No fields: the request only marks that the battle ended.
		/// </summary>
		public class EndMiscBattleParam
		{
		}
		
		public class EndMiscBattleResult
		{
				public UnifiedChanged uc;
		}
		
		
		/// <summary>
		/// queryType takes the RankingBoardQueryType values 0 to 3.
		/// </summary>
		public class GetRankingBoardParam
		{
				public int queryType;
				public int queryParam;
		}
		
		
		public class RankingBoardItem
		{
				public long playerId;
				
				public int agitId;
				public int costumeId;
				public int kaizinType;
				
				public long lv;
				public string name;
				public string countryCode;
				public int langType;
				
				public long ranking;
				public long vranking;
				public int score;
		}
		
		
		
		// カード総覧のデータ
		public class CardAlbum
		{
			public int[] rewards; // どの報酬を受け取ったか
			public int[][] cards; // どのカードを何枚、見たか
		}
		
		
		
		public class GetAllRaidRewardsResult
		{
				public List<long> checkedRooms;
				public UnifiedChanged uc;
		}
		
		/// <summary>
		/// type is a plain int.
		/// </summary>
		public class PushMessage{
				public int type;
			public string msg;
			public string sender;
		}
		
		
		public class CreatePayloadParam
		{
		    public string productId;
		    public string phoneModel; // 機種情報（Apple）
		    
		    public int dealerType; // com.androidjp.mycard.DealerType && com.mycard.sdk.mobilelite.entity.DealerType   元々mycardへ送るものなので　変えずになれたのを送る
		}
		
		
		public class CreatePayloadResult
		{
		    public int error;
		    public string payload;
		    
		    public string tid;
		    public string bpInfo;
		}
		
		
		
		public class ConsumeProductParam
		{
		    public string productId;
		}
		
		
		
		public class ConsumeProductResult
		{
		    public int error;
		    
		    public int deltaEC;
		    public int finalEC;
		}
		
		
		public class Purchase
		{
			public string itemType;
			public string signature;
			public string purchaseData;
			public string productId;
		}
		
		/// <summary>
		/// receiptData is a string here, while the Android form takes a System.Object, so any
		/// object graph can go there.
		/// </summary>
		public class CheckPurchaseParam
		{
			public int dealerType;
			public string receiptData;
			
			// added at v0.30
			public long playerId;
			public string modelName;
		}
		public class CheckPurchaseParamAndroid
		{
			public int dealerType;
			public System.Object receiptData;
			
			// added at v0.30
			public long playerId;
			public string modelName;
		}

		public class CheckPurchaseResult
		{
			public int error;
			public int ecResult; // ベリー返還結果
		}
		
		/// <summary>
		/// None is 0, the int default, so an error field left unset reads as None.
		/// </summary>
		public class PurchaseError
		{
			public const int None = 0;
			public const int AlreayProcessed = 1;
			public const int InvalidReceipt = 2;
			public const int RecepitIsValidNoEC = 3;
		}
		/// <summary>
		/// Also has None as 0, with codes up to 4.
		/// </summary>
		public class PayloadError
		{
			public const int None = 0;
			public const int AlreadyProcessed = 1;
			public const int InvalidReceipt = 2;
			public const int ExpirationDate = 3;
			public const int BuyCntLimitOver = 4;
		}
		
		/// <summary>
		/// Reports a purchase count beside the EC delta and final amount.
		/// </summary>
		public class CheckBuyCacheMyCardResult
		{
		    public int error;
		    
		    public int buyCnt;
		    public int deltaEC;
		    public int finalEC;
		}
		
		
		public class AttendCalendar
		{
				public List<RewardQuantity> rewards;
				public int attendCnt;
		}
		
		/// <summary>
		/// An attack multiplier for one item id over a date window.
		/// </summary>
		public class CardOption
		{
				// カードセットなどで手に入りやすくなっている特殊条件
				public int itemId;
				public int atkMul;
				public long beginDate;
				public long endDate;
		}
		
		/// <summary>
		/// Holds the single and eleven-draw prices and end dates separately.
		/// </summary>
		public class GachaSaleInfo
		{
				public int firstSalePrice;
				public int salePrice;
				public long endDate;
				
				public int firstSalePrice11;
				public int salePrice11;
				public long endDate11;
		}
		
		// ralratia ギフトチェックパラメータ
		public class CheckRalratiaGiftParam
		{
				public string giftData;
		}
		
		public class CheckInviteCodeParam
		{
				public long code;
		}
		
		
		public class CheckInviteCodeResult
		{
				// invite_result API のes_errorの種類
				//    ID:385 view_user_code :: 0::ok,  1:招待コードNG（入力漏れ）, 2:招待コードNG（ユーザーIDがありません。）

				public int error;
		}
		
		/// <summary>
		/// The values 0, 1 and 2 line up with the codes described on CheckInviteCodeResult.
		/// </summary>
		public class CheckInviteCodeError
		{
			public const int None = 0;
			public const int InviteCodeIsNull = 1;
			public const int NotExistPlayerID = 2;
		}
		
		public class CheckPreregCodeParam
		{
				public string code;
		}
		
		
		public class CheckPreregCodeResult
		{
				public int error;

				public UnifiedChanged uc;
		}


		/// <summary>
		/// None is 0, like the other error constant classes.
		/// </summary>
		public class CheckPreregCodeError
		{
			public const int None = 0;
			public const int AlreadyProcessed = 1;
			public const int InvalidCode = 2;
			public const int UsedCode = 3;
			public const int ExpiredCode = 4;
		}
		
		
		/// <summary>
		/// Holds the server clock and the energy values of Player; syncEnergyValues is a separate
		/// flag beside them.
		/// </summary>
		public class TimeSyncValues
		{
				public long serverClock;
				public bool syncEnergyValues;
				public int energy;
				public int maxEnergy;
				public long energyRefTime;
				public int battleEnergy;
				public long battleEnergyRefTime;
				public int extraBattleEnergy;
		}
		
		public class CompleteTutorialResult
		{
				public UnifiedChanged uc;
				public List<int> rewardIds; // チュートリアル完了に紐付いている報酬
		}
		
		/// <summary>
		/// Lists rooms as RaidRoomBrief2 and carries its own event status and sync values.
		/// </summary>
		public class RaidLobbyStatus
		{
				public bool hasRewards;
				public List<RaidRoomBrief2> rooms;
				
				public LiveEventStatus eventStatus;
				
				public TimeSyncValues timeSyncValues;
		}
		
		
		public class SetLangTypeResult
		{
			public CheckVersionResult urls;
		}
		
		public class StartServerMigrationParam
		{
				public string accountName;
				public bool forced;
				public string password;
				public string playerName;
		}
		
		public class ServerMigrationResult
		{
				public int error;
				public string playerName;
				public int lv;
		}
		
		/// <summary>
		/// The result echoes a list of message ids in the same shape as the request.
		/// </summary>
		public class DeleteMsgsParam
		{
				public List<long> msgIds;
		}
		
		public class DeleteMsgsResult
		{
				public List<long> msgIds;
		}
		
		/// <summary>
		/// slot takes 1 to 5, per the note beside it.
		/// </summary>
		public class TrainSocketParam
		{
				public long baseCard;
				public int slot; // 1-5
				public List<long> matCards;
		}
		
		public class EquipSocketParam
		{
				public long baseCard;
				public int slot; // 1-5
				public long partsCard;
				public bool useDnaCode;
				public bool useMemoryItem;
		}
		
		public class EnhanceSkillParam
		{
				public long baseCard;
				public bool useMemoryItem;
		}
		
		/// <summary>
		/// successType is a plain int beside the change set.
		/// </summary>
		public class EnhanceSkillResult
		{
				public int successType;
				
				public UnifiedChanged uc;
		}
		
		public class SetSupportersParam
		{
				// supType = 1の時はsupporters.Countは1
				// supType = 2の時はsupporters.Countは3
				
				public long baseCard;
				public int type;
				public List<long> supporters;
		}
		
		
		/// <summary>
		/// One box's stats, reset time, price and winner names.
		/// </summary>
		public class GachaBoxInfo
		{
				public List<GachaBoxStat> stats;
				public long resetTime;
				public string cardReviewWebUrl;
				public string winner1;
				public string winner2;
				public int gachaPrice;
				public int gacha11Price;
		}
		
		public class GachaHomeInfo
		{
				public GachaSaleInfo specialGachaSale;
				public GachaSaleInfo racialGachaSale;
				public GachaBoxInfo eventGacha;
				public GachaBoxInfo specialGacha;
				
				public List<GachaBoxInfo> racialGacha;
				
				public int eventGachaTicket;
				public int eventGachaEventNo;
				
				public bool isContentsRecialGacha;
				public bool isContentsEventGacha;
				public bool eventGachaEnabled;
		}
		
		
		/// <summary>
		/// cardId starts at -1 instead of 0; size and draws count the box.
		/// </summary>
		public class GachaBoxStat
		{
				public int size;
				public int draws;
				public int cardId = -1;
		}
		
		
		public class PlayGachaResult
		{
				public int error;
				public UnifiedChanged uc;
				public List<GachaBoxStat> boxStats;
				public string winner1;
				public string winner2;
				public GachaSaleInfo saleInfo;
		}
		

		public class PlayGachaError
		{
			public const int None = 0;
			public const int GachaBoxShortage = 1;
			public const int GachaNotReady = 2;
			public const int TooBusy = 3;
		}
		
		
		/// <summary>
		/// itemId starts at -1, so a stack never given an item reads -1.
		/// </summary>
		public class ItemActivityStack
		{
				public int itemId = -1;
				public long cnt;
		}

		public class ItemActivityStatus
		{
				/// <summary>
				/// Each initializer builds an array of exactly four slots, all null at first, so
				/// code must check a slot for null before using it unless the field is replaced.
				/// </summary>
				public ItemActivityStack[] missionDrinks = new ItemActivityStack[4];
				public ItemActivityStack[] battleDrinks = new ItemActivityStack[4];
		}
		
		
		public class GetEcProductsParam
		{
		    public int marketType; // com.androidjp.mycard.DealerType && com.mycard.sdk.mobilelite.entity.DealerType   元々mycardへ送るものなので　変えずになれたのを送る

  		    public int langType; // ギフトの言語を反映させるためにパラメータとして追加
		}
		
		
		/// <summary>
		/// Quantities are ints; the percentages are whole numbers.
		/// </summary>
		public class EcProduct
		{
		    public string productCode; // 販売で使用されるcode
		    public int ecOrigQuantity; // 元のEC数
		    public int ecBonusPercent; // EC数の増加％
		    public int ecActualQuantity; // 最終EC数
		    public int ecEventBonusPercent; // ボーナスイベント用に計算されてあるEC数の増加％ 現在は使用しない事になった
		    public string icon;
		    public string name;
		}
		
		
		/// <summary>
		/// None is 0, so a state left unset reads as None.
		/// </summary>
		public class DailyQuestRewardState
		{
			public const int None = 0;
			public const int Exist = 1;
			public const int Got = 2;
		}
		
		public class DailyQuestStatus
		{
				public string caption; // 表示キャプション
				public int goalCnt; // ゴールcnt
				public int doneCnt; // 達成cnt
				public int state; // 報酬の状態
				public List<RewardQuantity> rewards; // 達成した報酬リスト
		}
		
		public class DailyQuestRewardsParam
		{
				public int questId;
		}
		
		public class DailyQuestRewardsResult
		{
				public UnifiedChanged uc;
				public List<DailyQuestStatus> statuses;
		}
		
		
		/// <summary>
		/// Only None and Exist; there is no Got value as in DailyQuestRewardState.
		/// </summary>
		public class AchievementState
		{
			public const int None = 0;
			public const int Exist = 1;
		}
		
		public class AchievementStatus
		{
				public int id; // 実績ID
				public string caption; // 表示キャプション
				public int goalCnt; // ゴールcnt
				public int doneCnt; // 達成cnt 未達成なら0
				public int state; // 報酬の状態
				public List<RewardQuantity> rewards; // 実績報酬リスト
		}
		
		public class AchievementRewardsParam
		{
				public int achieveId;
		}
		
		public class AchievementRewardsResult
		{
				public UnifiedChanged uc;
				public List<AchievementStatus> statuses;
		}
		
		/// <summary>
		/// Prices are strings while percentages are ints. By the formula in the salePercent note, a
		/// price of 999 at 30 percent gives (int)(999 * 70 / 100f) = 699, since the cast truncates
		/// 699.3.
		/// </summary>
		public class ECTimeSaleProduct
		{
			public string productCode; // 販売で使用されるcode
			public int ecQuantity; // EC数（加算される量）
			public string origPrice; // 元値（元値から％OFFになります。ex origPrice=\4200, salePercent=30% → 販売価格は294円
			public string salePrice; // salePercentが0の場合は強制的にorigPriceで表示されます
			public int salePercent; // price--で表示される下の値段（現地通貨で求める必要がありますので気をつける事）(int)((float)price * (float)(100 - saleParam) / 100f);
			public int ecBonusPercent; // EC数増加％
			public int ecEventBonusPercent; // ボーナスイベント用に計算されてあるEC数の増加％（負の数入っています）
			public string name;
			public string icon;
		}
		
		public class ECPackageProduct
		{
			public string productCode; // 販売で使用されるcode
			public int ecOrigQuantity; // EC元のEC数
			public int ecBonusPercent; // EC数の増加％
			public int ecActualQuantity; // 最終EC数
			public int ecEventBonusPercent; // ボーナスイベント用に計算されてあるEC数の増加％ 現在は使用しない事になった
			public string icon;
			public string name;
			public long beginTime; // 販売の開始日時
			public long endTime; // 販売の終了日時
			public int total; // 売る側の総数
			public int remain; // この端末の残り購入可能数
			public List<RewardQuantity> rewards; // EC購入報酬リスト
		}
		
		/// <summary>
		/// The item shop reuses the EC time-sale product list.
		/// </summary>
		public class ItemShopInfo
		{
				public List<ShopProductDef> products;
				
				public List<ECTimeSaleProduct> ecTimeSaleProducts;
		}
		
		/// <summary>
		/// The EC shop has plain products, time-sale products and package products.
		/// </summary>
		public class ECShopInfo
		{
  				public List<EcProduct> products;
				
				public List<ECTimeSaleProduct> ecTimeSaleProducts;
				
				public List<ECPackageProduct> ecPackageProducts;
		}
		
		
		/// <summary>
		/// Members take implicit values from ScenarioMission as 0 to DungeonMission as 14, so
		/// adding a member in the middle renumbers those after it.
		/// </summary>
		public enum ContentType
		{
			ScenarioMission,
			GuerrillaMission,
			SecretMission,
			Raid,
			DNABattle,
			RankingBattle,
			Evolution,
			Enhancement,
			LimitBreak,
			SkillUp,
			Inventory,
			Equip,
			Train,
			Shop,
			
			DungeonMission
		}
		
		
		/// <summary>
		/// The values 0, 1 and 2 match the openState numbering noted on LiveEventStatus.
		/// </summary>
		public enum EventOpenState
		{
			NotOpen = 0,
			Opened = 1,
			Closed = 2
		}
		
		/// <summary>
		/// InvalidType is -1 and the rest count up from CmResult at 0 to SceneEvent at 7.
		/// </summary>
		public enum ClientActionType
		{
			InvalidType = -1,
			
			CmResult = 0,
			TmResult,
			BattleStart,
			BattleEnd,
			UseItem,
			
			ConsumeBe,
			AllOutAttack,
			
			SceneEvent
		}
		
		/// <summary>
		/// NearPlayer is 0 and the members after it are 1 to 3.
		/// </summary>
		public enum RankingBoardQueryType
		{
			NearPlayer = 0,
			TopList,
			UpperList,
			LowerList
		}

		/// <summary>
		/// Holds enums that other code reaches as Entity.Def.X.
		/// </summary>
		public class Def
		{
				/// <summary>
				/// Each member takes its value from CommonDefine.AccountIdType, so casting a
				/// LoginType to an int gives that account id type's value.
				/// </summary>
				public enum LoginType
				{
						RalratiaLogin = CommonDefine.AccountIdType.NORM,
						FacebookLogin = CommonDefine.AccountIdType.FB,
						GuestLogin = CommonDefine.AccountIdType.UUID,
				}

				/// <summary>
				/// Members take implicit values from 0 for ItemPoint to 8 for Sustainer.
				/// </summary>
				public enum GetItemType
				{
						ItemPoint,
						KaizinCard,
						KaizinCardDuplicate,
						Korekusyon,
						MissionClearItemSet,
						RaidItemPoint,
						RaidKnockedOutReward,
						RegionRankingReward,
						Sustainer,
				}
		}
}
