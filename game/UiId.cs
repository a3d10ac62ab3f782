/// <summary>
/// UIの識別子
/// </summary>
public enum UiId
{
    /// <summary>
    /// InvalidId at -1 lies outside every other value in this enum, but default(UiId) and an unset
    /// UiId field are RootUi, since RootUi holds 0.
    /// </summary>
    InvalidId = -1,
    RootUi = 0,

    /// <summary>
    /// Most group heads from here are set to multiples of 50 up to 1600, leaving room for the
    /// members after them, which count up by one.
    /// </summary>
    CharSelectUi = 50,

    TopMenuUi = 100,

    HomeUi = 150,

    MainMenuUi = 200,

    LogInSceneUi = 250,
    /// <summary>
    /// Members without a value take the previous one plus one, so LogInUi is 251 and
    /// HelpLiveAccountUi is 256.
    /// </summary>
    LogInUi,
    LoginLiveAccountUi,
    CreateDevAccountUi,
    CreateLiveAccountUi,
    TitleSceneUi,
    HelpLiveAccountUi,

    MissionSelectSceneUi = 300,
    /// <summary>
    /// Runs from 301 to MissionSelectUi at 305.
    /// </summary>
    AreaSelectUi,
    NormalAreaSelectPageUi,
    EventStageSelectPageUi,
    StageSelectUi,
    MissionSelectUi,

    MissionUi = 350,

    BattleSceneUi = 400,
    /// <summary>
    /// The four battle screens take 401 to 404.
    /// </summary>
    Battle_AcdBattleUi,
    Battle_BossBattleUi,
    Battle_PvpBattleUi,
    Battle_RaidBattleUi,

    PvpSceneUi = 450,
    /// <summary>
    /// The Pvp pages take 451 to 455.
    /// </summary>
    Pvp_DnaInfoPageUi,
    Pvp_DnaInfoPage_SubDnaCodeInfoUi,
    Pvp_DnaPvpPageUi,
    Pvp_RankingMyPageUi,
    Pvp_RankingListPageUi,

    SceneEventUi = 500,
    AideNoticeEventUi,

    KaizinCardEnhanceSceneUi = 550,
    /// <summary>
    /// These nine screens take 551 to 559; the block has room up to 599 before BottomMenuUi at 600.
    /// </summary>
    KaizinCardEnhanceSceneUi_KaizinCardEnhanceUi,
    KaizinCardEnhanceSceneUi_BaseKaizinCardSelectUi,
    KaizinCardEnhanceSceneUi_MaterialKaizinCardSelectUi,
    KaizinCardEnhanceSceneUi_KaizinCardEvolveUi,
    KaizinCardEnhanceSceneUi_EvolveBaseCardSelectUi,
    KaizinCardEnhanceSceneUi_KaizinCardExtendLvUi,
    KaizinCardEnhanceSceneUi_ExtendLvBaseCardSelectUi,
    KaizinCardEnhanceSceneUi_KaizinSkillEnhanceUi,
    KaizinCardEnhanceSceneUi_KzSkillEnhanceBaseCardSelectUi,

    BottomMenuUi = 600,

    InventorySceneUi = 650,
    /// <summary>
    /// Inventory screens take 651 to 655.
    /// </summary>
    Inventory_KaizinCardUi,
    Inventory_PartsCardUi,
    Inventory_CostumeUi,
    Inventory_AgitUi,
    Inventory_NormalItemUi,

    ShopSceneUi = 700,
    Shop_ItemUi,
    Shop_EmpireBankUi,

    DamageUi = 750,

    LeaderManageSceneUi = 800,

    DeckManageSceneUi = 850,
    DeckManage_SubDeckListUi,
    DeckManage_SubEditDeckUi,
    DeckManage_SubDeckPopUpUi,

    CommunitySceneUi = 900,
    Community_MsgUi,
    Community_MyFriendUi,
    Community_FindFriendUi,

    CollectionSceneUi = 950,
    CollectionUi_ByGroup,
    CollectionUi_ByKaizinType,

    PresentSceneUi = 1000,

    RaidSceneUi = 1050,
    /// <summary>
    /// Takes 1051, and RaiderSceneUi and RaidRankingSceneUi follow at 1052 and 1053 inside the raid
    /// block.
    /// </summary>
    Mission_RaidListUi,
    RaiderSceneUi,
    RaidRankingSceneUi,

    /// <summary>
    /// PushMsgUi, BundleDownloadUi and InviteSceneUi each stand alone at 1100, 1150 and 1200.
    /// </summary>
    PushMsgUi = 1100,
    BundleDownloadUi = 1150,
    InviteSceneUi = 1200,

    DailyQuestSceneUi = 1250,
    DailyQuestUi,
    EventQuestUi,
    AchieveQuestUi,

    ServerTransportSceneUi = 1300,

    KaizinCardTrainingSceneUi = 1350,
    /// <summary>
    /// The training screens take 1351 and 1352.
    /// </summary>
    KaizinCardTrainingScene_TrainingUi,
    KaizinCardTrainingScene_SelectMatUi,

    /// <summary>
    /// Set to 1353, straight after the two training screens at 1351 and 1352, not to a multiple of
    /// 50; a third training screen added before it would also be 1353, and C# accepts such
    /// duplicate enum values without error.
    /// </summary>
    KaizinCardEquipPartsSceneUi = 1353,
    KaizinCardEquipPartsScene_EquipPartsUi,
    KaizinCardEquipPartsScene_SelectPartsUi,

    GachaSceneUi = 1400,
    /// <summary>
    /// The four gacha screens take 1401 to 1404.
    /// </summary>
    Gacha_EventGachaUi,
    Gacha_PremiumGachaUi,
    Gacha_KaizinTypeGachaUi,
    Gacha_ConspiracyGachaUi,

    /// <summary>
    /// BattleMissionSceneUi and SupporterSceneUi step by 100, to 1500 and 1600.
    /// </summary>
    BattleMissionSceneUi = 1500,

    SupporterSceneUi = 1600,

    /// <summary>
    /// Pop-up ids start at 10000, far above the highest scene id of 1600, and count up by one, so
    /// PopUpUi_CmPatternSfx is 10001.
    /// </summary>
    PopUpUi = 10000,
    PopUpUi_CmPatternSfx,
    PopUpUi_MissionReward,
    PopUpUi_MissionClear,
    PopUpUi_LvUp,
    PopUpUi_SlotHighlightSfx,
    PopUpUi_KaizinCardReward,
    PopUpUi_PartsCardReward,
    PopUpUi_BattleResult,
    PopUpUi_CostumeReward,
    PopUpUi_AgitReward,
    PopUpUi_Command,
    PopUpUi_QuitConfirm,
    PopUpUi_Msg,
    PopUpUi_ShopMsg,
    PopUpUi_LoginMsg,
    PopUpUi_ServerDownMsg,
    PopUpUi_ThreeBtMsg,
    PopUpUi_ButtonsPopUpUi,
    PopUpUi_SfxPopUp,
    PopUpUi_CardGrade,
    PopUpUi_MissionAcquiredItemCal,
    PopUpUi_MissionFail,
    PopUpUi_MissionModeChange,
    PopUpUi_EnergyRecovery,
    PopUpUi_ConnectingUi,
    PopUpUi_SceneConnectingUi,
    PopUpUi_DnaCodePopUpUi,
    PopUpUi_KaizinCardSimpleInfoUi,
    PopUpUi_KaizinCardDetailInfoUi,
    PopUpUi_PartsCardSimpleInfoUi,
    PopUpUi_PartsCardDetailInfoUi,
    PopUpUi_CostumeSimpleInfoUi,
    PopUpUi_CostumeDetailInfoUi,
    PopUpUi_AgitSimpleInfoUi,
    PopUpUi_AgitDetailInfoUi,
    PopUpUi_EnemyDetailInfoUi,
    PopUpUi_EventRaidRewardPopUpUi,
    PopUpUi_NormalItemSimpleInfoUi,
    PopUpUi_InventoryKaizinCardInfoPopUpUi,
    PopUpUi_LeaderInfoPopUpUi,
    PopUpUi_AchievementUi,
    PopUpUi_CommentInputPopUpUi,
    PopUpUi_NotEnoughNormalItem,
    PopUpUi_SetupPopUpUi,
    PopUpUi_AideFullPopUpUi,
    PopUpUi_AideSimplePopUpUi,
    PopUpUi_EncounterFriendPopUpUi,
    PopUpUi_EncounterOtherPlayerPopUpUi,
    PopUpUi_AideNoticePopUpUi,
    PopUpUi_PvpBattleResult,
    PopUpUi_StrikeConfirmUi,
    PopUpUi_EventRaidBattleResultUi,
    PopUpUi_InvenExtensionUi,
    PopUpUi_MissionModeSelectPopUpUi,
    PopUpUi_MissionMatchSlotInfoUi,
    PopUpUi_StrikeBattleResultPopUpUi,
    PopUpUi_RaidRewardPopUpUi,
    PopUpUi_RaidBattleResultUi,
    PopUpUi_CollectionRewardConfirmUi,
    PopUpUi_ShopPopUpUi,
    PopUpUi_CashShopPopUpUi,
    PopUpUi_MissionRaidListPopUpUi,
    PopUpUi_SimpleMsgPopUpUi,
    PopUpUi_TutorialRewardConfirmUi,
    PopUpUi_PvpBattleResultSfxPopUpUi,
    PopUpUi_InviteCodeInputUi,
    PopUpUi_InviteCodeInputConfirmUi,
    PopUpUi_PreRegisterUi,
    PopUpUi_BreakDownResultPopUpUi,
    PopUpUi_BoxGachaPopUpUi,
    PopUpUi_EventBoxGachaPopUpUi,
    PopUpUi_KzTypeBoxGachaPopUpUi,
    PopUpUi_NormalItemBuffPopUpUi,
    PopUpUi_MaximumModeStartSfxPopUp,
    PopUpUi_MaximumModeContinueSfxPopUp,
    PopUpUi_MaximumModeStopSfxPopUp,
    PopUpUi_MenuPopUpUi,
    PopUpUi_RewardConfirmUi,
    PopUpUi_PvpRankingBattleResultUi,
    PopUpUi_TimeSaleEventPopUpUi,
    PopUpUi_NormalItemReward,
    PopUpUi_CollectionEventReward,
    PopUpUi_KaizinTypeBuff,
    PopUpUi_GameExit,
    PopUpUi_NotEnoughAndBuyItemPopUpUi,
    PopUpUi_DeckCopy,
    PopUpUi_BattleMissionInfoPopUpUi,
    PopUpUi_SpecialPackInfoPopUpUi,
    PopUpUi_DnaCompletePopUpUi,
    PopUpUi_BattleMissionRewardAgainPopUpUi,
    PopUpUi_CardRarityTypePopUpUi,
    PopUpUi_BattleModeSelectPopUpUi,
    PopUpUi_SlotMatchEffectInfo,
    /// <summary>
    /// Last member, at 10094; a pop-up added after it takes 10095, while one inserted earlier
    /// shifts every later value up by one.
    /// </summary>
    PopUpUi_ContactPopUpUi,
}
