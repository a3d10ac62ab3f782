/*
 * A static hub of delegate slots that passes requests and responses between game code by name. A
 * request sender usually stores a caller's callback in the matching response slot and then invokes
 * the request slot; whoever handles the request later calls the matching response sender, which
 * invokes the stored callback. Most dispatches go through CallEventHandler, which runs
 * BundleCachingLoader.Instance.CheckSleepTimeLimitSec first unless told not to and skips empty
 * slots. Each response slot holds one callback, so a second request with a new callback replaces
 * the first before its answer arrives. A private flag records whether the connecting pop-up is
 * shown.
 */
using UnityEngine;
using System;

public partial class ClCvEventMgr
{
    /// <summary>
    /// Request slot for top-menu data, invoked by SendReqTopMenuDataCvEvent after it stores the
    /// caller's callback in the slot below. The explicit null is the same value a static field gets
    /// by default.
    /// </summary>
    public static EventHandlerWithArgs  HandleReqTopMenuDataCvEvent = null;
    /// <summary>
    /// Response slot for top-menu data: written by SendReqTopMenuDataCvEvent when it is given a
    /// non-null callback and invoked by SendResTopMenuDataCvEvent. Only the latest callback is
    /// kept.
    /// </summary>
    public static EventHandlerWithArgs  HandleResTopMenuDataCvEvent;
    /// <summary>
    /// Invoked by SendUpdateTopMenuDataCvEvent on its own, with no request and no stored callback
    /// involved.
    /// </summary>
    public static EventHandlerWithArgs  HandleUpdateTopMenuDataCvEvent;
    /// <summary>
    /// Declared as a C# event with the standard (sender, args) signature. Code outside this class
    /// can only add or remove handlers, and SendUserRewardDataEvent raises it directly without the
    /// sleep-time check.
    /// </summary>
    public static event EventHandler HandleUserRewardDataEvent;

	/// <summary>
	/// Invoked by SendNotifyMsgEvent with the sleep-time check.
	/// </summary>
	public static EventHandlerWithArgs HandleNotifyMsgEvent;

	/// <summary>
	/// Invoked by SendNotifyOpenNewAreaEvent with the sleep-time check.
	/// </summary>
	public static EventHandlerWithArgs HandleNotifyOpenNewAreaEvent;

	/// <summary>
	/// Request slot for agit data; SendReqAgitDataCvEvent stores the caller's callback in the next
	/// field before invoking this one.
	/// </summary>
	public static EventHandlerWithArgs HandleReqAgitDataCvEvent;
	/// <summary>
	/// Despite the underscore name this response slot is public, so outside code can also assign it
	/// directly; SendResAgitDataCvEvent invokes whatever it holds.
	/// </summary>
	public static EventHandlerWithArgs _handleResAgitDataCvEvent;
	
	/// <summary>
	/// Request slot for login pop-up data, paired with the response slot below in the same
	/// store-then-request way as the agit pair.
	/// </summary>
	public static EventHandlerWithArgs  HandleReqLoginPopUpCvEvent;
	/// <summary>
	/// Response slot filled by SendReqLoginPopUpCvEvent and invoked by SendResLoginPopUpCvEvent.
	/// </summary>
	public static EventHandlerWithArgs  _handleResLoginPopUpCvEvent;
	
	/// <summary>
	/// Invoked by SendTimeIntervalEvent, which passes false so the sleep-time check is skipped for
	/// this slot.
	/// </summary>
	public static EventHandlerWithArgs	HandleTimeIntervalEvent;
	
	/// <summary>
	/// Set to true just before the activate handler runs and set back to false just after the
	/// deactivate handler runs. It stays unchanged when the matching slot is null, so it reflects
	/// only calls that actually reached a handler.
	/// </summary>
	private static bool _isActivatedConnectingPopUpUi;
	
	/// <summary>
	/// When this slot is empty, SendActivateConnectingPopUpUiEvent does nothing and the flag stays
	/// false.
	/// </summary>
	public static EventHandlerWithArgs	HandleActivateConnectingPopUpUiEvent;
	/// <summary>
	/// When this slot is empty, SendDeactivateConnectingPopUpUiEvent does nothing and the flag
	/// stays as it was.
	/// </summary>
	public static EventHandlerWithArgs	HandleDeactivateConnectingPopUpUiEvent;
	
	/// <summary>
	/// Invoked directly by SendActivateMsgPopUpUiEvent, without the sleep-time check.
	/// </summary>
	public static EventHandlerWithArgs	HandleActivateMsgPopUpUiEvent;
	
	/// <summary>
	/// Request slot invoked with null arguments by SendReqCanViewWebNoticeEvent.
	/// </summary>
	public static EventHandlerWithArgs HandleReqCanViewWebNoticeEvent;
    /// <summary>
    /// Overwritten on every SendReqCanViewWebNoticeEvent call, even with null, because that sender
    /// does not go through SetEventHandler.
    /// </summary>
    public static EventHandlerWithArgs HandleResCanViewWebNoticeEvent;
    
    /// <summary>
    /// Request slot for the player name; SendReqPlayerNameEvent fills the response slot below
    /// through SetEventHandler first.
    /// </summary>
    public static EventHandlerWithArgs HandleReqPlayerNameEvent;
    /// <summary>
    /// Keeps its earlier callback when SendReqPlayerNameEvent is given null, because
    /// SetEventHandler ignores a null source.
    /// </summary>
    public static EventHandlerWithArgs HandleResPlayerNameEvent;
    
    /// <summary>
    /// An event, so code outside the class can only subscribe or unsubscribe; it has no sender
    /// method in this class body.
    /// </summary>
    public static event EventHandler  HandleUpdateConquerValueEvent;

	/// <summary>
	/// Invoked by SendUpdateRemainingTimeForRecoverEnergyEvent with the sleep-time check turned
	/// off.
	/// </summary>
	public static EventHandlerWithArgs HandleUpdateRemainingTimeForRecoverEnergyEvent;
	/// <summary>
	/// Unlike the other request senders, SendReqActivateAutoControlEvent stores no callback, so the
	/// response slot below must be assigned directly by whoever listens.
	/// </summary>
	public static EventHandlerWithArgs HandleReqActivateAutoControlEvent;
	public static EventHandlerWithArgs HandleResActivateAutoControlEvent;
    /// <summary>
    /// Both error slots are invoked with the sleep-time check, and their arguments default to null.
    /// </summary>
    public static EventHandlerWithArgs	HandleNetworkErrorEvent;
    public static EventHandlerWithArgs	HandleResponseStatusErrorEvent;
    public static EventHandlerWithArgs	HandleUpdateAgitStatusEvent;

    /// <summary>
    /// The version, bundle-download and server-change slots follow the same Req/Res naming as the
    /// wired pairs. No sender for them appears in this class body.
    /// </summary>
    public static EventHandlerWithArgs	HandleCheckVersionEvent;
	public static EventHandlerWithArgs	HandleUpdateBundleDownloadGaugeEvent;
	public static EventHandlerWithArgs	HandleWarningBundleDownloadEvent;
	public static EventHandlerWithArgs	HandleUpdateBundleDebugMsgEvent;

	public static EventHandlerWithArgs	HandleReqVersionFailEvent;
	public static EventHandlerWithArgs	HandleResVersionFailEvent;
	
	/// <summary>
	/// "Chang" is part of the field name as written; renaming it changes every reference to it.
	/// </summary>
	public static EventHandlerWithArgs	HandleChangGameServerEvent;
	public static EventHandlerWithArgs	HandleResChangGameServerEvent;
	public static EventHandlerWithArgs  HandleOldUserGameServerEvent;

    /// <summary>
    /// Item-use request/response pair. The response slot is public, so a callback can be assigned
    /// to it directly.
    /// </summary>
    public static EventHandlerWithArgs	HandleReqUseItemEvent;
	public static EventHandlerWithArgs	HandleResUseItemEvent;
	
	/// <summary>
	/// Login, account-creation and character-selection pairs; each Req slot has a public Res slot
	/// beside it.
	/// </summary>
	public static EventHandlerWithArgs	HandleReqLogInEvent;
	public static EventHandlerWithArgs  HandleResLogInEvent;
	public static EventHandlerWithArgs	HandleReqCreateAccountEvent;
	public static EventHandlerWithArgs  HandleResCreateAccountEvent;
	public static EventHandlerWithArgs	HandleReqSelectCharEvent;
	public static EventHandlerWithArgs	HandleResSelectCharEvent;

    public static EventHandlerWithArgs  HandleReqUpdateAreaDataEvent;
    public static EventHandlerWithArgs	HandleResUpdateAreaDataEvent;
    public static EventHandlerWithArgs	HandleReqStageSelectDataEvent;
    public static EventHandlerWithArgs	HandleResStageSelectDataEvent;
    public static EventHandlerWithArgs  HandleReqUnlockHiramekiMissionEvent;
	public static EventHandlerWithArgs	HandleResUnlockHiramekiMissionEvent;
	public static EventHandlerWithArgs	HandleReqEnterAreaEvent;
    public static EventHandlerWithArgs	HandleResEnterAreaEvent;
	
	public static EventHandlerWithArgs	HandleReqCmUiActivateDataEvent;
	public static EventHandlerWithArgs	HandleResCmUiActivateDataEvent;

	/// <summary>
	/// An event with the (sender, args) signature, unlike the delegate fields around it, so only +=
	/// and -= work from outside the class.
	/// </summary>
	public static event EventHandler	HandlePlaySlotMachineEvent;

    public static EventHandlerWithArgs	HandleMissionClearEvent;
	public static EventHandlerWithArgs	HandleUpdateMissionDataEvent;
	
	public static EventHandlerWithArgs  HandleReqCmResultDataCvEvent;
    public static EventHandlerWithArgs	HandleResCmResultDataCvEvent;
	
	public static EventHandlerWithArgs  HandleReqMissionDataCvEvent;
    public static EventHandlerWithArgs	HandleResMissionDataCvEvent;
    public static EventHandlerWithArgs  HandleReqEnterMissionEvent;
    public static EventHandlerWithArgs	HandleResEnterMissionEvent;
    public static EventHandlerWithArgs  HandleReqExitMissionEvent;
    /// <summary>
    /// Private, so only code inside ClCvEventMgr can assign or invoke this response slot, and
    /// outside callers must pass their callback through a method of this class.
    /// </summary>
    private static EventHandlerWithArgs	HandleResExitMissionEvent;
    
    public static EventHandlerWithArgs  HandleReqProgressNextModeEvent;
    public static EventHandlerWithArgs	HandleResProgressNextModeEvent;

    public static EventHandlerWithArgs  HandleReqCaledMissionAcquiredItemEvent;
    public static EventHandlerWithArgs	HandleResCaledMissionAcquiredItemEvent;

	public static EventHandlerWithArgs	HandleSendSetActiveSignEvent;

    public static EventHandlerWithArgs	HandleUpdateSmModeEvent;
    
    public static EventHandlerWithArgs  HandleReqChangeMaximumModeEvent;
    
	public static EventHandlerWithArgs HandleReqCmStartSpinEvent;
	/// <summary>
	/// Protected, so beyond this class only code in a class derived from ClCvEventMgr can reach
	/// this response slot.
	/// </summary>
	protected static EventHandlerWithArgs HandleResCmStartSpinEvent;
	
	public static EventHandlerWithArgs	HandleActivateMissionEvent;

	public static EventHandlerWithArgs	HandleReqResurrectFromItemEvent;
	/// <summary>
	/// Private response slot; like the other private Res fields, only members of this class can set
	/// it or invoke it.
	/// </summary>
	private static EventHandlerWithArgs	HandleResResurrectFromItemEvent;
	public static EventHandlerWithArgs	HandleReqResurrectFromEnergyEvent;
	public static EventHandlerWithArgs	HandleResResurrectFromEnergyEvent;

	public static EventHandlerWithArgs	HandleReqFriendToEncounterEvent;
	public static EventHandlerWithArgs	HandleResFriendToEncounterEvent;
	public static EventHandlerWithArgs	HandleReqRequestFriendToOtherPlayerEvent;
    public static EventHandlerWithArgs	HandleResRequestFriendToOtherPlayerEvent;
    public static EventHandlerWithArgs	HandleIgnoreOtherPlayerEvent;

	/// <summary>
	/// The request slot carries a "_CM" suffix and its response slot does not, so the two names do
	/// not match by pattern.
	/// </summary>
	public static EventHandlerWithArgs	HandleReqCanActivateCeilingEvent_CM;
	public static EventHandlerWithArgs	HandleResCanActivateCeilingEvent;
	
	public static EventHandlerWithArgs  HandleReqActivityMissionNormalItemsEvent;
    public static EventHandlerWithArgs	HandleResActivityMissionNormalItemsEvent;
	
	public static EventHandlerWithArgs HandleReqTmResultDataCvEvent;
    public static EventHandlerWithArgs	HandleResTmResultDataCvEvent;

	public static EventHandlerWithArgs  HandleReqAllOutAttackEvent;
    /// <summary>
    /// Private response slot for the all-out attack request; it can only be reached from inside
    /// ClCvEventMgr.
    /// </summary>
    private static EventHandlerWithArgs	HandleResAllOutAttackEvent;

	public static EventHandlerWithArgs  HandleReqActivityBattleNormalItemsEvent;
    public static EventHandlerWithArgs	HandleResActivityBattleNormalItemsEvent;
    public static EventHandlerWithArgs  HandleReqEnterAcdBattleEvent;
    public static EventHandlerWithArgs	HandleResEnterAcdBattleEvent;
    public static EventHandlerWithArgs  HandleReqExitAcdBattleEvent;
    /// <summary>
    /// The exit and retreat response slots for the Acd battle are private, while its enter response
    /// slot is public.
    /// </summary>
    private static EventHandlerWithArgs	HandleResExitAcdBattleEvent;
    public static EventHandlerWithArgs  HandleReqRetreatAcdBattleEvent;
    private static EventHandlerWithArgs	HandleResRetreatAcdBattleEvent;
    
	public static EventHandlerWithArgs	HandleTutorialBattleRewardEvent;
	
    public static EventHandlerWithArgs  HandleReqEnterBossBattleEvent;
    private static EventHandlerWithArgs	HandleResEnterBossBattleEvent;
    public static EventHandlerWithArgs  HandleReqExitBossBattleEvent;
    private static EventHandlerWithArgs	HandleResExitBossBattleEvent;
    public static EventHandlerWithArgs  HandleReqRetreatBossBattleEvent;
    private static EventHandlerWithArgs	HandleResRetreatBossBattleEvent;
    
    public static EventHandlerWithArgs  HandleReqEnterRaidBattleEvent;
    public static EventHandlerWithArgs	HandleResEnterRaidBattleEvent;
    public static EventHandlerWithArgs  HandleReqExitRaidBattleEvent;
    private static EventHandlerWithArgs	HandleResExitRaidBattleEvent;
    public static EventHandlerWithArgs  HandleReqRetreatRaidBattleEvent;
    private static EventHandlerWithArgs	HandleResRetreatRaidBattleEvent;

    public static EventHandlerWithArgs  HandleReqLeaderDataCvEvent;
    public static EventHandlerWithArgs	_handleResLeaderDataCvEvent;
	public static EventHandlerWithArgs	HandleReqEquipPartsCardDataEvent;
    /// <summary>
    /// Declared as an event with the (sender, args) signature, unlike its public delegate request
    /// slot above, so the pair does not share one invocation style.
    /// </summary>
    public static event EventHandler	HandleResEquipPartsCardDataEvent;
	public static EventHandlerWithArgs HandleReqKaizinCardListEvent;
    public static EventHandlerWithArgs _handleResKaizinCardListEvent;
	public static EventHandlerWithArgs HandleEquipKaizinCardEvent;
    /// <summary>
    /// An event, so outside code can only subscribe or unsubscribe, while the equip and unequip
    /// slots beside it are plain delegate fields.
    /// </summary>
    public static event EventHandler HandleUpdateEquipKaizinCardEvent;
    public static EventHandlerWithArgs HandleUnequipKaizinCardEvent;
    
    public static EventHandlerWithArgs HandleReqPartsCardListEvent;
    public static EventHandlerWithArgs HandleResPartsCardListEvent;
    public static EventHandlerWithArgs HandleEquipPartsCardEvent;
    public static EventHandlerWithArgs HandleUnequipPartsCardEvent;
    
    public static EventHandlerWithArgs HandleReqRecentDnaSetEvent;
    public static EventHandlerWithArgs HandleResRecentDnaSetEvent;
    
    public static EventHandlerWithArgs HandleReqStrikeTargetEvent;
    /// <summary>
    /// Private response slot; the strike-target detail pair below keeps its response slot public.
    /// </summary>
    private static EventHandlerWithArgs HandleResStrikeTargetEvent;
    public static EventHandlerWithArgs HandleReqEnterStrikeBattleEvent;
    public static EventHandlerWithArgs HandleResEnterStrikeBattleEvent;
    public static EventHandlerWithArgs HandleReqExitStrikeBattleEvent;
    private static EventHandlerWithArgs HandleResExitStrikeBattleEvent;
    public static EventHandlerWithArgs HandleReqStrikeTargetDetailDataEvent;
    public static EventHandlerWithArgs HandleResStrikeTargetDetailDataEvent;
    /// <summary>
    /// A request slot with no response slot of matching name beside it.
    /// </summary>
    public static EventHandlerWithArgs HandleReqBattleResultEvent;
    
    public static EventHandlerWithArgs HandleReqEnterRankingPvpBattleEvent;
    public static EventHandlerWithArgs HandleResEnterRankingPvpBattleEvent;
    public static EventHandlerWithArgs HandleReqExitRankingPvpBattleEvent;
    public static EventHandlerWithArgs HandleResExitRankingPvpBattleEvent;
    
    public static EventHandlerWithArgs HandleReqRankingBattleEventStatusEvent;
    public static EventHandlerWithArgs HandleResRankingBattleEventStatusEvent;
    public static EventHandlerWithArgs HandleReqRankingBattleBoardEvent;
    public static EventHandlerWithArgs HandleResRankingBattleBoardEvent;
    
	public static EventHandlerWithArgs HandleReqCostumeListEvent;
    public static EventHandlerWithArgs HandleResCostumeListEvent					;
	public static EventHandlerWithArgs HandleEquipCostumeEvent; 
	public static EventHandlerWithArgs HandleReqEquippedCostumeDataEvent;
    public static EventHandlerWithArgs HandleResEquippedCostumeDataEvent;
	public static EventHandlerWithArgs HandleUnequipCostumeEvent; 
    
	public static EventHandlerWithArgs HandleReqAgitListEvent;
    public static EventHandlerWithArgs HandleResAgitListEvent					;
	public static EventHandlerWithArgs HandleEquipAgitEvent; 
	public static EventHandlerWithArgs HandleUnequipAgitEvent; 
	
	public static EventHandlerWithArgs	HandleReqLiveEventDataListEvent;
	public static EventHandlerWithArgs	HandleResLiveEventDataListEvent;

	public static EventHandlerWithArgs	HandleReqItemActivityStatusEvent;
	public static EventHandlerWithArgs	HandleResItemActivityStatusEvent;

    public static EventHandlerWithArgs  HandleReqGachaKaizinCardEvent;
    public static EventHandlerWithArgs	HandleResGachaKaizinCardEvent;
    public static EventHandlerWithArgs  HandleReqEnhancedKaizinCardEvent;
    public static EventHandlerWithArgs	HandleResEnhancedKaizinCardEvent;
	public static EventHandlerWithArgs	HandleSearchEvolveMaterialsEvent;
    /// <summary>
    /// Private response slot whose field name starts with an underscore, while the request slot
    /// above has no "Req" prefix.
    /// </summary>
    private static EventHandlerWithArgs	_handleResSearchEvolveMaterialsEvent;
	public static EventHandlerWithArgs	HandleReqEvolveKaizinCardEvent;
    public static EventHandlerWithArgs	HandleResEvolveKaizinCardEvent;
	public static EventHandlerWithArgs	HandleReqSearchExtendLvMaterialsEvent;
    private static EventHandlerWithArgs	HandleResSearchExtendLvMaterialsEvent;
	public static EventHandlerWithArgs	HandleReqExtendLvKaizinCardEvent;
    public static EventHandlerWithArgs	HandleResExtendLvKaizinCardEvent;
	public static EventHandlerWithArgs	HandleReqEnhanceKaizinSkillEvent;
    public static EventHandlerWithArgs	HandleResEnhanceKaizinSkillEvent;
    public static EventHandlerWithArgs	HandleConsumeEnergyEvent;

    public static EventHandlerWithArgs  HandleReqShopItemListEvent;
    /// <summary>
    /// The shop-item and EC-item list responses are private, but the buy response below is public.
    /// </summary>
    private static EventHandlerWithArgs _handleResShopItemListEvent;
    public static EventHandlerWithArgs  HandleReqEcItemListEvent;
    private static EventHandlerWithArgs _handleResEcItemListEvent;
    public static EventHandlerWithArgs  HandleBuyShopItemEvent;
    public static EventHandlerWithArgs  HandleResBuyShopItemEvent;
    
    public static EventHandlerWithArgs HandleReqCheckBuyMyCardEvent;
    public static EventHandlerWithArgs HandleResCheckBuyMyCardEvent;
    public static EventHandlerWithArgs HandleReqCreatePayloadEvent;
    public static EventHandlerWithArgs HandleResCreatePayloadEvent;
    public static EventHandlerWithArgs HandleReqCheckPurchaseEvent;
    public static EventHandlerWithArgs HandleResCheckPurchaseEvent;

    public static EventHandlerWithArgs  HandleReqConspiracyGachaEvent;
    public static EventHandlerWithArgs  HandleReqSerialConspiracyGachaEvent;
    /// <summary>
    /// One private response slot is named for the conspiracy gacha and sits beside both a single
    /// request slot and a "Serial" request slot.
    /// </summary>
    private static EventHandlerWithArgs _handleResConspiracyGachaEvent;
    public static EventHandlerWithArgs  HandleReqPlayGachaEvent;
    public static EventHandlerWithArgs  HandleReqSerialPlayGachaEvent;
    /// <summary>
    /// Private response slot shared in name by both play-gacha request slots above.
    /// </summary>
    private static EventHandlerWithArgs HandleResPlayGachaEvent;

    public static EventHandlerWithArgs  HandleReqBoxGachaResetEvent;
    private static EventHandlerWithArgs _handleResBoxGachaResetEvent;
    public static EventHandlerWithArgs  HandleReqNormalItemListEvent;
    private static EventHandlerWithArgs _handleResNormalItemListEvent;

    public static EventHandlerWithArgs  HandleReqOwnedRaidEvent;
    public static EventHandlerWithArgs HandleResOwnedRaidEvent;

    public static EventHandlerWithArgs  HandleSellItemEvent;
    public static EventHandlerWithArgs  HandleResSellItemEvent;
    
    public static EventHandlerWithArgs	HandleLockItemEvent;
    public static EventHandlerWithArgs	HandleResLockItemEvent;
    
    /// <summary>
    /// These inventory-extension slots leave off the "Event" suffix that most other fields use.
    /// </summary>
    public static EventHandlerWithArgs HandleReqExtendInven;
    public static EventHandlerWithArgs HandleResExtendInven;
    public static EventHandlerWithArgs HandleReqInvenExtensionInfo;
    public static EventHandlerWithArgs HandleResInvenExtensionInfo;

    public static EventHandlerWithArgs HandleReqBreakDownItemEvent;
	public static EventHandlerWithArgs HandleResBreakDownItemEvent;    

    public static EventHandlerWithArgs  HandleReqRaidDataEvent;
    public static EventHandlerWithArgs  HandleResRaidDataEvent;
    public static EventHandlerWithArgs  HandleReqEnterRaidRoomEvent;
    private static EventHandlerWithArgs HandleResEnterRaidRoomEvent;
    public static EventHandlerWithArgs  HandleReqEventRaidBattleCvDataEvent;
    private static EventHandlerWithArgs HandleResEventRaidBattleCvDataEvent;
    public static EventHandlerWithArgs  HandleReqGetRaidRewardEvent;
    /// <summary>
    /// A single-reward request and an all-rewards request sit beside one response slot,
    /// HandleResGetRaidRewardEvent.
    /// </summary>
    public static EventHandlerWithArgs  HandleReqGetAllRaidRewardEvent;
    public static EventHandlerWithArgs  HandleResGetRaidRewardEvent;
    public static EventHandlerWithArgs  HandleReqExitEventRaidBattleEvent;
    private static EventHandlerWithArgs HandleResExitEventRaidBattleEvent;
	public static EventHandlerWithArgs  HandleReqFindRaidEvent;
    private static EventHandlerWithArgs HandleResFindRaidEvent;
    public static EventHandlerWithArgs  HandleReqRaidLogEvent;
    private static EventHandlerWithArgs HandleResRaidLogEvent;
	public static EventHandlerWithArgs	HandleReqRaidCommentListEvent;
    public static EventHandlerWithArgs	HandleResRaidCommentListEvent;
	public static EventHandlerWithArgs	HandleReqRaidCommentEvent;
    public static EventHandlerWithArgs	HandleResRaidCommentEvent;
	public static EventHandlerWithArgs	HandleReqRaidRankingEvent;
    public static EventHandlerWithArgs	HandleResRaidRankingEvent;

    public static EventHandlerWithArgs HandleReqAgitStatusEvent;
    private static EventHandlerWithArgs HandleResAgitStatusEvent;

    public static EventHandlerWithArgs  HandleReqMsgDataEvent;
    /// <summary>
    /// In this social block some response slots are private and others public; check the modifier
    /// before assigning one from outside.
    /// </summary>
    private static EventHandlerWithArgs HandleResMsgDataEvent;
    public static EventHandlerWithArgs  HandleReqMyFriendDataEvent;
    private static EventHandlerWithArgs HandleResMyFriendDataEvent;
    public static EventHandlerWithArgs  HandleReqFindFriendEvent;
    private static EventHandlerWithArgs HandleResFindFriendEvent;
    public static EventHandlerWithArgs  HandleReqFriendDataEvent;
    private static EventHandlerWithArgs HandleResFriendDataEvent;
    public static EventHandlerWithArgs  HandleReqRequireFriendEvent;
    /// <summary>
    /// The response name says "Request" while its request slot says "Require", so the pair does not
    /// share one stem.
    /// </summary>
    public static EventHandlerWithArgs  HandleResRequestFriendEvent;
    public static EventHandlerWithArgs  HandleReqDeleteFriendEvent;
    public static EventHandlerWithArgs  HandleResDeleteFriendEvent;
    public static EventHandlerWithArgs  HandleSendCommentEvent;
    public static EventHandlerWithArgs  HandleResCommentEvent;
    public static EventHandlerWithArgs  HandleDeleteMsgEvent;
    public static EventHandlerWithArgs  HandleResDeleteMsgEvent;
    public static EventHandlerWithArgs  HandleDeleteAllMsgEvent;
    public static EventHandlerWithArgs  HandleResDeleteAllMsgEvent;
    public static EventHandlerWithArgs  HandleReqAcceptReqFriendEvent;
    public static EventHandlerWithArgs  HandleResAcceptReqFriendEvent;
    public static EventHandlerWithArgs  HandleReqDnaPvpLogEvent;
    private static EventHandlerWithArgs HandleResDnaPvpLogEvent;

	/// <summary>
	/// Each pair in this block is named for the UI that asks for info, with the UI name after an
	/// underscore.
	/// </summary>
	public static EventHandlerWithArgs	HandleReqGetInfoEvent_HomeNotificationUi;
	public static EventHandlerWithArgs	HandleResGetInfoEvent_HomeNotificationUi;
	
	public static EventHandlerWithArgs	HandleReqGetInfoEvent_ShopGachaUi;
	public static EventHandlerWithArgs	HandleResGetInfoEvent_ShopGachaUi;
	
	public static EventHandlerWithArgs	HandleReqGetInfoEvent_MissionFailUi;
	public static EventHandlerWithArgs	HandleResGetInfoEvent_MissionFailUi;
	
	public static EventHandlerWithArgs	HandleReqGetInfoEvent_ConquestMachUi;
	public static EventHandlerWithArgs	HandleResGetInfoEvent_ConquestMachUi;
	
	public static EventHandlerWithArgs	HandleReqGetInfoEvent_TacticsMachUi;
	public static EventHandlerWithArgs	HandleResGetInfoEvent_TacticsMachUi;
	
	public static EventHandlerWithArgs	HandleReqGetInfoEvent_RaidMachUi;
	public static EventHandlerWithArgs	HandleResGetInfoEvent_RaidMachUi;

    public static EventHandlerWithArgs  HandleReqCommentDataEvent;
    private static EventHandlerWithArgs HandleResCommentDataEvent;
    public static EventHandlerWithArgs  HandleReqLeaderInfoDataEvent;
    private static EventHandlerWithArgs HandleResLeaderInfoDataEvent;

    public static EventHandlerWithArgs  HandleReqGetCurDeckEvent;
    public static EventHandlerWithArgs  HandleResGetCurDeckEvent;
    public static EventHandlerWithArgs  HandleReqDeckListEvent;
    public static EventHandlerWithArgs  HandleResDeckListEvent;
    public static EventHandlerWithArgs  HandleReqEditDeckDataEvent;
    public static EventHandlerWithArgs  HandleResEditDeckDataEvent;
    public static EventHandlerWithArgs  HandleReqSetDeckEvent;
    /// <summary>
    /// The set-deck response is the only private slot among the deck pairs.
    /// </summary>
    private static EventHandlerWithArgs HandleResSetDeckEvent;
    public static EventHandlerWithArgs  HandleReqCopyDeckEvent;
    public static EventHandlerWithArgs  HandleResCopyDeckEvent;
    public static EventHandlerWithArgs  HandleReqDeleteDeckEvent;
    public static EventHandlerWithArgs  HandleResDeleteDeckEvent;
    public static EventHandlerWithArgs  HandleReqChangeDeckNameEvent;
    public static EventHandlerWithArgs  HandleResChangeDeckNameEvent;
    public static EventHandlerWithArgs  HandleReqUseDeckEvent;
    public static EventHandlerWithArgs  HandleResUseDeckEvent;

    public static EventHandlerWithArgs HandleReqModifyGreetingMsgEvent;
    public static EventHandlerWithArgs HandleResModifyGreetingMsgEvent;

    public static EventHandlerWithArgs HandleReqDnaSetEvent;
    public static EventHandlerWithArgs HandleResDnaSetEvent;

    public static EventHandlerWithArgs HandleReqSetTrapEvent;
    public static EventHandlerWithArgs HandleResSetTrapEvent;
    public static EventHandlerWithArgs HandleReqTrapCountEvent;
    public static EventHandlerWithArgs HandleResTrapCountEvent;

    public static EventHandlerWithArgs HandleReqKaizinCardCollectionDataEvent;
    public static EventHandlerWithArgs HandleResKaizinCardCollectionDataEvent;

    public static EventHandlerWithArgs HandleReqGetGiftsEvent;
    public static EventHandlerWithArgs HandleResGetGiftsEvent;
    public static EventHandlerWithArgs HandleReqAcceptGiftEvent;
    public static EventHandlerWithArgs HandleResAcceptGiftEvent;
    public static EventHandlerWithArgs HandleReqAcceptAllGiftsEvent;
    public static EventHandlerWithArgs HandleResAcceptAllGiftsEvent;

    public static EventHandlerWithArgs HandleReqCheckInviteCodeEvent;
    public static EventHandlerWithArgs HandleResCheckInviteCodeEvent;
    public static EventHandlerWithArgs HandleReqPreRegisterCodeEvent;
    public static EventHandlerWithArgs HandleResPreRegisterCodeEvent;

    public static EventHandlerWithArgs HandleInputCodeEvent;

    public static EventHandlerWithArgs HandleReqChangeLangTypeEvent;
    public static EventHandlerWithArgs HandleResChangeLangTypeEvent;

    public static EventHandlerWithArgs HandleReqAccumEventStatusEvent;
    public static EventHandlerWithArgs HandleResAccumEventStatusEvent;
    public static EventHandlerWithArgs HandleReqAccumEventRankingBoardEvent;
    public static EventHandlerWithArgs HandleResAccumEventRankingBoardEvent;
    
    public static EventHandlerWithArgs	HandleDailyMissionOpenTimesInitEvent;
	
    public static EventHandlerWithArgs HandleReqTrainingKaizinCardEvent;
    public static EventHandlerWithArgs HandleResTrainingKaizinCardEvent;
    public static EventHandlerWithArgs HandleReqEquipPartsToKaizinSockEvent;
    public static EventHandlerWithArgs HandleResEquipPartsToKaizinSockEvent;

    public static EventHandlerWithArgs HandleReqGetCardAlbumEvent;
    public static EventHandlerWithArgs HandleResGetCardAlbumEvent;

    public static EventHandlerWithArgs HandleReqGetDailyQuestStatusEvent;
    public static EventHandlerWithArgs HandleResGetDailyQuestStatusEvent;
    public static EventHandlerWithArgs HandleReqAcceptDailyQuestRewardEvent;
    public static EventHandlerWithArgs HandleResAcceptDailyQuestRewardEvent;

    public static EventHandlerWithArgs HandleReqGetEventQuestStatusEvent;
    public static EventHandlerWithArgs HandleResGetEventQuestStatusEvent;
    public static EventHandlerWithArgs HandleReqAcceptEventQuestRewardEvent;
    public static EventHandlerWithArgs HandleResAcceptEventQuestRewardEvent;

    public static EventHandlerWithArgs HandleReqGetAchieveQuestStatusEvent;
    public static EventHandlerWithArgs HandleResGetAchieveQuestStatusEvent;
    public static EventHandlerWithArgs HandleReqAcceptAchieveQuestRewardEvent;
    public static EventHandlerWithArgs HandleResAcceptAchieveQuestRewardEvent;

    public static EventHandlerWithArgs  HandleReqEnterBattleMissionEvent;
    public static EventHandlerWithArgs  HandleResEnterBattleMissionEvent;
    public static EventHandlerWithArgs  HandleReqExitBattleMissionEvent;
    /// <summary>
    /// The exit and retreat responses for battle missions are private; the enter and continue
    /// responses are public.
    /// </summary>
    private static EventHandlerWithArgs HandleResExitBattleMissionEvent;
    public static EventHandlerWithArgs  HandleReqRetreatBattleMissionEvent;
    private static EventHandlerWithArgs HandleResRetreatBattleMissionEvent;
    public static EventHandlerWithArgs  HandleReqContinueBattleMissionEvent;
    public static EventHandlerWithArgs  HandleResContinueBattleMissionEvent;

    public static EventHandlerWithArgs HandleReqReceiveRewardAgainEvent;
    public static EventHandlerWithArgs HandleResReceiveRewardAgainEvent;
    
	public static EventHandlerWithArgs HandleReqSetSupporterEvent;
	public static EventHandlerWithArgs HandleResSetSupporterEvent;
	
	/// <summary>
	/// Forwards to the BundleCachingLoader singleton. CallEventHandler runs it before each dispatch
	/// whose includeTimeCheck is true.
	/// </summary>
	public static void CheckSleepTimeLimitSec()
	{
		BundleCachingLoader.Instance.CheckSleepTimeLimitSec();
	}
	
	/// <summary>
	/// Assigns through ref, so the caller's field itself changes. A null source leaves the target
	/// untouched: if HandleResPlayerNameEvent holds callback A and source is null, A stays.
	/// </summary>
	public static void SetEventHandler( ref EventHandlerWithArgs target, EventHandlerWithArgs source )
	{
		if( source != null ) {
			target = source;
		}
	}
	
	/// <summary>
	/// The sleep-time check runs before the null test, so it still runs when the slot is empty. A
	/// null eventArgs is passed on to the handler as null.
	/// </summary>
	public static void CallEventHandler (EventHandlerWithArgs eventHandler, EventArgs eventArgs = null, bool includeTimeCheck = true)
	{
		// Only SendTimeIntervalEvent and SendUpdateRemainingTimeForRecoverEnergyEvent pass false
		// here in this class body.
		if( includeTimeCheck ) {
			CheckSleepTimeLimitSec();
		}
		
		if( eventHandler != null ) {
			eventHandler(eventArgs);
		}
	}
    
    /// <summary>
    /// The callback is stored before the request slot is invoked, so a request handler that answers
    /// before returning already reaches the new callback through SendResTopMenuDataCvEvent. A null
    /// eventHandler keeps the previous callback.
    /// </summary>
    public static void SendReqTopMenuDataCvEvent(EventHandlerWithArgs eventHandler, EventArgs eventArgs = null) 
    {
    	if( eventHandler != null ) {
    		HandleResTopMenuDataCvEvent = eventHandler;
    	}
		CallEventHandler( HandleReqTopMenuDataCvEvent, eventArgs, true );
	}
	
	/// <summary>
	/// Invokes whatever callback the last SendReqTopMenuDataCvEvent stored. The slot is not cleared
	/// afterwards, so a second response reaches the same callback again.
	/// </summary>
	public static void SendResTopMenuDataCvEvent(EventArgs eventArgs = null)
	{
		CallEventHandler( HandleResTopMenuDataCvEvent, eventArgs, true );
	}
	
	/// <summary>
	/// Independent of the request/response pair; it fires the update slot alone.
	/// </summary>
	public static void SendUpdateTopMenuDataCvEvent(EventArgs eventArgs = null) {
		CallEventHandler( HandleUpdateTopMenuDataCvEvent, eventArgs, true );
	}

	/// <summary>
	/// Goes through CallEventHandler with the sleep-time check.
	/// </summary>
	public static void SendNotifyMsgEvent(EventArgs eventArgs = null) {
		CallEventHandler( HandleNotifyMsgEvent, eventArgs, true );
	}

	/// <summary>
	/// Goes through CallEventHandler with the sleep-time check.
	/// </summary>
	public static void SendNotifyOpenNewAreaEvent(EventArgs eventArgs = null) {
		CallEventHandler( HandleNotifyOpenNewAreaEvent, eventArgs, true );
	}
	
	/// <summary>
	/// Raises the event directly, bypassing CallEventHandler, so the sleep-time check does not run.
	/// The sender and arguments pass through as given, nulls included.
	/// </summary>
	public static void SendUserRewardDataEvent(System.Object eventSender = null, EventArgs eventArgs = null)
	{
		if( HandleUserRewardDataEvent != null ) {
			HandleUserRewardDataEvent(eventSender, eventArgs);
		}
	}

	/// <summary>
	/// Same store-then-request order as SendReqTopMenuDataCvEvent, and a null callback leaves the
	/// agit response slot as it was.
	/// </summary>
	public static void SendReqAgitDataCvEvent(EventHandlerWithArgs eventHandler, EventArgs eventArgs = null) 
    {
    	if( eventHandler != null ) {
			_handleResAgitDataCvEvent = eventHandler;
		}
		CallEventHandler( HandleReqAgitDataCvEvent, eventArgs, true );
	}
	
	/// <summary>
	/// Invokes the stored agit response callback with eventArgs, through CallEventHandler with the
	/// sleep-time check.
	/// </summary>
	public static void SendResAgitDataCvEvent(System.Object eventSender = null, EventArgs eventArgs = null)
	{
		CallEventHandler( _handleResAgitDataCvEvent, eventArgs, true );
	}

	/// <summary>
	/// A null callback keeps the login pop-up response slot's previous value.
	/// </summary>
	public static void SendReqLoginPopUpCvEvent(EventHandlerWithArgs eventHandler, EventArgs eventArgs = null) {
    	if( eventHandler != null ) {
			_handleResLoginPopUpCvEvent = eventHandler;
		}
		CallEventHandler( HandleReqLoginPopUpCvEvent, eventArgs, true );
	}
	
	/// <summary>
	/// Invokes the stored login pop-up response callback with eventArgs, through CallEventHandler
	/// with the sleep-time check.
	/// </summary>
	public static void SendResLoginPopUpCvEvent(System.Object eventSender = null, EventArgs eventArgs = null)
	{
		CallEventHandler( _handleResLoginPopUpCvEvent, eventArgs, true );
	}
	
	/// <summary>
	/// Passes false so the sleep-time check is skipped for this dispatch.
	/// </summary>
	public static void SendTimeIntervalEvent(EventArgs eventArgs = null) {
		CallEventHandler( HandleTimeIntervalEvent, eventArgs, false );
	}
	
	/// <summary>
	/// Reports the flag kept by the two connecting pop-up senders below.
	/// </summary>
	public static bool IsActivatedConnectingPopUpUi()
	{
		return _isActivatedConnectingPopUpUi;
	}
	
	/// <summary>
	/// The flag is set before the handler runs, so the handler and anything it calls already see
	/// IsActivatedConnectingPopUpUi return true. With no handler, the flag stays unchanged.
	/// </summary>
	public static void SendActivateConnectingPopUpUiEvent(EventArgs eventArgs = null) {
		if( HandleActivateConnectingPopUpUiEvent != null ) {
			_isActivatedConnectingPopUpUi = true;
			HandleActivateConnectingPopUpUiEvent(eventArgs);
		}
	}
	
	/// <summary>
	/// The flag is cleared only after the handler returns, so IsActivatedConnectingPopUpUi still
	/// returns true while the deactivate handler runs.
	/// </summary>
	public static void SendDeactivateConnectingPopUpUiEvent(EventArgs eventArgs = null) {
		if( HandleDeactivateConnectingPopUpUiEvent != null ) {
			HandleDeactivateConnectingPopUpUiEvent(eventArgs);
			_isActivatedConnectingPopUpUi = false;
		}
	}
	
	/// <summary>
	/// Invoked directly without CallEventHandler, so the sleep-time check does not run.
	/// </summary>
	public static void SendActivateMsgPopUpUiEvent(EventArgs eventArgs = null) {
		if( HandleActivateMsgPopUpUiEvent != null ) {
			HandleActivateMsgPopUpUiEvent(eventArgs);
		}
	}

    /// <summary>
    /// Assigns the response slot unconditionally, so passing null clears any earlier callback,
    /// unlike the senders that test for null. The request handler always receives null arguments.
    /// </summary>
    public static void SendReqCanViewWebNoticeEvent(EventHandlerWithArgs eventHandler) 
    {
        HandleResCanViewWebNoticeEvent = eventHandler;
        CallEventHandler( HandleReqCanViewWebNoticeEvent, null, true );
    }

	/// <summary>
	/// Invokes the web-notice response callback through CallEventHandler with the sleep-time check.
	/// </summary>
	public static void SendResCanViewWebNoticeEvent(EventArgs eventArgs)
	{
		CallEventHandler( HandleResCanViewWebNoticeEvent, eventArgs, true );
	}

    /// <summary>
    /// Takes the arguments before the callback, the reverse of the other request senders.
    /// SetEventHandler leaves the response slot alone when eventHandler is null.
    /// </summary>
    public static void SendReqPlayerNameEvent(EventArgs eventArgs, EventHandlerWithArgs eventHandler) 
    {
    	SetEventHandler( ref HandleResPlayerNameEvent, eventHandler );
		CallEventHandler( HandleReqPlayerNameEvent, eventArgs, true );
    }
    
	/// <summary>
	/// Invokes the player-name response callback through CallEventHandler with the sleep-time
	/// check.
	/// </summary>
	public static void SendResPlayerNameEvent(EventArgs eventArgs)
	{
		CallEventHandler( HandleResPlayerNameEvent, eventArgs, true );
	}

	/// <summary>
	/// Skips the sleep-time check by passing false.
	/// </summary>
	public static void SendUpdateRemainingTimeForRecoverEnergyEvent(EventArgs eventArgs) 
    {
		CallEventHandler( HandleUpdateRemainingTimeForRecoverEnergyEvent, eventArgs, false );
    }

	/// <summary>
	/// Invokes the request slot only; it does not touch the auto-control response slot.
	/// </summary>
	public static void SendReqActivateAutoControlEvent(EventArgs eventArgs) 
    {
		CallEventHandler( HandleReqActivateAutoControlEvent, eventArgs, true );
    }

	/// <summary>
	/// Invokes the auto-control response slot as it stands, which outside code must have assigned.
	/// </summary>
	public static void SendResActivateAutoControlEvent(EventArgs eventArgs)
	{
		CallEventHandler( HandleResActivateAutoControlEvent, eventArgs, true );
	}
    
    /// <summary>
    /// Runs the sleep-time check even when no network-error handler is set.
    /// </summary>
    public static void SendNetworkErrorEvent(EventArgs eventArgs = null) 
    {
		CallEventHandler( HandleNetworkErrorEvent, eventArgs, true );
    }
    
    /// <summary>
    /// Runs the sleep-time check even when no response-status handler is set.
    /// </summary>
    public static void SendResponseStatusErrorEvent(EventArgs eventArgs = null) 
    {
		CallEventHandler( HandleResponseStatusErrorEvent, eventArgs, true );
    }
}
