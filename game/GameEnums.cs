/// <summary>
/// Declares the game's enumerations as plain integer constants with no behavior of their own. Many
/// begin with an invalid or none member at an implicit 0, so a field left at its default reads as
/// that member. Others pin an invalid member to -1, start at 1, or end with a count member sized
/// for arrays. Some members are aliases that share one value, and some take their values from
/// CommonDefine constants. Because most values are implicit, inserting a member renumbers every
/// member after it, which changes the meaning of any number already stored or exchanged.
/// </summary>
public enum EnterRaidRoomResultErrorType
{
	None,
	AlreadyClosed,
	Full,
}

/// <summary>
/// No member is pinned, so Normal is 0 and Shy is 5. An unset field of this type reads as Normal
/// rather than as an invalid value.
/// </summary>
public enum ExpressionType
{
	Normal,
	Pleasure,
	Anger,
	Fright,
	Sad,
	Shy,
}

/// <summary>
/// InvalidType takes 0, so a default FindFriendType stays invalid until Recommend (1) or Direct (2)
/// is set.
/// </summary>
public enum FindFriendType
{
	InvalidType,
	Recommend,
	Direct,
}

public enum GimmickAction
{
	Default,
	ReelStart,
	TwoMatch,
	ThreeMatchReplay,
	ThreeMatchBar,
	ThreeMatchCherry,
	ThreeMatchBell,
	ThreeMatchSeven,
	ThreeMatchWatermelon,
	MiscMatch,
	Draw,
	SignSmall,
	SignBattle,
	SignBig,
	MaximumModeBegin,
	MaximumModeEnd,
	MissionStart,
	MissionClear,
	BattleStart,
	/// <summary>
	/// Default is 0 and BattleEnd is 19, which makes numOfTypes 20, the length an array indexed by
	/// action needs.
	/// </summary>
	BattleEnd,
	/// <summary>
	/// Not an action: it counts the entries above, so new actions must go before it.
	/// </summary>
	numOfTypes,
}

public enum HeroActionType
{
	InvalidType,
	Attack,
	Recovery,
}

public enum HeroAiCondition
{
	InvalidCondition,
	LowGuts,
}

public enum HeroClearState
{
	/// <summary>
	/// Hidden is pinned to 0 so that Found and Cleared take 1 and 2.
	/// </summary>
	InvalidState = -1,
	Hidden = 0,
	Found,
	Cleared,
}

/// <summary>
/// BuffNormalItem is 0 and LiveEvent is 5. With no invalid member, a default value already means
/// BuffNormalItem.
/// </summary>
public enum HomeNotificationType
{
	BuffNormalItem,
	DailyQuest,
	Message,
	Present,
	Raid,
	LiveEvent,
}

public enum INAPP_ERROR
{
	/// <summary>
	/// The five codes run from 0 to 4, so MAX is 5, and any number at or above MAX names no error
	/// code.
	/// </summary>
	SKErrorUnknown,
	SKErrorClientInvalid,
	SKErrorPaymentCancelled,
	SKErrorPaymentInvalid,
	SKErrorPaymentNotAllowed,
	/// <summary>
	/// Count of the error codes above it, not an error itself.
	/// </summary>
	MAX,
}

public enum IndicatorUiPosType
{
	InvalidType,
	Top,
	Middle,
}

public enum ItemCategory
{
	InvalidCategory,
	KaizinCard,
	PartsCard,
	NormalItem,
}

/// <summary>
/// Test takes 0 and AllEvolveMaterial 10, so inserting a use type shifts every later value.
/// </summary>
public enum ItemUseType
{
	Test,
	BattlePotion,
	Potion,
	StatProtector,
	Trap,
	RandomBox,
	MissionBuff,
	BattleBuff,
	SkillPowder,
	SkillCrystals,
	AllEvolveMaterial,
}

public enum KaizinCardCollectionSortMethod
{
	InvalidMethod,
	AlreadyReceivedRewardFirst,
	NotReceivedRewardFirst,
	NotCollectedFirst,
}

/// <summary>
/// The three states run from 0 to 2, so a collection with no state set reads as NotCollected.
/// </summary>
public enum KaizinCardCollectionState
{
	NotCollected,
	CollectedNotReceivedReward,
	CollectedAlreadyReceivedReward,
}

public enum KaizinCardLockType
{
	None,
	Supporter,
}

/// <summary>
/// InvalidMethod is 0, so the usable sorts run from AcquireTime at 1 to BuffActionType at 11.
/// </summary>
public enum KaizinCardSortMethod
{
	InvalidMethod,
	AcquireTime,
	KaizinType,
	LvDesOrder,
	LvAscOrder,
	RarityDesOrder,
	RarityAscOrder,
	OffenseDesOrder,
	CostDesOrder,
	GutsAscOrder,
	Lock,
	BuffActionType,
}

public enum KaizinCardStatus
{
	InvalidStatus,
	Alive,
	Death,
}

public enum KaizinCardUiAniType
{
	InvalidType,
	Attack,
	BeAttacked,
}

public enum KaizinType
{
	/// <summary>
	/// InvalidType is -1 and None is 0, so valid kinds run from 1 up to MaxCount minus one.
	/// </summary>
	InvalidType = -1,
	None = 0,
	Super,
	Mechanic,
	/// <summary>
	/// Occult is 3, so MaxCount is 4, and an array indexed by kind needs 4 slots, with slot 0 left
	/// for None.
	/// </summary>
	Occult,
	/// <summary>
	/// Sentinel count of the entries above it, not a real kaizin type.
	/// </summary>
	MaxCount,
}

/// <summary>
/// InvalidLogCat is 0, so a category left unset is invalid; KaizinCardLock, the last, is 35.
/// </summary>
public enum LogCat
{
	InvalidLogCat,
	SfxUtil,
	Network,
	UIPanel,
	AspectRatio,
	CharacterSelect,
	SpriteLoader,
	RbUiDepthTest,
	AssetBundleTest,
	GuestLogin,
	Sound,
	AutoControl,
	Action,
	NewSlotMachineTest,
	ReelCorrectionTest,
	KaizinCardNewIcon,
	Energy,
	MoveUi,
	LongPress,
	DisplayMissionEvent,
	SceneEventTest,
	DamageCalc,
	Replace,
	Tutorial,
	MissionSave,
	ActivateUi,
	UnloadAssetTest,
	CeilingSystem,
	GimmickTest,
	SceneChangeTest,
	DbLoadTime,
	Gacha,
	Vibrate,
	FiveRocks,
	SenceMove,
	KaizinCardLock,
}

public enum LoginType
{
	InvalidType,
	Dev,
	Live,
}

public enum MarketType
{
	InvalidType = -1,
	/// <summary>
	/// GooglePlay is pinned to 0, which keeps AppStore at 1 and MyCard at 2.
	/// </summary>
	GooglePlay = 0,
	AppStore,
	MyCard,
}

/// <summary>
/// CanEvolve is 0, so a status that was never assigned reads as CanEvolve.
/// </summary>
public enum MatCardStatus
{
	CanEvolve,
	EquipedOrLinked,
	Locked,
}

/// <summary>
/// Invalid is -1 and Easy is pinned at 0, so Normal is 1 and Hard is 2, which fits a 0-based array
/// of three difficulties.
/// </summary>
public enum MissionDifficulty
{
	Invalid = -1,
	Easy = 0,
	Normal,
	Hard,
}

public enum MissionEventType
{
	InvalidType,
	ConquestEvent,
	PartsCardReward,
	KaizinCardReward,
	AcdBattle,
	ReplayEvent,
	RecoveryCoin,
}

public enum MissionRaidEnterType
{
	InvalidType,
	Encounter,
	Join,
}

/// <summary>
/// InvalidType is 0, and Normal through Assault run from 1 to 6.
/// </summary>
public enum MissionType
{
	InvalidType,
	Normal,
	Boss,
	Hirameki,
	SubBoss,
	Battle,
	Assault,
}

public enum MoveDir
{
	InvalidDir,
	Left,
	Center,
	Right,
}

public enum MsgPopUpUiType
{
	InvalidType,
	CloseByTouch,
	CloseByTime,
}

public enum MsgSortType
{
	InvalidMethod,
	ReceiveTime,
	MsgType,
	Name,
	Lv,
	ReqFriend,
	BattleResult,
}

public enum MsgType
{
	InvalidType,
	Comment,
	ReqFriend,
	BattleResult,
	MyFriend,
	FindFriend,
}

public enum NormalItemSortMethod
{
	InvalidMethod,
	AcquireTime,
}

public enum NotifyMsgType
{
	AcquiredNewSecretTicket,
	OpenNewArea,
	OpenNewStage,
	OpenNewMission,
	LvUp,
	RewardCspByMissionCards,
	NoAreaRemain,
	RewardCspToGiftBox,
	/// <summary>
	/// CompleteBattleMissionRepeat is 8, which makes MaxMsgTypeCount 9.
	/// </summary>
	CompleteBattleMissionRepeat,
	/// <summary>
	/// Count of the message types above it, usable as an array length.
	/// </summary>
	MaxMsgTypeCount,
}

public enum NumType
{
	InvalidType,
	Damage,
	Heal,
	Coin,
	Num,
}

public enum OpponentType
{
	InvalidType,
	Enemy,
	StrikeTarget,
	Boss,
}

public enum PartsCardSortMethod
{
	InvalidMethod = -1,
	/// <summary>
	/// AcquireTime is pinned to 0, so -1 stays free for an unset sort.
	/// </summary>
	AcquireTime = 0,
	Offense,
	Defense,
	Bc,
	/// <summary>
	/// Category is 4, the last sort, so the valid sorts span 0 to 4.
	/// </summary>
	Category,
}

public enum PartsCategory
{
	InvalidCat = -1,
	/// <summary>
	/// Weapon at 0 lines up with WeaponSlotIndex at 0, so Class (3) matches ClassSlotIndex (3).
	/// </summary>
	Weapon = 0,
	Armor,
	Accessory,
	Class,
	/// <summary>
	/// Equal to the number of part categories above it, and kept in step with
	/// PartsSlotIndex.MaxPartsSlotCount.
	/// </summary>
	MaxPartsSlotCount,
}

public enum PartsSlotIndex
{
	WeaponSlotIndex,
	ArmorSlotIndex,
	AccessorySlotIndex,
	ClassSlotIndex,
	/// <summary>
	/// Both enums must list the same categories in the same order so a category can be used as a
	/// slot index.
	/// </summary>
	MaxPartsSlotCount,
}

public enum PrefabLoadType
{
	InvalidType,
	Vertical,
	Horizontal,
}

public enum PvpBattleType
{
	DnaPvpBattle,
	RankingPvpBattle,
}

public enum RaceType
{
	InvalidType,
	Human,
	Kaizin,
	Hero,
	UniversalCop,
	MagnaJogger,
}

/// <summary>
/// InvalidState holds 0, so TimeExpired is 1 and BossDead is 2.
/// </summary>
public enum RaidCloseReason
{
	InvalidState,
	TimeExpired,
	BossDead,
	Other,
}

/// <summary>
/// NoneState is 1, not 0, so an unset field reads as InvalidState, which is distinct from
/// NoneState.
/// </summary>
public enum RaidState
{
	InvalidState,
	NoneState,
	OpenedState,
	ClosedState,
}

public enum RaidType
{
	InvalidType,
	Magnazoger,
}

public enum RankingType
{
	TotalRanking,
}

public enum RarityType
{
	InvalidType = -1,
	/// <summary>
	/// The ranks climb from 0, so a higher value means a rarer card; MaxRarityCount is a count, not
	/// a rarity.
	/// </summary>
	Normal = 0,
	NormalPlus,
	Rare,
	RarePlus,
	SuperRare,
	SuperRarePlus,
	/// <summary>
	/// SuperRarePlus is 5, so MaxRarityCount is 6.
	/// </summary>
	MaxRarityCount,
}

public enum RbCmdType
{
	DIALOGUE,
	SHOW_IMAGE,
	BLACK_SCREEN,
	/// <summary>
	/// The reserved entries hold their place so the commands after them keep the same numbers.
	/// </summary>
	RESERVED_1,
	/// <summary>
	/// PLAY_SOUND is 4 because RESERVED_1 holds 3; COMMENT, the last, is 14.
	/// </summary>
	PLAY_SOUND,
	RUN_SCRIPT,
	MISC_CMD,
	RESERVED_2,
	MOVE_UI,
	RESERVED_3,
	RESERVED_4,
	SHOW_SFX,
	MISSION_BATTLE,
	UI_INDICATE,
	COMMENT,
}

/// <summary>
/// Shares INIT, SPIN_READY and SPINNING at 0 to 2 with SmUiState_Index, but 3 and 4 name different
/// states in each, so a value cannot be cast between the two.
/// </summary>
public enum ReelUiState_Index
{
	INIT,
	SPIN_READY,
	SPINNING,
	SPIN_STOPPED,
	CORRECTING,
	CORRECTING_STOPPED,
}

public enum ResurrectionSlot
{
	/// <summary>
	/// Numbering starts at 1, so a zero value is not a valid result.
	/// </summary>
	Success = 1,
	/// <summary>
	/// Fail follows Success and takes the value 2.
	/// </summary>
	Fail,
}

public enum RewardConfirmPopUpType
{
	InvalidType,
	EventPointReward,
	BattleMissionReward,
}

public enum RewardConfirmUiType
{
	InvalidType,
	TutorialReward,
	CompleteBattleMissionRepeatReward,
}

/// <summary>
/// InvalidRewadType is 0, so KaizinCard is 1 and PartsCard is 2, unlike CardType, where KaizinCard
/// is 0 and PartsCard is 1.
/// </summary>
public enum RewardType
{
	InvalidRewadType,
	KaizinCard,
	PartsCard,
}

public enum SaveIdType
{
	InvalidType,
	Friend,
	EncounteredFriend,
}

/// <summary>
/// INVALID is 0 and STAGE_TYPE, the last, is 11.
/// </summary>
public enum SceneEventAdditonalTriggerCondition
{
	INVALID,
	REQUIRED_MISSION,
	MISSION_ENTER,
	MISSION_CLEAR,
	ACD_BATTLE_ENTER,
	ACD_BATTLE_EXIT,
	BOSS_BATTLE_ENTER,
	BOSS_BATTLE_CLEAR,
	STAGE_CLEAR,
	MISC,
	MISC_JSON,
	STAGE_TYPE,
}

/// <summary>
/// Numbered from 0 in the order listed, so inserting an entry renumbers every target after it.
/// </summary>
public enum SceneEventIndicatedMiscTargetId
{
	Kaizin_Gacha,
	Mission_1_1_01,
	Mission_1_1_02,
	Kaizin_Battle,
	Mission_1_1_03,
	Parts_Paperknife,
	Parts_Nabehuda,
	Mission_1_1_04,
	Dna_001,
	Item_Nanomedi,
	/// <summary>
	/// Kaizin_Gacha is 0, so Attack_001 is 10.
	/// </summary>
	Attack_001,
}

/// <summary>
/// These stored values are implicit, so new targets belong at the end to keep the existing numbers
/// stable.
/// </summary>
public enum SceneEventIndicatedTargetId
{
	INVALID,
	Indicate_Tuto_MainMenu_MissionButton,
	Indicate_Tuto_AreaSelect_Area1,
	Indicate_Tuto_StageSelect_Stage1,
	Indicate_Tuto_MissionSelect_Mission1_Title,
	Indicate_Tuto_MissionSelect_Mission1_BackGround,
	Indicate_Tuto_MissionSelect_Mission1_Introduce,
	Indicate_Tuto_MissionSelect_Mission1_RequireAkugou,
	Indicate_Tuto_TopUi_AkugouGauge,
	Indicate_Tuto_MissionSelect_Mission1_TargetCard,
	Indicate_Tuto_MissionSelect_Mission1_StartButton,
	Indicate_Tuto_ModeSelect_NormalButton,
	Indicate_Tuto_Mission_LeftCoin,
	Indicate_Tuto_Mission_CoinBettor,
	Indicate_Tuto_Mission_Lever,
	Indicate_Tuto_Mission_Stopper1,
	Indicate_Tuto_Mission_Stopper2,
	Indicate_Tuto_Mission_Stopper3,
	Indicate_Tuto_Mission_ProgressGauge,
	Indicate_Tuto_Mission_SetUpButton,
	Indicate_Tuto_StageSelect_PageIndicator,
	Indicate_Tuto_Battle_OurForce,
	Indicate_Tuto_Battle_Hpgauge,
	Indicate_Tuto_Battle_CoinBettor,
	Indicate_Tuto_Battle_EnemyHPGauge,
	Indicate_Tuto_Battle_SetUpButton,
	Indicate_Tuto_Home_PresentBox,
	Indicate_Tuto_Home_MessageBox,
	Indicate_Tuto_MainMenu_Menu,
	Indicate_Tuto_Menu_Deck,
	Indicate_Tuto_Deck_DeckSettingButton,
	Indicate_Tuto_DeckSetting_Left,
	Indicate_Tuto_DeckSetting_Right,
	Indicate_Tuto_DeckSetting_Cost,
	Indicate_Tuto_DeckSetting_TotalPower,
	Indicate_Tuto_DeckSetting_DoneButton,
	Indicate_Tuto_Menu_Inventory,
	Indicate_Tuto_Inventory_PartsTab,
	Indicate_Tuto_Inventory_PartsIcon,
	Indicate_Tuto_Menu_Lab,
	Indicate_Tuto_Enhance_Base,
	Indicate_Tuto_Enhance_Material,
	Indicate_Tuto_Enhance_RequireMoney,
	Indicate_Tuto_Enhance_GainKalory,
	Indicate_Tuto_Home_Leader,
	Indicate_Tuto_Duel_Slot,
	Indicate_Tuto_Home_Cylinder,
	Indicate_Tuto_Home_Cylinder7,
	Indicate_Tuto_MainMenu_Duel,
	Indicate_Tuto_Duel_DnaSet,
	Indicate_Tuto_Duel_DnaSet2,
	Indicate_Tuto_Duel_SetInfo,
	Indicate_Tuto_Duel_Slot7,
	Indicate_Tuto_TopUi_CostGauge,
	Indicate_Tuto_TopUi_Marking,
	Indicate_Tuto_TopUi_DuelEnable,
	Indicate_Tuto_Duel_OpponentLv,
	Indicate_Tuto_Duel_OpponentKaizin,
	Indicate_Tuto_Duel_DuelButton,
	Indicate_Tuto_Opponent_DuelButton,
	Indicate_Tuto_Encount_Recommand,
	Indicate_Tuto_Encount_Sayhello,
	Indicate_Tuto_Community_MessageTab,
	Indicate_Tuto_Community_MyFriendTab,
	Indicate_Tuto_Community_FindFriendTab,
	Indicate_Tuto_Inventory_KaizinTab,
	Indicate_Tuto_Inventory_CostumeTab,
	Indicate_Tuto_Inventory_AgitTab,
	Indicate_Tuto_Inventory_ItemTab,
	Indicate_Tuto_Inventory_InforButton,
	Indicate_Tuto_Inventory_SortButton,
	Indicate_Tuto_Gacha_ConspiracyGachaButton,
	Indicate_Tuto_Raid_OwnedRaidTab,
	Indicate_Tuto_018_3_material_kaizin_card,
	Indicate_Tuto_018_4_kaizin_card_select_bt,
	Indicate_Tuto_018_5_kaizin_card_enhance_bt,
	Indicate_Tuto_018_6_enhance_confirm_bt,
	Indicate_Tuto_mission_acquired_parts,
	Indicate_Tuto_inven_parts_card,
	Indicate_Tuto_inven_parts_card2,
	Indicate_Tuto_inven_boss_mission_start,
	Indicate_Tuto_Empty_Deck_Slot,
	/// <summary>
	/// Indicate_Tuto_reserved is 82. Deleting it would move every later target down by one; for
	/// example, the last, Indicate_Tuto_Mission_MatchSlotInfo, would go from 113 to 112.
	/// </summary>
	Indicate_Tuto_reserved,
	Indicate_Tuto_dna_code_ui,
	Indicate_Tuto_strike_confirm_bt,
	Indicate_Tuto_strike_bt,
	Indicate_Tuto_dna_code_list_ui,
	Indicate_Tuto_Duel_DnaCodeInfo_strike_bt,
	Indicate_Tuto_Mission_SlotReelTab,
	Indicate_Tuto_PowerfullEnemy_Lv,
	Indicate_Tuto_PowerfullEnemy_LeftChallenge,
	Indicate_Tuto_PowerfullEnemy_HpGauge,
	Indicate_Tuto_Inventory_CostumeIcon,
	Indicate_Tuto_Inventory_AgitIcon,
	Indicate_Tuto_PartsIcon_Status,
	Indicate_Tuto_PartsIcon_Equip,
	Indicate_Tuto_Costume_Status,
	Indicate_Tuto_Costume_Equip,
	Indicate_Tuto_Agit_Equip,
	Indicate_Tuto_Lab_EvolutionTab,
	Indicate_Tuto_Evolution_BaseSelect,
	Indicate_Tuto_Evolution_Ingredient,
	Indicate_Tuto_Evolution_Result,
	Indicate_Tuto_MainMenu_Lab,
	Indicate_Tuto_Select_Base,
	Indicate_Tuto_Select_ConfirmButton,
	Indicate_Tuto_Select_Material,
	Indicate_Tuto_Select_DoneButton,
	Indicate_Tuto_Enhance_EnhanceButton,
	Indicate_Tuto_AllOut,
	Indicate_Tuto_Inventory_ChangeModeButton,
	Indicate_Tuto_Inventory_BreakDownButton,
	Indicate_Tuto_Mission_BeginnerBuff,
	Indicate_Tuto_Mission_MatchSlotInfo,
}

public enum SceneEventType
{
	InvalidType,
	Dialogue,
	Indicator,
}

/// <summary>
/// Stage_1_mission_select is 0, and there is no invalid member, so an unset id already names that
/// UI.
/// </summary>
public enum SceneEvent_MoveUiId
{
	Stage_1_mission_select,
	Area_1_stage_select,
	Home,
	ManageSceneUi_Deck,
}

/// <summary>
/// CharSelectUi is pinned to 0 and -1 marks no UI.
/// </summary>
public enum SceneEvtCondiUiId
{
	InvalidUi = -1,
	CharSelectUi = 0,
	HomeUi,
	AreaSelectUi,
	StageSelectUi,
	MissionSelectUi,
	PopUpUi_MissionModeSelectPopUpUi,
	MissionUi,
	BattleSceneUi,
	Pvp_DnaInfoPageUi,
	Pvp_DnaInfoPage_SubDnaCodeInfoUi,
	Pvp_DnaPvpPageUi,
	PopUpUi_StrikeConfirmUi,
	Battle_PvpBattleUi,
	PopUpUi_PvpBattleResult,
	Battle_AcdBattleUi,
	PopUpUi_EncounterOtherPlayerPopUpUi,
	CommunitySceneUi,
	Inventory_KaizinCardUi,
	GachaSceneUi,
	Shop_ItemUi,
	Shop_EmpireBankUi,
	RaidSceneUi,
	/// <summary>
	/// PopUpUi_BattleResult is 22, counting CharSelectUi as 0.
	/// </summary>
	PopUpUi_BattleResult,
}

/// <summary>
/// InvalidId is 0; QuestScene, the last, is 31.
/// </summary>
public enum SceneId
{
	InvalidId,
	AccumEventRankingScene,
	AcdBattleScene,
	AgitScene,
	BattleMissionScene,
	BossBattleScene,
	CharSelectScene,
	CollectionScene,
	CommunityScene,
	CostumeScene,
	EncounterRaidBattleScene,
	GachaScene,
	InGameScene,
	InventoryScene,
	JoinRaidBattleScene,
	KaizinCardEnhanceScene,
	KaizinLabScene,
	LogInScene,
	ManageScene,
	MissionScene,
	MissionSelectScene,
	PartsCardScene,
	PvpBattleScene,
	PvpScene,
	RaidBattleScene,
	RaidScene,
	ServerTransportScene,
	ShopScene,
	StatusScene,
	SupporterScene,
	WorldServerScene,
	QuestScene,
}

public enum SfxAnimEventType
{
	LoadSfx,
	PlaySound,
	PlayParticle,
}

public enum SfxAttachType
{
	None,
	TargetGameObject,
	FollowTargetGameObject,
}

public enum SfxEventType
{
	None,
	Start,
	Hit,
	StartNext,
	ReplaceKaizin,
	Destroy,
	Stop,
	Error,
}

public enum SfxLayerType
{
	/// <summary>
	/// The values run Sprite, Particle and ScreenFader in groups of three per layer index, so 4 is
	/// Particle1.
	/// </summary>
	Sprite0 = 0,
	Particle0,
	ScreenFader0,
	Sprite1,
	Particle1,
	ScreenFader1,
	Sprite2,
	Particle2,
	/// <summary>
	/// The layer index is value / 3 and the kind is value % 3, so ScreenFader2 at 8 gives layer 2,
	/// kind 2. Check for Null first, since -1 / 3 is 0 in C#.
	/// </summary>
	ScreenFader2,
	/// <summary>
	/// Null is set explicitly to -1 and sits outside the layer range.
	/// </summary>
	Null = -1,
}

/// <summary>
/// Combine these as bit flags; a value of 3 means both attach to target and use target scale.
/// </summary>
[System.Flags]
public enum SfxLoadFlags
{
	/// <summary>
	/// No member has the value 0, so a flags value of 0 means neither option is set. Test a single
	/// bit with (flags &amp; AttachToTarget) != 0 or HasFlag.
	/// </summary>
	AttachToTarget = 1,
	UseTargetScale = 2,
}

public enum ShopItemCategoryView
{
	InvalidMethod = -1,
	/// <summary>
	/// RecommandView is pinned to 0 so that the views which follow are numbered from 1 up.
	/// </summary>
	RecommandView = 0,
	SetItemView,
	PotionView,
	MoneyView,
	CostumeAndAgitView,
	AllEvolveMaterialView,
	StatProtector,
	BuffItemView,
	SkillItemView,
	/// <summary>
	/// EtcView, the last view, is 9, and InvalidMethod at -1 lies outside the range 0 to 9.
	/// </summary>
	EtcView,
}

public enum SkipType
{
	SkipImmediately,
	SkipAfterStartNextAniEvent,
}

public enum SliderAniType
{
	InvalidType,
	AniToTarget,
	AniByValue,
}

public enum SlotLinePos
{
	Invalid = -1,
	/// <summary>
	/// Lines climb from Lower at 0, so Center is 1 and Upper_4 is 6.
	/// </summary>
	Lower = 0,
	Center,
	Upper,
	Upper_1,
	Upper_2,
	Upper_3,
	Upper_4,
}

public enum SlotMachControlType
{
	InvalidType,
	Manual,
	Auto,
}

public enum SlotMachType
{
	InvalidType,
	ConquestMach,
	TacticsMach,
	LegendarySmType,
}

/// <summary>
/// Center is 0 here but 1 in SlotLinePos, where Lower is 0, so a line value cannot be cast between
/// the two enums.
/// </summary>
public enum SlotMatchLineType
{
	Invalid = -1,
	Center = 0,
	Upper,
	Lower,
	DiagonalAsc,
	DiagonalDsc,
	/// <summary>
	/// Count of the match lines, which is five here.
	/// </summary>
	MaxSlotMatchLineCount,
}

/// <summary>
/// Normal is pinned to 0 and -1 means no mode has been chosen.
/// </summary>
public enum SmModeType
{
	InvalidType = -1,
	Normal = 0,
	NewNormal,
	Maximum,
}

public enum SmResultType
{
	InvalidType,
	CmResult,
	TmResult,
}

/// <summary>
/// INIT to SPINNING match ReelUiState_Index at 0 to 2, but END is 4 here, where ReelUiState_Index
/// has CORRECTING.
/// </summary>
public enum SmUiState_Index
{
	INIT,
	SPIN_READY,
	SPINNING,
	ALL_REEL_STOPPED,
	END,
}

/// <summary>
/// LEFT is 0, so a side that was never set reads as LEFT.
/// </summary>
public enum SpeakerSide
{
	LEFT,
	RIGHT,
}

public enum SpeakerType
{
	InvalidType,
	Leader,
	Aide,
	Kaizin,
	Enemy,
	Misc,
}

public enum SpeedType
{
	InvalidType,
	First,
	FastestSpeed,
}

public enum StateActionType
{
	InvalidType,
	ChangeValue,
	DisableAction,
	Revival,
	RandomTarget,
	RandomDeath,
	ReturnAccDamage,
}

public enum StateEndCondiType
{
	InvalidType,
	Continue,
	ProgressTurn,
	AfterStateAction,
	BeAttacked,
}

public enum StateStartCondiType
{
	InvalidType,
	TurnEnd,
	Immediate,
}

public enum SupporterCondition
{
	InvalidCondition,
	TrainingComplete,
	OverSkillLv,
	BuffActionType,
}

public enum SupporterEffect
{
	InvalidEffect,
	UpTrainingExp,
	DownSkillEnhanceMoney,
	UpBuffRatio,
}

public enum SupporterType
{
	None,
	Train,
	Skill,
	Destroy,
	Recovery,
	Steal,
	Alliance,
	Counter,
}

public enum TacticsMachSlotPattern
{
	InvalidPattern,
	IndivisualAction,
	TwoNormalAttack,
	ThreeNormalAttack,
	TwoSpecialAttack,
	ThreeSpecialAttack,
	TwoSearch,
	ThreeSearch,
	TwoProvoke,
	ThreeProvoke,
	TwoSleep,
	ThreeSleep,
}

public enum TargetActorType
{
	InvalidType,
	User,
	Opponent,
	Random,
}

public enum TargetCondition
{
	InvalidCondition,
	Guts,
	SourceActor,
}

public enum TargetRange
{
	InvalidRange,
	Target,
	Single,
	All,
	RandomSingle,
}

public enum TargetType
{
	InvalidType,
	Self,
	Opponent,
}

public enum TargetValueType
{
	InvalidType,
	CurGuts,
	MaxGuts,
	AttackPower,
}

public enum TickerDbUiId
{
	/// <summary>
	/// Numbering starts at 1, so 0 does not name any UI.
	/// </summary>
	HomeUi = 1,
	/// <summary>
	/// HomeUi is 1 both here and in SceneEvtCondiUiId, but from 2 on the two differ: 2 is
	/// MissionSelectSceneUi here and AreaSelectUi there. CollectionSceneUi, the last, is 23.
	/// </summary>
	MissionSelectSceneUi,
	AreaSelectUi,
	StageSelectUi,
	MissionSelectUi,
	PvpSceneUi,
	Pvp_DnaInfoPageUi,
	KaizinCardEnhanceSceneUi,
	KaizinCardEnhanceSceneUi_KaizinCardEnhanceUi,
	KaizinCardEnhanceSceneUi_BaseKaizinCardSelectUi,
	KaizinCardEnhanceSceneUi_MaterialKaizinCardSelectUi,
	InventorySceneUi,
	Inventory_KaizinCardUi,
	Inventory_PartsCardUi,
	Inventory_CostumeUi,
	Inventory_AgitUi,
	Inventory_NormalItemUi,
	ShopSceneUi,
	Gacha_PremiumGachaUi,
	Shop_ItemUi,
	Shop_EmpireBankUi,
	RaidSceneUi,
	CollectionSceneUi,
}

public enum ActionType
{
	InvalidType,
	Special,
	Search,
	Recovery,
	Alliance,
	Counter,
	Attack,
	Support,
	Evade,
	CounterAttack,
	FriendAttack,
	Critical,
	AllOutAttack,
	CardMatchBuff,
	CardTypeBuff,
	DeckIntro,
	KaizinSkill,
	Chance,
}

/// <summary>
/// NoError, None, Success and Succeeded all equal 0, so NotEnoughCash is 1 and GachaTooBusy, the
/// last, is 39. Enum.ToString may print any of the four names for 0, so compare values, not
/// strings.
/// </summary>
public enum ClientErrorCode
{
	NoError = 0,
	None = NoError,
	Success = NoError,
	Succeeded = NoError,
	NotEnoughCash,
	NotEnoughMoney,
	NotEnoughEnergy,
	NotEnoughBattleEnergy,
	NotEnoughItem,
	NotEnoughGachaTicket,
	NotEnoughSlot,
	AlreadyBattleEnergyIsFull,
	AlreadyEnergyIsFull,
	NameAlreadyExists,
	InvalidInviteCode,
	InvalidFriend,
	AlreadyExists,
	InvalidAccountIdFormat,
	CannotCreateAccount,
	LockedUUID,
	NotUse,
	NotExistAccount,
	AccountNotFound,
	BlockedAccount,
	OldAccount,
	InvalidClientVersion,
	InvalidPasswd,
	DeviceNotMatch,
	MigratedAccount,
	UserNotFound,
	CannotRequestFriendToSelf,
	SentRequestFriendAlready,
	InvalidRequestFriendTarget,
	MyFriendsIsFull,
	TargetFriendsIsFull,
	AlreadyMyFriend,
	OverMaxKaizinCard,
	NotExistRaidReward,
	DuplicatedDeckName,
	NotFoundTarget,
	GachaBoxShortage,
	GachaNotReady,
	GachaTooBusy,
}

/// <summary>
/// InvalidId is 0; WebPageUrlDb, the last, is 87.
/// </summary>
public enum DbId
{
	InvalidId,
	AgitDb,
	AiActionProbDb,
	AideDb,
	AideNoticeDb,
	AreaDb,
	AttackTypeDb,
	BattleMissionBuffDb,
	BattleMissionInfoDb,
	BattleMissionTmSlotPatternProbDb,
	CapCardDb,
	CapDb,
	CmReelDb,
	CmSlotDb,
	CmSlotPatternConditionDb,
	CmSlotPatternDb,
	CmSlotPatternProbDb,
	CollectionDb,
	CoreCapDb,
	CostumeDb,
	CostumeLvDbHigh,
	CostumeLvDbLow,
	CurseFilterDb,
	DailyMissionDataDb,
	DeckBuffDb,
	DeckRankDb,
	DialogueEventDb,
	DnaCodeDb,
	DnaSetDb,
	DropItemDb,
	DropKaizinCardDb,
	DungeonRewardDb,
	EnemyDb,
	EquipPartsDb,
	EvolutionDb,
	GachaDb,
	HeroActionDb,
	HeroAiDb,
	IndicatorEventDb,
	KaizinCardDb,
	KaizinCardIdDb,
	KaizinSkillDb,
	KaizinTypeDb,
	LeaderDb,
	LevelDb,
	LevelKaizinDb,
	LiveEventDb,
	MissionBgDb,
	MissionDb,
	MissionDropItemLvDb,
	MissionEventDb,
	NormalItemDb,
	PartsCardDb,
	PartsCategoryDb,
	PerioKaizinTypeBuffDb,
	ProductIdDb,
	RaidDb,
	RailBattleDb,
	RarityDb,
	RecoveryEnergyEventDb,
	ResPostFixDb,
	ResourcesDb,
	RewardTypeDb,
	RmReelDb,
	RmSlotDb,
	RmSlotPatternDb,
	SceneEventDb,
	SceneEventResDb,
	SfxDb,
	ShopItemDb,
	SlotMatchEffectDb,
	SlotMatchRatioRankDb,
	SoundDb,
	SpeakerDb,
	SpecialActionDb,
	SpecialAttackDb,
	StageDb,
	StateDb,
	SupporterDb,
	TickerDb,
	TmReelDb,
	TmSlotDb,
	TmSlotPatternConditionDb,
	TmSlotPatternDb,
	TmSlotPatternProbDb,
	TmSlotPatternProbEffectDb,
	TutorialRewardDb,
	WebPageUrlDb,
}

/// <summary>
/// InvalidPattern and Invalid are both 0, so NoMatchSlot is 1 and ThreeReplay is 12.
/// </summary>
public enum CmSlotPattern
{
	InvalidPattern,
	Invalid = InvalidPattern,
	NoMatchSlot,
	TwoBurst,
	ThreeBurst,
	TwoSteal,
	ThreeSteal,
	TwoSearch,
	ThreeSearch,
	TwoDanger,
	ThreeDanger,
	TwoSleep,
	ThreeSleep,
	ThreeReplay,
}

/// <summary>
/// Win, UserWin, OpponentZeroHp and Victory all equal 1, Lose is 2 and Draw is 3. Since the aliases
/// share one value, Enum.ToString may return any of those names.
/// </summary>
public enum BattleResultType
{
	InvalidResultType,
	Win,
	Lose,
	Draw,
	UserWin = Win,
	OpponentZeroHp = Win,
	Victory = Win,
}

/// <summary>
/// None and InvalidType share 0, so User is 1 and Opponent is 2.
/// </summary>
public enum ActorType
{
	InvalidType,
	None = InvalidType,
	User,
	Opponent,
}

public enum BattleType
{
	InvalidType,
	AcdBattle,
	BossBattle,
	PvpBattle,
	RaidBattle,
	EventRaidBattle,
	BattleMissionBattle,
}

public enum CmCeilingType
{
	THREE_STEAL,
	THREE_SEARCH,
	THREE_DANGER,
	TWO_DANGER,
}

public enum CardType
{
	KaizinCard,
	PartsCard,
}

/// <summary>
/// Done and Success are both 0 and the failures follow from 1 to 3, so any nonzero result is a
/// failure.
/// </summary>
public enum EnterMissionResultType
{
	Done,
	Success = Done,
	OverMaxEnterCount,
	NotEnoughEnergy,
	ExceedMaxEnergy,
}

public enum ConquestEventType
{
	DnaCodeGet,
	EncounterOtherPlayer,
	EncounterFriend,
}

public enum BattleMissionState
{
	Battle,
	Reward,
}

/// <summary>
/// None is 1, not 0, so an unset field reads as InvalidState rather than None.
/// </summary>
public enum DnaGetState
{
	InvalidState,
	None,
	Getting,
	Complete,
}

/// <summary>
/// BattleMissionBuff, Buff and BuffDocument share 0, and TmSlotPatternAttack is 1. The aliases come
/// after it, so they do not change its value.
/// </summary>
public enum BattleMissionInfoType
{
	InvalidType = -1,
	BattleMissionBuff = 0,
	TmSlotPatternAttack,
	Buff = BattleMissionBuff,
	BuffDocument = BattleMissionBuff,
}

public enum CurseFilterType
{
	InvalidType,
	Message,
	CreatePlayer,
}

public enum DirectFindFriendType
{
	InvalidType,
	ByName,
	ByCode,
}

public enum AcquiredCardDisplayUiType
{
	CardRewardUiType,
}

public enum EyeLampAni
{
	BACK,
	FORE,
}

/// <summary>
/// Cm and CONQUEST_MACH are the same value, 0.
/// </summary>
public enum CelingSystemMachType
{
	Cm,
	CONQUEST_MACH = Cm,
}

public enum CompareKaizinTypeResult
{
	InvalidResult,
	Draw,
	Win,
	Lose,
}

public enum CmSlotPatternWinType
{
	BonusWin = 1,
}

/// <summary>
/// The first two members take their values from CommonDefine.NormalItem. From RevivalItem, pinned
/// at 5, the rest count up and end with Money at 11.
/// </summary>
public enum NormalItemId
{
	heartPotion = CommonDefine.NormalItem.RECOVER_STRIKE_POINT_POTION_ITEM_ID,
	extraHeartPotion = CommonDefine.NormalItem.RECOVER_FULL_POTION_ITEM_ID,
	RevivalItem = 5,
	SpiritStone,
	EmpireCoin,
	PremiumGachaTicket,
	EventGachaTicket,
	KaizinGachaTicket,
	Money,
}

/// <summary>
/// Every member is set from a CommonDefine.GachaId value, so casting a GachaType to int gives the
/// same number as the matching GachaId constant.
/// </summary>
public enum GachaType
{
	Jouka = CommonDefine.GachaId.SpecialGacha,
	Event = CommonDefine.GachaId.EventGacha,
	Type = CommonDefine.GachaId.RacialGacha0,
}

public enum CostumeSortMethod
{
	AcquireTime,
}

public enum AgitSortMethod
{
	AcquireTime,
}

/// <summary>
/// FixedDamage is 1 here because InvalidType holds 0, but it is 0 in DamageTypes, so casting a
/// number between the two shifts its meaning by one.
/// </summary>
public enum DamageType
{
	InvalidType,
	FixedDamage,
	PercentDamage,
}

public enum DamageTypes
{
	FixedDamage,
	PercentDamage,
}

/// <summary>
/// InstantDeath is 1 here, after InvalidType, but 0 in BuffTypes.
/// </summary>
public enum BuffType
{
	InvalidType,
	InstantDeath,
}

public enum BuffTypes
{
	InstantDeath,
}

public enum TargetRanges
{
	Single,
	All,
}

/// <summary>
/// The first five members take CommonDefine.RewardType values. MeraPoint is pinned to 22, so
/// KaizWord is 23 and BeastMana is 24.
/// </summary>
public enum RewardTypeId
{
	Zeny = CommonDefine.RewardType.Money,
	Item = CommonDefine.RewardType.Item,
	Costume = CommonDefine.RewardType.Costume,
	Agit = CommonDefine.RewardType.Agit,
	Ranking = CommonDefine.RewardType.RankPnt,
	MeraPoint = 22,
	KaizWord,
	BeastMana,
}

/// <summary>
/// Outsit starts at 1, so Beated is 2 and Retire is 3, and 0 names no win type.
/// </summary>
public enum WinType
{
	Outsit = 1,
	Beated,
	Retire,
}

public enum EquipType
{
	Weapon,
	Armor,
	Accessory,
}

public enum CheckBuyCacheMyCardError
{
	NONE_ERROR,
	NOT_BUY,
	OTHER_ERROR,
}

public enum CountableItemType
{
	KAIZIN_CARD = CommonDefine.RewardType.Item,
}

/// <summary>
/// Timelimit is 2 and TimeAndLevel is 3, so 0 and 1 name no box type.
/// </summary>
public enum BoxType
{
	Timelimit = 2,
	TimeAndLevel,
}

/// <summary>
/// Win and Lose reuse the BossDead and TimeExpired numbers from CommonDefine.RaidCloseReasonType,
/// so casting either close-reason number to this type yields the matching rank.
/// </summary>
public enum RaiderRankType
{
	Win = CommonDefine.RaidCloseReasonType.BossDead,
	Lose = CommonDefine.RaidCloseReasonType.TimeExpired,
}

public enum InfoRotation
{
	Default,
}

public enum LiveEventKindType
{
	Collection = CommonDefine.LiveEventType.ItemCollection,
}

public enum SoundType_EffectSoundPlayEvent
{
	MissionBonus,
}

/// <summary>
/// Equipment uses the same CommonDefine.RewardType.Item value as RewardTypeId.Item and
/// CountableItemType.KAIZIN_CARD.
/// </summary>
public enum ItemType
{
	Equipment = CommonDefine.RewardType.Item,
}

/// <summary>
/// This enum has no members, so every value, including the default 0, is unnamed, and Enum.ToString
/// returns just the number. DropItemGrade below works the same way.
/// </summary>
public enum DefenseType
{
}

public enum DropItemGrade
{
}
