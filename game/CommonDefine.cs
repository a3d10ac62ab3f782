/// <summary>
/// Gathers the game's shared numeric constants: capacity limits and costs at the top level, and
/// nested classes that group related integer codes for slots, items, rewards, results, stores and
/// accounts. Most groups are classes of const int rather than enums, so their members compare
/// directly with plain int fields without a cast, but nothing limits a variable to the listed
/// values. A few real enums sit near the end. The nested Tutorial class is the only part with
/// methods; they map a leader KaizinType to fixed tutorial ids. Every const is copied into each
/// caller when that caller is compiled, so changing a value needs the callers rebuilt.
/// </summary>
public class CommonDefine
{
    /// <summary>
    /// Its value -1 matches PlayerAttendType.None, TMReelValue.Null, the -1 members of the enums
    /// below and the -1 that both Tutorial lookups return for an unlisted type.
    /// </summary>
    public const int INVALID_ID = -1;

    public const int MAX_SLOT_PATTERNS = 15;        // 슬롯 패턴 최대 개수    
    public const int SLOT_REELS_COUNT = 5;
    public const int LEADER_CARD_SLOTS_COUNT = 3;
    /// <summary>
    /// The 16 slots form two ranges set by the constants below: parts slots 0–3
    /// (EQUIP_SLOTS_PARTS_BEGIN 0, count 4) and slots 4–15 (EQUIP_SLOTS_KAIZIN_BEGIN 4, count 12),
    /// so 4 + 12 has to stay equal to this total; EquipmentSlotType names the same 16 positions.
    /// </summary>
    public const int EQUIP_SLOTS_COUNT = 16;        // 장착장비 슬롯 최대 개수 // 기존 장착슬롯. + 추가파츠 카드(예약장착카드용) (4 + 12)
    public const int EQUIP_SLOTS_PARTS_BEGIN = 0;
    public const int EQUIP_SLOTS_PARTS_COUNT = 4;
    /// <summary>
    /// Equals EQUIP_SLOTS_PARTS_BEGIN + EQUIP_SLOTS_PARTS_COUNT (0 + 4), so this range starts right
    /// after the parts range; its last index is 4 + 12 - 1 = 15, which is
    /// EquipmentSlotType.Kaizin11.
    /// </summary>
    public const int EQUIP_SLOTS_KAIZIN_BEGIN = 4;  // 12슬롯 장착장비. ( ArmorCard, AccessaryCard, ClassCard + 추가 3) 
    public const int EQUIP_SLOTS_KAIZIN_COUNT = 12; //-> 예약장착슬롯(total 4) 4개만 있으면되는데..
    public const int DNA_SLOTS_COUNT = 7;
    public const int GACHA_CONSPIRACY_COST = 100;
    public const int MAX_SERIAL_GACHA_CONSPIRACY_COUNT = 10;
    public const int DNA_MAX_TRAPS = 9;

    /// <summary>
    /// Example by the rate in the trailing note: a victory reward of 5 gives 5 * 12 = 60 coins.
    /// </summary>
    public const int STRIKE_REWARD_COINS_EXCHANGE_RATE = 12; // 승리보상 * 12 == 획득코인 
    /// <summary>
    /// A win is worth 3 honor and 3 rank points against 1 of each for a loss, so winning counts
    /// three times as much in both.
    /// </summary>
    public const int STRIKE_REWARD_WIN_HONOR_PNT = 3;
    public const int STRIKE_REWARD_WIN_RANK_PNT = 3;
    public const int STRIKE_REWARD_LOSE_HONOR_PNT = 1;
    public const int STRIKE_REWARD_LOSE_RANK_PNT = 1;

    // 2차 변경
    public const int INITIAL_MAX_PARTS_CARDS = 60;
    public const int INITIAL_MAX_NORMAL_ITEMS = 60;

    public const int ENERGY_INCREMENT_PER_FRIEND = 1;   

    /// <summary>
    /// Resurrect has two separate prices, 100 in EC and 3 in energy, and each can be changed on its
    /// own.
    /// </summary>
    public const int REQUIRED_EC_FOR_RESURRECT = 100;
    public const int REQUIRED_ENERGY_FOR_RESURRECT = 3;

    public const int PUBLIC_RAID_MAX_COUNT = 10;

    public const int MAX_PRESENTS = 250;
    public const int MAX_DECK_COUNT = 5;
    /// <summary>
    /// EXTRA_BATTLE_ENERGY (2) is kept as its own value rather than folded into the cap of 5; where
    /// both apply, 5 + 2 gives 7.
    /// </summary>
    public const int MAX_BATTLE_ENERGY = 5;
    public const int EXTRA_BATTLE_ENERGY = 2;        

    //!suppoter
    public const int MAX_SUPPORTER_COUNT = 6;
    /// <summary>
    /// LOCKED_SUPPORTER_SLOT_NO, EMPTY_SUPPORTER_SLOT_NO and SupporterType.None all equal 0, so a
    /// slot value of 0 passes a test against any of them, and this number alone cannot tell a
    /// locked slot from an empty one.
    /// </summary>
    public const int LOCKED_SUPPORTER_SLOT_NO = 0; //0번은 락된 슬롯.
    public const int EMPTY_SUPPORTER_SLOT_NO = 0; //서포터를 등록하지 않았을시에..

    public const int MAX_PLAYER_NAME_LENGTH = 10;

    /// <summary>
    /// Ids run 0–4 and then jump to 23, so the set is not a contiguous range and cannot be walked
    /// as 0..n.
    /// </summary>
    public class NormalItem
    {
        public const int RECOVER_STRIKE_POINT_POTION_ITEM_ID = 0;   // 체력회복제
        public const int RECOVER_FULL_POTION_ITEM_ID = 1;           // 완전회복제        
        public const int PARTS_STAT_PROTECTOR_ITEM_ID = 2;          // 부품 스텟 방어제
        public const int TRAP_ID = 3;                               // 함정
        public const int RANDOM_BOX_ITEM_ID = 4;                    // 상자
        public const int MASTER_EVOLVE_ITEM_ID = 23;                // 진화의_열쇠
    }   
    public class BattleType
    {
        public const int Accident = 0;
        public const int Enemy = 1;
    }
    /// <summary>
    /// Positions within the 16 equip slots. The four named parts slots 0–3 have the same numbers as
    /// PartsCategoryType (WeaponCard 0 through KlassCard 3), and KaizinN sits at
    /// EQUIP_SLOTS_KAIZIN_BEGIN + N; for example, Kaizin5 = 4 + 5 = 9.
    /// </summary>
    public class EquipmentSlotType
    {
        public const int Weapon  = 0;
        public const int Armor   = 1;
        public const int Acc     = 2;
        public const int Klass   = 3;

        public const int Kaizin0 = 4;
        public const int Kaizin1 = 5;
        public const int Kaizin2 = 6;
        public const int Kaizin3 = 7;
        public const int Kaizin4 = 8;
        public const int Kaizin5 = 9;
        public const int Kaizin6 = 10;
        public const int Kaizin7 = 11;
        public const int Kaizin8 = 12;
        public const int Kaizin9 = 13;
        public const int Kaizin10 = 14;
        public const int Kaizin11 = 15;
    }
    public class ItemCategoryType
    {
        public const int NormalItem = 0;   //일반 아이템. // 진화의 열쇠..
        public const int KaizinCard = 1;   //개진카드
        public const int PartsCard = 2;   //파츠카드
        public const int Reserved = 3;   //직업카드 -> 예약장착 카드
        public const int DnaPiece = 4;   // DNA
        public const int Etc = 5;
    }
    /// <summary>
    /// Values rise from 0 to 5 in the listed order, so comparing the numbers orders rarities the
    /// same way this list does.
    /// </summary>
    public class RarityType
    {
        public const int Common = 0;   //콤몬
        public const int Uncommon = 1;   //언콤
        public const int Rare = 2;   //레어
        public const int Legend = 3;   //레젼드
        public const int Transcendental = 4;   //초월
        public const int SuperRarePlus = 5;   //슈퍼레어+
    }
    public class MissionBonusMode
    {
        public const int None = 0;
        public const int Maximum = 1;   // 코인 최대 획득
        public const int Burst = 2;     // 몬스터카드 픽업 확률 UP
    }
    /// <summary>
    /// COUNT is 3, one past Final, so it equals the number of levels and can size an array indexed
    /// by them (indices 0, 1, 2).
    /// </summary>
    public class MissionLevelType
    {
        public const int Normal = 0;
        public const int Fever = 1;
        public const int Final = 2;
        public const int COUNT = 3;
    }
    public class OriginalityType
    {
        public const int Normal = 0;
        public const int Original = 1;
    }
    public class PartsCategoryType
    {
        public const int WeaponCard = 0;
        public const int ArmorCard = 1;
        public const int AccCard = 2;
        public const int KlassCard = 3;
    }
    /// <summary>
    /// None is -1 rather than 0, so 0 in this group is the General value and not an empty one.
    /// </summary>
    public class PlayerAttendType
    {
        public const int None = -1;
        public const int General = 0;       // 일반 유저.
        public const int Retention = 1;     // 리텐션 대상자
        public const int ComeBack = 2;      // 컴백 대상자 
    }
    /// <summary>
    /// Each value equals the match length it names (Two = 2, Three = 3), so it can serve directly
    /// as a count; None is 0 and 1 is not listed.
    /// </summary>
    public class ReelMatchCountType
    {
        public const int None = 0;
        public const int Two = 2;
        public const int Three = 3;
    }
    /// <summary>
    /// Null is -1. It is declared last but is numerically below Normal (0), so a test such as value
    /// &gt;= 0 separates it from the other four.
    /// </summary>
    public class TMReelValue
    {
        public const int Normal = 0;
        public const int Special = 1;
        public const int Steal = 2;
        public const int Provoke = 3;
        public const int Sleep = 4;
        public const int Null = -1;
    }
    public class UnitType
    {
        public const int Enemy = 0;
        public const int KaizinCard = 1;
    }
    public class AcceptBefriendMsgErrorType
    {
        public const int None = 0;
        public const int YourFriendsFull = 1;
        public const int OppyFriendsFull = 2;
        public const int AlreadyYourFriend = 3;
        public const int InvalidFriendId = 4;
    }
    public class EnterRaidRoomResultErrorType
    {
        public const int None = 0;
        public const int AlreadyClosed = 1;
        public const int Full = 2;
    }
    /// <summary>
    /// Success here is 0 under the name BuyComplete, unlike the None = 0 used by the neighbouring
    /// result groups.
    /// </summary>
    public class BuyMyCardResultErrorType
    {
        public const int BuyComplete = 0;
        public const int InvalidAccount = 1;
        public const int InvalidBuyProcess = 2;
        public const int HoldBuyProcess = 3;
    }
    /// <summary>
    /// Plain ids 0–4 written in hex; they are not bit flags, since HiddenFortress (3) equals
    /// MagnaZoger | RiseForJustice (1 | 2).
    /// </summary>
    public class RaidType
    {
        public const int RailEnemy = 0x00000000;
        public const int MagnaZoger = 0x00000001;
        public const int RiseForJustice = 0x00000002;
        public const int HiddenFortress = 0x00000003;
        public const int UltraGuardian = 0x00000004;
    }
    public class RaidOpenState
    {
        public const int None = 0;
        public const int Opened = 1;
        public const int Closed = 2;
        public const int Deleted = 3;
    }
    public class RaidCloseReasonType
    {
        public const int TimeExpired = 0;   // 정해진 시간 경과
        public const int BossDead = 1;  // 참가자 모두 사망 // Raid Target 사망
        public const int Other = 2;
    }
    public class RaidTurnErrorType
    {
        public const int None = 0;
        public const int AlreadyClosed = 1;
    }
    /// <summary>
    /// Split by side: 0 and 1 for the attacking side, 2 and 3 for the defending side, with the win
    /// case first in each pair.
    /// </summary>
    public class StrikeLogType
    {
        public const int AtkWin = 0;
        public const int AtkLose = 1;
        public const int DfsWin = 2;
        public const int DfsLose = 3;
    }
    /// <summary>
    /// Numbered 0–21 with no gaps; Unused1 and Unused2 still hold 7 and 8, so Exp keeps the value
    /// 9.
    /// </summary>
    public class RewardType
    {
        public const int None = 0;
        public const int Money = 1;
        public const int Item = 2;
        public const int Costume = 3;
        public const int Agit = 4;
        public const int InventoryLv = 5;
        public const int BattleEnergy = 6;
        public const int Unused1 = 7;
        public const int Unused2 = 8;
        public const int Exp = 9;
        public const int EventGachaTicket = 10;
        public const int GachaTicket = 11;
        public const int RacialGachaTicket = 12;        
        public const int ConspiracyPnt = 13;
        public const int HiramekiPnt = 14;
        public const int StrikePnt = 15;
        public const int Energy = 16;
        public const int HonorPnt = 17;
        public const int RankPnt = 18;
        public const int EC = 19;
        public const int Dna = 20;
        public const int Aide = 21;
    }
    public class ConditionType
    {
        public const int None = 0;
        public const int Level = 1;
        public const int AreaClear = 2;
        public const int RaidClear = 3;
        public const int KCardFound = 4;
        public const int CMPattern = 5;             // * | 맞춰서 검사 | 1;2;3~~
        public const int DualAttackResult = 6;      // * | 카드 대전 공격 결과
        public const int DualDefenseResult = 7;     // * | 카드 대전 방어 결과
    }
    public class GiftType
    {       
        public const int General = 0;           // 일반      보낸 아이템.
        public const int DailyReward = 1;       // 일간      Inventory 부족해서 옮겨진 아이템
        public const int AttendPntReward = 2;   // 출석 보상 Inventory 부족해서 옮겨진 아이템
        public const int InvitorReward = 3;     // 초대자 보상
        public const int InviteeReward = 4;     // 피초대자 보상
        public const int InventoryFull = 5;     // 얻을 수 없는 아이템들은 다 선물함으로
        public const int EventReward = 6;       // 이벤트 보상
        public const int CollectionReward = 7;  // 컬렉션 보상.(이벤트)
        public const int ShortTermAttendReward = 8; // 단기 이벤트 출석 자동입수 아이템.
        public const int RetentionReward = 9;       // 리텐션처리를 위한 보상.
        public const int DailyAttendReward = 10;    // 데일리 이벤트 출석 자동입수 아이템.
        public const int DailyQuestReward = 11;     // 데일리 퀘스트 리워드.
        public const int CombackRetentionReward = 12; // 컴백 리텐션 처리용 리워드.
        public const int PackageBuy = 13;           // 패키지 상품 구매로 인한 우편 발송
        public const int AchievementReward = 14;    // 업적 보상 우편 발송
    }
    /// <summary>
    /// Kor, Jpn and Tcn have the same numbers (1, 2, 3) as the same-named LangType members, and
    /// Global 0 has the same number as LangType.Eng 0.
    /// </summary>
    public class NationType
    {
        public const int Global = 0;
        public const int Kor = 1;
        public const int Jpn = 2;
        public const int Tcn = 3;
    }
    public class OsType
    {
        public const int Andriod = 0;
        public const int IOS = 1;
    }
    public class AccountIdType
    {
        public const int UUID = 0;
        public const int GV = 1;
        public const int Developer = 2;
        public const int FB = 3;
        public const int NORM = 4;
    }
    public class AccountCreationError
    {
        public const int None = 0;
        public const int AlreadyExists = 1;
        public const int BadIdFormat = 2;
        public const int NoAvailable = 3;
        public const int LockedUUID = 4;
        public const int NotUse = 5;
    }
    public class LoginError
    {
        public const int None = 0;
        public const int AccountNotFound = 1;
        public const int BlockedAccount = 2;
        public const int OldAccount = 3;
        public const int InvalidClientVersion = 4;
        public const int InvalidPasswd = 5;
        public const int DeviceNotMatch = 6;    // 일반계정 로그인시 디바이스가 정보가 다를 경우(changeDeviceToken에서 기록된 값과 다른 경우)
        public const int MigratedAccount = 7; // 서버 이전됨
    }
    public class SendBefriendMsgError
    {
        public const int None = 0;
        public const int NotAllowedToSelf = 1;
        public const int SentAlready = 2;
        public const int InvalidRecipientId = 2;
    }
    public class BattleResultType
    {
        public const int None = 0;
        public const int Win = 1;
        public const int Lose = 2;
        public const int Throw = 3;
    }
    /// <summary>
    /// Numbering starts at 1, so no member has the value 0.
    /// </summary>
    public class LiveEventType
    {
        public const int ItemCollection = 1;
        // 노말 아이템 보상
        public const int RailBattleRanking = 2;
        // Tutorial Event
        public const int PVPBattleRanking = 3;
        // Ranking Event
        public const int FriendInvite = 4;
        // 초대 이벤트. 
    }
    public class CreatePlayerError
    {
        public const int None = 0;
        public const int NameAlreadyExists = 1;
        public const int InvalidInviteCode = 2;
        public const int InvalidNameType = 3;
    }
    public class MarketType
    {
        public const int Google = 0;
        public const int Apple = 1;
        public const int SkT = 2;
        public const int MyCard = 3;
    }
    /// <summary>
    /// Values skip 3 and 7, so these codes are not a contiguous range.
    /// </summary>
    public class ServerMigrationError
    {
        public const int None = 0;
        public const int AlreadyRequested = 1;
        public const int AlreadyMigrated = 2;
        public const int GiftBoxMustBeEmpty = 4;
        public const int DuplicatedAccount = 5;
        public const int DuplicatedPlayerName = 6;
        public const int CannotForceMigration = 8;
        public const int InvalidAccountName = 9;
        public const int InvalidPlayerName = 10;
    }
    /// <summary>
    /// EC is 0 and the five powder kinds take 1–5, followed by the stone, the coin and three ticket
    /// kinds at 6–10.
    /// </summary>
    public class ShopPaymentType
    {
        public const int EC = 0;
        public const int PowderRed = 1;
        public const int PowderGreen = 2;
        public const int PowderWhite = 3;
        public const int PowderBlue = 4;
        public const int PowderYellow = 5;
        public const int SpiritStone = 6;
        public const int EmpireCoin = 7;
        public const int PremiumGachaTicket = 8;
        public const int EventGachaTicket = 9;
        public const int KaizingGachaTicket = 10;
    }
    /// <summary>
    /// Ordered by the notes from best result (0) to worst (3), so a lower number is a better
    /// outcome.
    /// </summary>
    public class EnhanceSkillSuccessType
    {
        public const int Greate = 0;    // 대성공
        public const int Good = 1;      // 성공
        public const int Bad = 2;       // 실패
        public const int Dammit = 3;    // 망치분
    }
    public class GachaId
    {
        public const int FreeGacha = 0;         // 프리 가챠
        public const int SpecialGacha = 1;      // 일반 가챠(현재 쓰이지 않고 있음.)
        public const int EventGacha = 2;        // 이벤트 가챠
        public const int RacialGacha0 = 3;      // 종족 숏폼 이벤트 
        public const int RacialGacha1 = 4;      // 종족 숏폼 이벤트 
        public const int RacialGacha2 = 5;      // 종족 숏폼 이벤트 
    }
    /// <summary>
    /// Codes fall into bands: CreateBy values below 100, RemoveBy values 100–199, deprecated_
    /// values 200–209 and ModifiedBy values 600–604. A band test such as code &lt; 100 separates
    /// creation from removal.
    /// </summary>
    public class RewardOp
    {
        // Create By
        public const int CreateByRewardGeneral = 0;                 // 리워드 처리 순수                                                
        public const int CreateByPlayerInit = 1;                    // 캐릭터 생성 초기화.

        public const int CreateByMission = 2;                       // 미션 코인 입수
        public const int CreateByDNAComplete = 3;                   // DNA 완성 입수 
        public const int CreateByCspGacha = 4;                      // 합파스콘 가챠
        public const int CreateByPremiumGacha = 5;                  // 유료 가챠 
        public const int CreateByEvolveItem = 6;                    // 진화
        public const int CreateByGMGift = 7;                        // GM링크
        public const int CreateByEventReward = 8;                   // 이벤트 링크        
        public const int CreateByRaid = 9;                          // 레이드 입수
        public const int CreateByRailDirect = 10;                   // 직접보상
        public const int CreateByAccountRegistration = 11;          // AccountRegistration
        public const int CreateByPreregistration = 12;              // PreregistrationCodeGift
        public const int CreateByItemUse = 13;                      // 아이템 사용처

        public const int CreateByShop = 14;                         // 구매        

        public const int CreateByAttendance = 15;                   // 출첵입수
        public const int CreateByInvitorReward = 16;                // 초대자 입수
        public const int CreateByInviteeReward = 17;                // 피초대자 입수

        public const int CreateByDnaLoseReward = 18;                // DnaLose Reward
        public const int CreateByDnaWinReward = 19;                 // DnaWin Reward

        public const int CreateByRalratia = 20;

        public const int CreateByMissionSpecial = 21;            // 특별미션 수행보상.
        public const int CreateByAchievement = 22;               // 업적 수행 보상.
        public const int CreateByTutorial = 23;                  // 튜토리얼 보상
        public const int CreateByShortTermAttendReward = 24;        // 단기 출석으로부터 보상.
        public const int CreateByBattleGetCoin = 25;             // 전투 획득 코인.
        public const int CreateByRailBattleReward = 26;          // 더 타임 테일 전투 보상
        public const int CreateBy11GachaBonus = 27;              // 11가챠 보상
        public const int CreateByPromotion = 28;                 // 프로모션
        public const int CreateByCombackEvent = 29;              // 이벤트로 인해서 얻는 것.
        public const int CreateByNewUser = 30;                   // 신규 유저 생성 보상
        public const int CreateByEventGacha = 31;                // 이벤트 가챠
        public const int CreateByRacialGacha = 32;               // 종족 가챠
        public const int CreateByDailyQuest = 33;                // 데일리_퀘스트
        /// <summary>
        /// Values 34–39 are unassigned, so this group starts at 40. The ten [NEW_EVENT] values
        /// 40–49 have deprecated_ twins at 200–209 in the same order, so each twin equals its value
        /// here plus 160; for example, 43 pairs with 203.
        /// </summary>
        public const int CreateByGeneralEvent = 40;                     // [NEW_EVENT] 신형 이벤트용
        public const int CreateByMissionCollectionEvent = 41;           // [NEW_EVENT] 신형 이벤트용
        public const int CreateByRaidRankingEvent = 42;                 // [NEW_EVENT] 신형 이벤트용
        public const int CreateByRankingBattleEvent = 43;               // [NEW_EVENT] 신형 이벤트용
        public const int CreateByShortTermAttendEvent = 44;             // [NEW_EVENT] 신형 이벤트용
        public const int CreateByRetentionAttendEvent = 45;             // [NEW_EVENT] 신형 이벤트용
        public const int CreateByDailyAttendEvent = 46;                 // [NEW_EVENT] 신형 이벤트용
        public const int CreateByMissionCollectionEventStepReward = 47; // [NEW_EVENT] 신형 이벤트용
        public const int CreateByRaidRankingEventStepReward = 48;       // [NEW_EVENT] 신형 이벤트용
        public const int CreateByRankingBattleEventStepReward = 49;     // [NEW_EVENT] 신형 이벤트용
        public const int CreateByDungeonMissionReward = 50;             // [NEW_EVENT] 신형 이벤트용
        public const int CreateByDungeonMissionCompleteReward = 51;     // [NEW_EVENT] 신형 이벤트용
        public const int CreateByMigrationReward = 52;                  // 서버 이전 보상
        public const int CreateByPackage = 53;                // 패키지 구매로 인한 획득
        /// <summary>
        /// Admin and Unknown sit apart at 90 and 99, which leaves 54–89 unassigned.
        /// </summary>
        public const int CreateByAdmin = 90;  // admin
        public const int CreateByUnknown = 99;

        // Remove By
        public const int RemoveBySell = 100;                    // 판매        
        /// <summary>
        /// The removal band has no code 101; it goes from 100 straight to 102.
        /// </summary>
        public const int RemoveByEnhanceItemMaterial = 102;     // 강화아이템 소모
        public const int RemoveByEvolveItemReplace = 103;       // 진화아이템 Replace 소모
        public const int RemoveByEvolveItemMaterial = 104;      // 진화아이템 소모
        public const int RemoveByGiftExpiration = 105;          // 선물기간 만료로 인한 삭제
        public const int RemoveByAcceptGift = 106;              // 선물 받아 갔으므로
        public const int RemoveByAdmin = 107;                   // ADMIN툴에 의한 삭제
        public const int RemoveByLimitBreakMaterial = 108;      // 한계돌파용 소모
        public const int RemoveBySockTrainingMaterial = 109;    // 양말슬롯 트레이닝용으로 소모
        public const int RemoveBySockInstall = 110;             // 양말슬롯 장착용으로 소모
        public const int RemoveByBreakup = 111;                 // 카드 파괴용으로 소모
        /// <summary>
        /// 199 closes the removal band, just as CreateByUnknown 99 closes the creation band.
        /// </summary>
        public const int RemoveByUnknown = 199;

        public const int deprecated_CreateByGeneralEvent = 200;                     // [NEW_EVENT] 신형 이벤트용
        public const int deprecated_CreateByMissionCollectionEvent = 201;           // [NEW_EVENT] 신형 이벤트용
        public const int deprecated_CreateByRaidRankingEvent = 202;                 // [NEW_EVENT] 신형 이벤트용
        public const int deprecated_CreateByRankingBattleEvent = 203;               // [NEW_EVENT] 신형 이벤트용
        public const int deprecated_ShortTermAttendEvent = 204;                     // [NEW_EVENT] 신형 이벤트용
        public const int deprecated_RetentionAttendEvent = 205;                     // [NEW_EVENT] 신형 이벤트용
        public const int deprecated_DailyAttendEvent = 206;                         // [NEW_EVENT] 신형 이벤트용
        public const int deprecated_CreateByMissionCollectionEventStepReward = 207; // [NEW_EVENT] 신형 이벤트용
        public const int deprecated_CreateByRaidRankingEventStepReward = 208;       // [NEW_EVENT] 신형 이벤트용
        public const int deprecated_CreateByRankingBattleEventStepReward = 209;     // [NEW_EVENT] 신형 이벤트용

        // Modified By ItemType이 NormalItem인 경우에만 ModifiedType 으로 쓰인다.        
        public const int ModifiedByEnhance = 600;         // 강화
        public const int ModifiedByLimitBreak = 601;      // 한계돌파 
        public const int ModifiedByTraining = 602;        // 트레이닝
        public const int ModifiedBySockInstall = 603;        // 양말 슬롯 장착
        public const int ModifiedBySkillUp = 604;        // 스킬 레벨업

    }
    /// <summary>
    /// Fixed ids for the tutorial, plus two lookups that each pick one of three ids from the
    /// leader's KaizinType.
    /// </summary>
    public class Tutorial
    {
        public const int ID_MISSION_1 = 1101001;                    // 미션1001 // 입수코드 5, ID==1
        public const int ID_MISSION_2 = 1101002;    // 미션1002 // 입수코드 4, ID==2
        public const int ID_MISSION_3 = 1101003;    // 미션1003 // 입수코드 0, ID==1
        public const int ID_MISSION_4 = 1101004;    // 미션1004 // 입수코드 3, ID==2
        public const int ID_GACHA_KAIZIN_SUPER = 11200040;           // 가챠1001 // 입수코드 8, ID==22
        public const int ID_GACHA_KAIZIN_OCCULT = 13200030;          // 가챠1002 // 입수코드 11, ID==22
        public const int ID_GACHA_KAIZIN_MECANIC = 12200050;         // 가챠1003 // 입수코드 10, ID==22001
        public const int ID_ACQUIRED_KAIZIN_CARD_BY_ACD_BATTLE = 11000030;  // 입수코드 35, ID==11000030
        public const int ID_PARTS_1 = 20000001;              // 특정 개진 1
        public const int ID_PARTS_2 = 21000002;              // 특정 개진 2.
        public const int AKRATSU_PLAYER_ID = 1;              // 아크라츠의 아이디.
        public const int ID_TUTORIAL_GACHA_REWARD_SUPER = 2;     // 슈퍼 튜토리얼 번호.
        public const int ID_TUTORIAL_GACHA_REWARD_OCCULT = 4;    // 오컬트 튜토리얼 번호.
        public const int ID_TUTORIAL_GACHA_REWARD_MECHANIC = 5;  // 메카닉 튜토리얼 번호.

        /// <summary>
        /// Maps the leader type to a reward number: Super gives 2, Occult 4 and Mechanic 5. Any
        /// other KaizinType value keeps the starting -1, which equals INVALID_ID, so callers have
        /// to check for it.
        /// </summary>
        public static int GetTutorialGachaRewardId(KaizinType leaderKaizinType)
        {
            // The switch has no default branch, so this starting value is the result for every
            // type it does not list.
            int tutorialRewardId = -1;

            switch(leaderKaizinType)
            {
                case KaizinType.Super:
                    tutorialRewardId = ID_TUTORIAL_GACHA_REWARD_SUPER;
                    break;
                case KaizinType.Occult:
                    tutorialRewardId = ID_TUTORIAL_GACHA_REWARD_OCCULT;
                    break;
                case KaizinType.Mechanic:
                    tutorialRewardId = ID_TUTORIAL_GACHA_REWARD_MECHANIC;
                    break;
            }

            return tutorialRewardId;
        }
        /// <summary>
        /// Same shape as GetTutorialGachaRewardId but returns the gacha card id; for example,
        /// Mechanic returns 12200050, and an unlisted type returns -1.
        /// </summary>
        public static int GetGachaKaizinId(KaizinType leaderKaizinType)
        {
            int gachaId = -1;

            switch(leaderKaizinType)
            {
                case KaizinType.Super:
                    gachaId = ID_GACHA_KAIZIN_SUPER;
                    break;
                case KaizinType.Occult:
                    gachaId = ID_GACHA_KAIZIN_OCCULT;
                    break;
                case KaizinType.Mechanic:
                    gachaId = ID_GACHA_KAIZIN_MECANIC;
                    break;
            }

            return gachaId;
        }
    }    
    public class LvKaizinDbInfoType
    {
        public const int ExpToNextLv = 0;
        public const int MoneyPerMatCard = 1;
    }  
    public class LockType
    {
        public const int None = 0;
        public const int Supporter = 1;
    }  
    /// <summary>
    /// None 0 marks an empty slot, and 1–7 follow the S01–S07 order given beside each member.
    /// </summary>
    public class SupporterType
    {
        public const int None = 0;      // 해당 슬롯 비워있음.
        public const int Train = 1;     // S01
        public const int Skill = 2;     // S02
        public const int Destroy = 3;   // S03
        public const int Recovery = 4;  // S04
        public const int Steal = 5;     // S05
        public const int Alliance = 6;  // S06
        public const int Counter = 7;   // S07
    }

    /// <summary>
    /// Members after Hit take implicit values that count up by one, so Cut is 1, Fire is 6 and
    /// Posion is 8; inserting a member partway through renumbers every member after it.
    /// </summary>
    public enum AttackType
    {
        InvalidType = -1,
        Hit = 0,
        Cut,
        Pierce,
        Beam,
        Explosion,
        Chill,
        Fire,
        Electricity,
        Posion,
    }

    public enum EnemyRankType
    {
        Normal = 0,
        Super,
    }

    /// <summary>
    /// Implicit numbering gives Normal 0 through PlanetBurster 3; InvalidQuaility -1 lies outside
    /// that range.
    /// </summary>
    public enum KaizinQualityType
    {
        InvalidQuaility = -1,
        Normal = 0,
        Overspec,
        Gigant,
        PlanetBurster,
    }

    /// <summary>
    /// Implicit values run from Eng 0 to Ger 5, with InvalidCountry -1 below them.
    /// </summary>
    public enum LangType
    {
        InvalidCountry = -1,
        Eng = 0,
        Kor,
        Jpn,
        Tcn,
        Scn,
        Ger
    };

    /// <summary>
    /// Off and On are 0 and 1, so casting a stored 0 or 1 gives the matching member; casting any
    /// other int still compiles and gives an unnamed Flag value.
    /// </summary>
    public enum Flag
    {
        Off = 0,
        On = 1,
    }

    // Client Only
    public static long[] NATION_GMT_OFFSETS = new long[] { -8, 9, 9, 8, 8 };
}
