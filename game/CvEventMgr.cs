/*
 * Acts as a static message hub between UI and game components. Components assign handlers to the
 * public static delegate fields, and senders call the matching Send method, which hands an
 * EventArgs subclass to whatever handler is stored in that slot; when the slot is null, nothing
 * happens. The nested EventArgs classes carry each message's payload, and handlers receive them
 * typed as plain EventArgs. Request/response pairs follow one pattern: the SendReq method first
 * stores the caller's response handler in the paired Res slot, then raises the request, and the
 * responder answers through the SendRes method, which reaches whichever handler was stored last.
 * All state lives in these shared static fields; SendMoveUiEvent also coordinates pop-up
 * dismissal, asset unloading, background music and a completion callback around a screen change.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class CvEventMgr
{
    /// <summary>
    /// Declared as a C# event, so code outside CvEventMgr can only add or remove handlers, and only
    /// this class can raise it. SendMoveUiEvent raises it and gates all of its other work on this
    /// event having a subscriber. While nothing is subscribed, a move request does nothing at all:
    /// no pop-up handling, no music change and no callback.
    /// </summary>
    public static event EventHandler HandleMoveUiEvent;
    /// <summary>
    /// SendMoveUiEvent invokes this with a null argument immediately before HandleMoveUiEvent.
    /// Whatever is stored here therefore runs before the screen change itself, and it must tolerate
    /// a null EventArgs.
    /// </summary>
    public static EventHandlerWithArgs HandleMoveUiEventByPopUpUiMgr;
    /// <summary>
    /// Like every public plain delegate field here, this can be assigned directly by any code.
    /// Assigning with = replaces all earlier subscribers, while += chains them, so one Send call
    /// then runs each handler in the order they were added.
    /// </summary>
    public static EventHandlerWithArgs HandleDeactiveAllPopUpUiEvent;
    public static EventHandlerWithArgs HandleUpdateMissionUiEvent;
    public static EventHandlerWithArgs HandleActivateMissionClearUiEvent;
    /// <summary>
    /// Forms a request/response pair with the next field. SendReqPlayerNameEvent stores the
    /// caller's handler in HandleResPlayerNameEvent and then raises this request. The responder
    /// must answer through SendResPlayerNameEvent for the reply to reach that caller.
    /// </summary>
    public static EventHandlerWithArgs HandleReqPlayerNameEvent;
    public static EventHandlerWithArgs HandleResPlayerNameEvent;
    public static EventHandlerWithArgs HandleMoveDraggablePanel;
    public static EventHandlerWithArgs HandleActivateSceneConnectingPopUpUiEvent;
    public static EventHandlerWithArgs HandleDeactivateSceneConnectingPopUpUiEvent;
    /// <summary>
    /// Also a true C# event, so only this class can raise it. It is raised only by SendPushEvent,
    /// which passes the sender and args straight through.
    /// </summary>
    public static event EventHandler HandlePushEvent;
    public static EventHandlerWithArgs HandleConsumeEnergyEvent;
    public static EventHandlerWithArgs HandleChangeLangTypeEvent;
    public static EventHandlerWithArgs HandleSlotMachActivatedEvent;
    public static EventHandlerWithArgs HandleWebToRootUiEvent;
    public static EventHandlerWithArgs HandleAutoControlAccelTimeEvent;
    public static EventHandlerWithArgs HandleSleepModeOffEvent;
    public static EventHandlerWithArgs HandlePageIndicatorUiMoveEndEvent;
    public static EventHandlerWithArgs HandleStageInfoUiMoveEndEvent;
    public static EventHandlerWithArgs HandleMoveMissionSelectChildUiEvent;
    public static EventHandlerWithArgs HandleUpdateHiramekiTicketEvent;
    public static EventHandlerWithArgs HandleClickCmSpinBtEvent;
    public static EventHandlerWithArgs HandleAllSlotListStoppedEvent;
    public static EventHandlerWithArgs HandleClickCalAndExitMissionBtEvent;
    public static EventHandlerWithArgs HandleClickMissionFailUiConfirmBtEvent;
    public static EventHandlerWithArgs HandleUpdateCoinAfterSpinEvent;
    public static EventHandlerWithArgs HandleResurrectionFailEvent;
    public static EventHandlerWithArgs HandleEncounterOtherPlayerEvent;
    public static EventHandlerWithArgs HandleEncounterFriendEvent;
    public static EventHandlerWithArgs HandleWebToMissionAcquiredItemCalUiEvent;
    public static EventHandlerWithArgs HandleChangeSlotMachineControlTypeEvent;
    public static EventHandlerWithArgs HandleEffectSoundPlayEvent;
    public static EventHandlerWithArgs HandleStartBgSfxEvent;
    public static EventHandlerWithArgs HandleMaximumModeComboSfxEvent;
    public static EventHandlerWithArgs HandleActivateReelEvent;
    public static EventHandlerWithArgs HandleUpdateTopMenuUiEvent;
    public static EventHandlerWithArgs HandleBossDieEvent;
    public static EventHandlerWithArgs HandleClickMenuUiExitBtEvent;
    public static EventHandlerWithArgs HandleUpdateBattleTickerEvent;
    public static EventHandlerWithArgs HandleSetActiveAniSkipBtEvent;
    public static EventHandlerWithArgs HandleClickKaizinCardEnhanceMenuBtEvent;
    public static EventHandlerWithArgs HandleReqSetCheckedMaterialEvent;
    public static EventHandlerWithArgs HandleResSetCheckedMaterialEvent;
    public static EventHandlerWithArgs HandleSetCheckedSellCardEvent;
    public static EventHandlerWithArgs HandleResCheckFailSellCardEvent;
    public static EventHandlerWithArgs HandleSetCheckedSellPartsEvent;
    public static EventHandlerWithArgs HandleResCheckFailSellPartsEvent;
    public static EventHandlerWithArgs HandleEndEnhanceKaizinCardEvent;
    public static EventHandlerWithArgs HandleClickBackBtEvent;
    public static EventHandlerWithArgs HandleClickStrikeBtEvent;
    public static EventHandlerWithArgs HandleClickKaizinDnaCodeBtEvent;
    public static EventHandlerWithArgs HandleActivateQueuedPopUpUiEvent;
    public static EventHandlerWithArgs HandleActivatePopUpEvent;
    public static EventHandlerWithArgs HandleClickBaseKaizinCardUiEvent;
    public static EventHandlerWithArgs HandleClickEmptyMaterialKaizinCardUiEvent;
    public static EventHandlerWithArgs HandleClickMeterialKaizinCardThumbUiCtrlEvent;
    public static EventHandlerWithArgs HandleClickMaterialKaizinCardThumbUiEvent;
    public static EventHandlerWithArgs HandleClickBaseKaizinCardItemUiSelectBtEvent;
    public static EventHandlerWithArgs HandleReqSelectedMatKaizinCardEvent;
    public static EventHandlerWithArgs HandleResSelectedMatKaizinCardEvent;
    public static EventHandlerWithArgs HandleSetActiveBottomMenuUiEvent;
    public static EventHandlerWithArgs HandleClickEndSelectBtEvent;
    public static EventHandlerWithArgs HandleClickCancelSelectBtEvent;
    public static EventHandlerWithArgs HandleSelectBaseKaizinCardEvent;
    public static EventHandlerWithArgs HandleClickEvolveBaseCardUiEvent;
    public static EventHandlerWithArgs HandleClickEvolveBaseCardSelectEvent;
    public static EventHandlerWithArgs HandleSelectEvolveBaseCardEvent;
    public static EventHandlerWithArgs HandleClickEvolveMaterialCardSelectEvent;
    public static EventHandlerWithArgs HandleSelectEvolveMaterialCardEvent;
    public static EventHandlerWithArgs HandleClickEvolveMaterialItemSelectEvent;
    public static EventHandlerWithArgs HandleSelectEvolveMaterialItemEvent;
    public static EventHandlerWithArgs HandleClickExtendLvBaseCardUiEvent;
    public static EventHandlerWithArgs HandleSelectExtendLvBaseCardEvent;
    public static EventHandlerWithArgs HandleClickSkillEnhanceBaseCardUiEvent;
    public static EventHandlerWithArgs HandleSelectSkillEnhanceBaseCardEvent;

    public static EventHandlerWithArgs HandleActivateSceneEvent;
    public static EventHandlerWithArgs HandleClickKaizinCardThumbUiEvent;
    public static EventHandlerWithArgs HandleClickPartsCardThumbUiEvent;
    public static EventHandlerWithArgs HandleClickCostumeThumbUiEvent;
    public static EventHandlerWithArgs HandleClickAgitThumbUiEvent;
    public static EventHandlerWithArgs HandleClickNormalItemThumbUiEvent;
    public static EventHandlerWithArgs HandleClickEnterRaidBtEvent;
    public static EventHandlerWithArgs HandleClickOwnedRaidContentsUiEvent;
    public static EventHandlerWithArgs HandleUpdateRaidUiEvent;
    public static EventHandlerWithArgs HandleGetRewardEvent;
    public static EventHandlerWithArgs HandleUpdateUnreadExistEvent;
    public static EventHandlerWithArgs HandleUpdateHomeNotificationUnreadCount;
    public static EventHandlerWithArgs HandleReqUnreadRaidCountEvent;
    public static EventHandlerWithArgs HandleResUnreadRaidCountEvent;
    public static EventHandlerWithArgs HandleUpdateRaidIdListEvent;
    public static EventHandlerWithArgs HandleDeleteMsgEvent;
    public static EventHandlerWithArgs HandleDeleteFriendEvent;
    public static EventHandlerWithArgs HandleSetActiveMyFriendNoticeEvent;
    public static EventHandlerWithArgs HandleClickCommunitySceneTabBtEvent;
    public static EventHandlerWithArgs HandleDeleteFoundFriendFromUiEvent;
    public static EventHandlerWithArgs HandleReqUnreadMsgCountEvent;
    public static EventHandlerWithArgs HandleResUnreadMsgCountEvent;
    public static EventHandlerWithArgs HandleUpdateMsgIdListEvent;
    public static EventHandlerWithArgs HandleUpdateMsgDataEvent;
    public static EventHandlerWithArgs HandleUpdateCommunitySceneUiEvent;
    public static EventHandlerWithArgs HandleEnterPvpBattleEventArgs;
    public static EventHandlerWithArgs HandleEditDeckEvent;
    /// <summary>
    /// These two slots use the delegate types declared in the Deck region. They take a bare int
    /// slot index rather than an EventArgs, and the dedicated SendClickEquipped and
    /// SendClickUnequipped methods invoke them.
    /// </summary>
    public static HandleClickEquippedKaizinCardItemUiEvent _handleClickEquippedKaizinCardItemUiEvent;
    public static HandleClickUnequippedKaizinCardItemUiEvent _handleClickUnequippedKaizinCardItemUiEvent;
    public static EventHandlerWithArgs HandleUpdateDeckListEvent;
    public static EventHandlerWithArgs HandleUpdateCurDeckEvent;
    public static EventHandlerWithArgs HandleReqActivateDeckPopUpUiEvent;
    /// <summary>
    /// No access modifier is given, so this field is private and outside code cannot assign it. The
    /// only way to install a response handler here is the eventHandler argument of
    /// SendReqActivateDeckPopUpUiEvent.
    /// </summary>
    static EventHandlerWithArgs HandleResActivateDeckPopUpUiEvent;
    /// <summary>
    /// This slot uses the System.EventHandler signature instead of EventHandlerWithArgs, so its
    /// handlers also receive a sender object. SendClickDnaSetEvent supplies both the sender and the
    /// args.
    /// </summary>
    public static EventHandler HandleClickDnaSetEvent;
    public static EventHandlerWithArgs HandleClickDnaCodeEvent;
    public static EventHandlerWithArgs HandleUpdateDnaCodeEvent;
    public static EventHandlerWithArgs HandleReqAndroidShopInitEvent;
    /// <summary>
    /// Private like HandleResActivateDeckPopUpUiEvent, so only SendReqAndroidShopInitEvent can
    /// install the handler that SendResAndroidShopInitEvent later calls.
    /// </summary>
    static EventHandlerWithArgs HandleResAndroidShopInitEvent;
    public static EventHandlerWithArgs HandleReqIosShopInitEvent;
    /// <summary>
    /// Private as well, so the iOS response handler can only be installed through
    /// SendReqIosShopInitEvent.
    /// </summary>
    static EventHandlerWithArgs HandleResIosShopInitEvent;
    public static EventHandlerWithArgs HandleClickEquipPartsSlotEvent;
    public static EventHandlerWithArgs HandleUpdateResourcesBarUiEvent;
    public static EventHandlerWithArgs HandleWorldServerOverlapNameEvent;
    public static EventHandlerWithArgs HandleApplicationForegroundEvent;
    public static EventHandlerWithArgs HandleShopEmpireBankUiUpdateEvent;
    public static EventHandlerWithArgs HandleReqAdjustTypeDamageEvent;
    public static EventHandlerWithArgs HandleResAdjustTypeDamageEvent;
    public static EventHandlerWithArgs HandleReqFriendAttackActionInBattleMissionEvent;
    public static EventHandlerWithArgs HandleResFriendAttackActionInBattleMissionEvent;
    public static EventHandlerWithArgs HandleUpdateSpecialPackHomeIconBtEvent;
    public static EventHandlerWithArgs HandleChangeCapDbForLanguageEvent;
    public static EventHandlerWithArgs HandleEnterBattleSelectDeckEvent;
    public static EventHandlerWithArgs HandleSerialPremiumVerifyCompleteEvent;
    public static EventHandlerWithArgs HandleGachaErrorEvent;
    public static EventHandlerWithArgs HandleReqCurrentDeckIndexEvent;
    public static EventHandlerWithArgs HandleResCurrentDeckIndexEvent;
    public static EventHandlerWithArgs HandleOpenCommunityAppEvent;
    public static EventHandlerWithArgs HandleReqActionTypeEffectInfoListEvent;
    public static EventHandlerWithArgs HandleResActionTypeEffectInfoListEvent;

    #region EventArgs
    /// <summary>
    /// This is the payload SendMoveUiEvent requires. _uiId picks the target screen and also drives
    /// two later steps: the log-in asset unload check and the BGM selection. _uiData is optional
    /// screen data, and _cb, if set, runs after the move and the music call.
    /// </summary>
    public class MoveUiEventArgs : EventArgs
    {
        public UiId _uiId;
        public IUiData _uiData;
        public CallbackType _cb;

        /// <summary>
        /// Both optional parameters default to null, so new MoveUiEventArgs(id) moves to a screen
        /// with no data and no completion callback.
        /// </summary>
        public MoveUiEventArgs(UiId uiId, IUiData uiData = null, CallbackType cb = null)
        {
            _uiId = uiId;
            _uiData = uiData;
            _cb = cb;
        }
    }

    /// <summary>
    /// Wraps one ActivateMissionClearUiData in a public field, which any handler in a chain can
    /// replace before later handlers read it.
    /// </summary>
    public class ActivateMissionClearUiEventArgs : EventArgs
    {
        public ActivateMissionClearUiData _uiData;

        public ActivateMissionClearUiEventArgs(ActivateMissionClearUiData uiData)
        {
            _uiData = uiData;
        }
    }

    /// <summary>
    /// The reply payload for the player-name request pair; SendResPlayerNameEvent delivers it to
    /// the handler that SendReqPlayerNameEvent stored.
    /// </summary>
    public class ResPlayerNameEventArgs : EventArgs
    {
        public string _playerName;

        public ResPlayerNameEventArgs(string playerName)
        {
            _playerName = playerName;
        }
    }

    /// <summary>
    /// Vector2 is a UnityEngine struct, so the delta is stored by value. Later changes to the
    /// sender's own vector do not alter a delivered message.
    /// </summary>
    public class MoveDraggablePanelEventArgs : EventArgs
    {
        public Vector2 _moveDelta;

        public MoveDraggablePanelEventArgs(Vector2 moveDelta)
        {
            _moveDelta = moveDelta;
        }
    }

    /// <summary>
    /// The private setter makes the push text read-only for handlers once the object is built.
    /// </summary>
    public class PushEventArgs : EventArgs
    {
        public string _pushMsg { get; private set; }

        public PushEventArgs(string pushMsg)
        {
            _pushMsg = pushMsg;
        }
    }

    /// <summary>
    /// The single flag tells receivers whether the slot machine was switched on (true) or off
    /// (false).
    /// </summary>
    public class SlotMachActivatedEventArgs : EventArgs
    {
        public bool _isActivated;

        public SlotMachActivatedEventArgs(bool isActivated)
        {
            _isActivated = isActivated;
        }
    }

    /// <summary>
    /// Classes with get/private set properties, like this one, are read-only for handlers. Classes
    /// with public fields can be changed by one handler, and because every handler in a += chain
    /// receives the same instance, later handlers see that change.
    /// </summary>
    public class WebToRootUiEventArgs : EventArgs
    {
        public WebToRootUiEventArgs(UiId targetMoveUiId)
        {
            _targetMoveUiId = targetMoveUiId;
        }

        public UiId _targetMoveUiId { get; private set; }
    }

    /// <summary>
    /// Carries one read-only flag that states whether time acceleration is being turned on.
    /// </summary>
    public class AutoControlAccelTimeEventArgs : EventArgs
    {
        public AutoControlAccelTimeEventArgs(bool isAccel)
        {
            _isAccel = isAccel;
        }
        public bool _isAccel { get; private set; }
    }

    /// <summary>
    /// Carries one read-only flag for the sleep-mode-off state.
    /// </summary>
    public class SleepModeOffEventArgs : EventArgs
    {
        public SleepModeOffEventArgs(bool isSleepModeOff)
        {
            _isSleepModeOff = isSleepModeOff;
        }
        public bool _isSleepModeOff { get; private set; }
    }
    /// <summary>
    /// Has the same shape as MoveUiEventArgs but no callback. SendMoveMissionSelectChildUiEvent,
    /// which raises its slot, performs none of SendMoveUiEvent's pop-up, asset or music steps.
    /// </summary>
    public class MoveMissionSelectChildUiEventArgs : EventArgs
    {
        public UiId _uiId;
        public IUiData _uiData;

        public MoveMissionSelectChildUiEventArgs(UiId uiId, IUiData uiData = null)
        {
            _uiId = uiId;
            _uiData = uiData;
        }
    }

    /// <summary>
    /// A long is used, so coin totals above int's 2,147,483,647 limit still fit without overflow.
    /// </summary>
    public class UpdateCoinAfterSpinEventArgs : EventArgs
    {
        public long _coinAfterSpin;
        public UpdateCoinAfterSpinEventArgs(long coinAfterSpin)
        {
            _coinAfterSpin = coinAfterSpin;
        }
    }

    /// <summary>
    /// Wraps an EncounterPlayerCvData in a read-only property. EncounterFriendEventArgs holds the
    /// same data type, so the two differ only by class and by the slot they travel through.
    /// </summary>
    public class EncounterOtherPlayerEventArgs : EventArgs
    {
        public EncounterOtherPlayerEventArgs(EncounterPlayerCvData cvData)
        {
            _cvData = cvData;
        }

        public EncounterPlayerCvData _cvData { get; private set; }
    }

    public class EncounterFriendEventArgs : EventArgs
    {
        public EncounterFriendEventArgs(EncounterPlayerCvData cvData)
        {
            _cvData = cvData;
        }

        public EncounterPlayerCvData _cvData { get; private set; }
    }

    /// <summary>
    /// Carries only the target UiId, in the same form as WebToRootUiEventArgs.
    /// </summary>
    public class WebToMissionAcquiredItemCalUiEventArgs : EventArgs
    {
        public WebToMissionAcquiredItemCalUiEventArgs(UiId targetMoveUiId)
        {
            _targetMoveUiId = targetMoveUiId;
        }

        public UiId _targetMoveUiId { get; private set; }
    }

    /// <summary>
    /// Holds the new SlotMachControlType as a read-only property.
    /// </summary>
    public class ChangeSlotMachineControlTypeEventArgs : EventArgs
    {
        public ChangeSlotMachineControlTypeEventArgs(SlotMachControlType slotMachControlType)
        {
            _slotMachControlType = slotMachControlType;
        }

        public SlotMachControlType _slotMachControlType { get; private set; }
    }

    /// <summary>
    /// This is an int index, not an id or name. Nothing here checks its range, so the receiver must
    /// handle values outside its list.
    /// </summary>
    public class EffectSoundPlayEventArgs : EventArgs
    {
        public EffectSoundPlayEventArgs(int effectSoundListIndex)
        {
            _effectSoundListIndex = effectSoundListIndex;
        }

        public int _effectSoundListIndex { get; private set; }
    }

    /// <summary>
    /// Background effects are selected by a string id here, unlike the int index used by
    /// EffectSoundPlayEventArgs.
    /// </summary>
    public class StartBgSfxEventArgs : EventArgs
    {
        public StartBgSfxEventArgs(string sfxId)
        {
            _sfxId = sfxId;
        }

        public string _sfxId { get; private set; }
    }

    /// <summary>
    /// Carries the current combo count as a read-only int.
    /// </summary>
    public class MaximumModeComboSfxEventArgs : EventArgs
    {
        public MaximumModeComboSfxEventArgs(int comboCount)
        {
            _comboCount = comboCount;
        }

        public int _comboCount { get; private set; }
    }

    /// <summary>
    /// The constructor parameter equipSlotIndex is stored in _battleSlotIndex. Callers therefore
    /// pass an equip slot position, and receivers read the same number under the battle-slot name.
    /// </summary>
    public class ActivateReelEventArgs : EventArgs
    {
        public int _battleSlotIndex;
        public bool _isActive;
        public ActivateReelEventArgs(int equipSlotIndex, bool isActive)
        {
            _battleSlotIndex = equipSlotIndex;
            _isActive = isActive;
        }
    }

    /// <summary>
    /// Carries the ticker text as a read-only string.
    /// </summary>
    public class UpdateBattleTickerEventArgs : EventArgs
    {
        public UpdateBattleTickerEventArgs(string battleTickerMsg)
        {
            _battleTickerMsg = battleTickerMsg;
        }

        public string _battleTickerMsg { get; private set; }
    }

    public class SetActiveAniSkipBtEventArgs : EventArgs
    {
        public SetActiveAniSkipBtEventArgs(bool isActive)
        {
            _isActive = isActive;
        }

        public bool _isActive { get; private set; }
    }

    /// <summary>
    /// _selectedIndex is a plain int position chosen in the enhance menu; its range is not checked
    /// here.
    /// </summary>
    public class ClickKaizinCardEnhanceMenuBtEventArgs : EventArgs
    {
        public ClickKaizinCardEnhanceMenuBtEventArgs(int selectedIndex)
        {
            _selectedIndex = selectedIndex;
        }

        public int _selectedIndex { get; private set; }
    }

    /// <summary>
    /// The request half of the material-check pair. _index is an int position, _no is a separate
    /// long value, and _isChecked is the requested state. The reply comes back as
    /// SetResCheckedMaterialEventArgs through HandleResSetCheckedMaterialEvent.
    /// </summary>
    public class SetReqCheckedMaterialEventArgs : EventArgs
    {
        public SetReqCheckedMaterialEventArgs(int index, long no, bool isChecked)
        {
            _index = index;
            _no = no;
            _isChecked = isChecked;
        }

        public int _index { get; private set; }
        public long _no { get; private set; }
        public bool _isChecked { get; private set; }
    }

    /// <summary>
    /// The reply carries only a checked flag, not the index or number, so the requester must
    /// remember which item it asked about.
    /// </summary>
    public class SetResCheckedMaterialEventArgs : EventArgs
    {
        public SetResCheckedMaterialEventArgs(bool isChecked)
        {
            _isChecked = isChecked;
        }

        public bool _isChecked { get; private set; }
    }

    /// <summary>
    /// Request payload for the sell-card check. A rejection comes back through
    /// HandleResCheckFailSellCardEvent, which SendSetCheckedSellCardEvent installs.
    /// </summary>
    public class SetCheckedSellCardEventArgs : EventArgs
    {
        public SetCheckedSellCardEventArgs(int index, bool isChecked)
        {
            _index = index;
            _isChecked = isChecked;
        }

        public int _index { get; private set; }
        public bool _isChecked { get; private set; }
    }

    /// <summary>
    /// This mirrors SetCheckedSellCardEventArgs for parts, and its failure reply travels through
    /// HandleResCheckFailSellPartsEvent.
    /// </summary>
    public class SetCheckedSellPartsEventArgs : EventArgs
    {
        public SetCheckedSellPartsEventArgs(int index, bool isChecked)
        {
            _index = index;
            _isChecked = isChecked;
        }

        public int _index { get; private set; }
        public bool _isChecked { get; private set; }
    }

    /// <summary>
    /// Wraps the chosen strike target in a public, replaceable field.
    /// </summary>
    public class ClickStrikeBtEventArgs : EventArgs
    {
        public StrikeTargetDataCv _strikeTargetDataCv;

        public ClickStrikeBtEventArgs(StrikeTargetDataCv strikeTargetDataCv)
        {
            _strikeTargetDataCv = strikeTargetDataCv;
        }
    }

    /// <summary>
    /// Carries no data; an instance only gives the message a distinct type.
    /// </summary>
    public class ClickKaizinDnaCodeBtEventArgs : EventArgs
    {
        public ClickKaizinDnaCodeBtEventArgs()
        {
        }
    }

    /// <summary>
    /// _endActivatePopUpUi is taken from the constructor parameter deactivateCb and stays null when
    /// that parameter is omitted. Any handler that calls it must check for null first.
    /// </summary>
    public class ActivateQueuedPopUpUiEventArgs : EventArgs
    {
        public PopUpUiData _uiData;
        public CallbackType _endActivatePopUpUi;

        public ActivateQueuedPopUpUiEventArgs(PopUpUiData uiData, CallbackType deactivateCb = null)
        {
            _uiData = uiData;
            _endActivatePopUpUi = deactivateCb;
        }
    }

    /// <summary>
    /// Same PopUpUiData payload as the queued variant, but with no callback and a read-only
    /// property.
    /// </summary>
    public class ActivatePopUpEventArgs : EventArgs
    {
        public ActivatePopUpEventArgs(PopUpUiData popUpUiData)
        {
            _popUpUiData = popUpUiData;
        }

        public PopUpUiData _popUpUiData { get; private set; }
    }

    /// <summary>
    /// Its type name matches the HandleClickMeterialKaizinCardThumbUiCtrlEvent slot. That slot is
    /// raised by SendClickDeleteMaterialKaizinCardUiEvent, not by a method with a matching name.
    /// </summary>
    public class ClickMeterialKaizinCardThumbUiCtrlEventArgs : EventArgs
    {
        public KaizinCardDataCv _kaizinCardDataCv;

        public ClickMeterialKaizinCardThumbUiCtrlEventArgs(KaizinCardDataCv kaizinCardDataCv)
        {
            _kaizinCardDataCv = kaizinCardDataCv;
        }
    }

    /// <summary>
    /// Wraps the KaizinCardDataCv chosen through the base card's select button.
    /// </summary>
    public class ClickBaseKaizinCardItemUiSelectBtEventArgs : EventArgs
    {
        public KaizinCardDataCv _kaizinCardDataCv;

        public ClickBaseKaizinCardItemUiSelectBtEventArgs(KaizinCardDataCv kaizinCardDataCv)
        {
            _kaizinCardDataCv = kaizinCardDataCv;
        }
    }

    /// <summary>
    /// The field starts as an empty list, and the constructor copies the entries into it. Later
    /// adds or removes on the caller's list therefore don't change the message. Passing a null list
    /// makes AddRange throw ArgumentNullException.
    /// </summary>
    public class ResSelectedMatKaizinCardEventArgs : EventArgs
    {
        public List<KaizinCardDataCv> _kaizinCardDataCvList = new List<KaizinCardDataCv>();

        public ResSelectedMatKaizinCardEventArgs(List<KaizinCardDataCv> kaizinCardDataCvList)
        {
            _kaizinCardDataCvList.AddRange(kaizinCardDataCvList);
        }
    }

    /// <summary>
    /// Carries one flag that shows or hides the bottom menu.
    /// </summary>
    public class SetActiveBottomMenuUiEventArgs : EventArgs
    {
        public bool _isActive;

        public SetActiveBottomMenuUiEventArgs(bool isActive)
        {
            _isActive = isActive;
        }
    }

    /// <summary>
    /// Builds its own list and copies the caller's entries, like ResSelectedMatKaizinCardEventArgs.
    /// An empty input gives an empty list, and a null input throws.
    /// </summary>
    public class ClickEndSelectBtEventArgs : EventArgs
    {
        public ClickEndSelectBtEventArgs(List<KaizinCardDataCv> selectedMaterialKaizinCardDataCvList)
        {
            _selectedMaterialKaizinCardDataCvList = new List<KaizinCardDataCv>();
            _selectedMaterialKaizinCardDataCvList.AddRange(selectedMaterialKaizinCardDataCvList);
        }

        public List<KaizinCardDataCv> _selectedMaterialKaizinCardDataCvList { get; private set; }
    }

    /// <summary>
    /// This and the card-selection classes that follow each wrap one KaizinCardDataCv in a public
    /// field. They differ only in type, so a handler can tell which selection step produced the
    /// card by checking the args type.
    /// </summary>
    public class SelectBaseKaizinCardEventArgs : EventArgs
    {
        public KaizinCardDataCv _kaizinCardDataCv;

        public SelectBaseKaizinCardEventArgs(KaizinCardDataCv kaizinCardDataCv)
        {
            _kaizinCardDataCv = kaizinCardDataCv;
        }
    }

    public class ClickEvolveBaseCardSelectEventArgs : EventArgs
    {
        public KaizinCardDataCv _kaizinCardDataCv;

        public ClickEvolveBaseCardSelectEventArgs(KaizinCardDataCv kaizinCardDataCv)
        {
            _kaizinCardDataCv = kaizinCardDataCv;
        }
    }

    public class SelectEvolveBaseCardEventArgs : EventArgs
    {
        public KaizinCardDataCv _kaizinCardDataCv;

        public SelectEvolveBaseCardEventArgs(KaizinCardDataCv kaizinCardDataCv)
        {
            _kaizinCardDataCv = kaizinCardDataCv;
        }
    }

    public class ClickEvolveMaterialCardSelectEventArgs : EventArgs
    {
        public KaizinCardDataCv _kaizinCardDataCv;

        public ClickEvolveMaterialCardSelectEventArgs(KaizinCardDataCv kaizinCardDataCv)
        {
            _kaizinCardDataCv = kaizinCardDataCv;
        }
    }

    public class SelectEvolveMaterialCardEventArgs : EventArgs
    {
        public KaizinCardDataCv _kaizinCardDataCv;

        public SelectEvolveMaterialCardEventArgs(KaizinCardDataCv kaizinCardDataCv)
        {
            _kaizinCardDataCv = kaizinCardDataCv;
        }
    }


    /// <summary>
    /// Wraps one NormalItemCvData chosen as an evolve material.
    /// </summary>
    public class ClickEvolveMaterialItemSelectEventArgs : EventArgs
    {
        public NormalItemCvData _materialItemCvData;

        public ClickEvolveMaterialItemSelectEventArgs(NormalItemCvData materialItemCvData)
        {
            _materialItemCvData = materialItemCvData;
        }
    }



    /// <summary>
    /// Pairs the chosen material item with _materialItemSlotIndex, the int slot it goes into. Both
    /// are public fields, so a handler can change either.
    /// </summary>
    public class SelectEvolveMaterialItemEventArgs : EventArgs
    {
        public NormalItemCvData _materialItemCvData;
        public int _materialItemSlotIndex;

        public SelectEvolveMaterialItemEventArgs(NormalItemCvData materialItemCvData, int materialItemSlotIndex)
        {
            _materialItemCvData = materialItemCvData;
            _materialItemSlotIndex = materialItemSlotIndex;
        }
    }

    public class SelectExtendLvBaseCardEventArgs : EventArgs
    {
        public KaizinCardDataCv _kaizinCardDataCv;

        public SelectExtendLvBaseCardEventArgs(KaizinCardDataCv kaizinCardDataCv)
        {
            _kaizinCardDataCv = kaizinCardDataCv;
        }
    }

    public class SelectSkillEnhanceBaseCardEventArgs : EventArgs
    {
        public KaizinCardDataCv _kaizinCardDataCv;

        public SelectSkillEnhanceBaseCardEventArgs(KaizinCardDataCv kaizinCardDataCv)
        {
            _kaizinCardDataCv = kaizinCardDataCv;
        }
    }

    /// <summary>
    /// CvEventMgr never runs _cb here; calling it is left to whichever handler receives this
    /// through SendActivateSceneEvent. The callback may be null.
    /// </summary>
    public class ActivateSceneEventArgs : EventArgs
    {
        public long _sceneEventId;
        public CallbackType _cb;

        public ActivateSceneEventArgs(long sceneEventId, CallbackType cb)
        {
            _sceneEventId = sceneEventId;
            _cb = cb;
        }
    }

    #region CardPopUpUi
    /// <summary>
    /// The CardPopUpUi classes each wrap one data object for a tapped thumbnail in a read-only
    /// property. Each one is raised through its own slot.
    /// </summary>
    public class ClickKaizinCardThumbUiEventArgs : EventArgs
    {
        public ClickKaizinCardThumbUiEventArgs(KaizinCardDataCv kaizinCardDataCv)
        {
            _kaizinCardDataCv = kaizinCardDataCv;
        }

        public KaizinCardDataCv _kaizinCardDataCv { get; private set; }
    }

    public class ClickPartsCardThumbUiEventArgs : EventArgs
    {
        public ClickPartsCardThumbUiEventArgs(PartsCardDataCv partsCardDataCv)
        {
            _partsCardDataCv = partsCardDataCv;
        }

        public PartsCardDataCv _partsCardDataCv { get; private set; }
    }

    public class ClickCostumeThumbUiEventArgs : EventArgs
    {
        public ClickCostumeThumbUiEventArgs(CostumeDataCv costumeDataCv)
        {
            _costumeDataCv = costumeDataCv;
        }

        public CostumeDataCv _costumeDataCv { get; private set; }
    }

    public class ClickAgitThumbUiEventArgs : EventArgs
    {
        public ClickAgitThumbUiEventArgs(AgitDataCv agitDataCv)
        {
            _agitDataCv = agitDataCv;
        }

        public AgitDataCv _agitDataCv { get; private set; }
    }

    public class ClickNormalItemThumbUiEventArgs : EventArgs
    {
        public ClickNormalItemThumbUiEventArgs(NormalItemCvData normalItemDataCv)
        {
            _normalItemDataCv = normalItemDataCv;
        }

        public NormalItemCvData _normalItemDataCv { get; private set; }
    }
    #endregion

    #region
    /// <summary>
    /// The constructor parameter raidRoomSimpleCvData is stored under the shorter property name
    /// _raidCvData.
    /// </summary>
    public class ClickEnterRaidBtEventArgs : EventArgs
    {
        public ClickEnterRaidBtEventArgs(RaidRoomSimpleCvData raidRoomSimpleCvData)
        {
            _raidCvData = raidRoomSimpleCvData;
        }

        public RaidRoomSimpleCvData _raidCvData { get; private set; }
    }

    /// <summary>
    /// Carries the OwnedRaidCvData of the tapped raid entry.
    /// </summary>
    public class ClickOwnedRaidContentsUiEventArgs : EventArgs
    {
        public ClickOwnedRaidContentsUiEventArgs(OwnedRaidCvData ownedRaidCvData)
        {
            _ownedRaidCvData = ownedRaidCvData;
        }

        public OwnedRaidCvData _ownedRaidCvData { get; private set; }
    }

    /// <summary>
    /// Unlike ClickEnterRaidBtEventArgs, this exposes the same RaidRoomSimpleCvData type as a
    /// public, writable field.
    /// </summary>
    public class GetRewardEventArgs : EventArgs
    {
        public RaidRoomSimpleCvData _raidRoomSimpleCvData;

        public GetRewardEventArgs(RaidRoomSimpleCvData raidRoomSimpleCvData)
        {
            _raidRoomSimpleCvData = raidRoomSimpleCvData;
        }
    }

    /// <summary>
    /// Carries a single yes/no flag for whether any unread item exists.
    /// </summary>
    public class UpdateUnreadExistEventArgs : EventArgs
    {
        public UpdateUnreadExistEventArgs(bool isExistUnread)
        {
            _isExistUnread = isExistUnread;
        }

        public bool _isExistUnread { get; private set; }
    }

    /// <summary>
    /// The constructor parameter ureadRaidCount is copied straight into the public _unreadRaidCount
    /// field.
    /// </summary>
    public class UpdateHomeNotificationUnreadCountArgs : EventArgs
    {
        public int _unreadRaidCount;

        public UpdateHomeNotificationUnreadCountArgs(int ureadRaidCount)
        {
            _unreadRaidCount = ureadRaidCount;
        }
    }

    /// <summary>
    /// This is the reply payload for the unread-raid-count pair; SendResUnreadRaidCountEvent
    /// delivers it to the handler that SendReqUnreadRaidCountEvent stored.
    /// </summary>
    public class ResUnreadRaidCountEventArgs : EventArgs
    {
        public ResUnreadRaidCountEventArgs(int unreadRaidCount)
        {
            _unreadRaidCount = unreadRaidCount;
        }

        public int _unreadRaidCount { get; private set; }
    }

    /// <summary>
    /// Unlike the list-carrying classes that copy, this keeps the caller's list reference. Any
    /// later change the sender makes to that list is visible to a handler that still holds it.
    /// </summary>
    public class UpdateRaidRoomIdListEventArgs : EventArgs
    {
        public UpdateRaidRoomIdListEventArgs(List<long> raidRoomIdList)
        {
            _raidRoomIdList = raidRoomIdList;
        }

        public List<long> _raidRoomIdList { get; private set; }
    }

    /// <summary>
    /// Identifies the message to delete by its long id.
    /// </summary>
    public class DeleteMsgEventArgs : EventArgs
    {
        public DeleteMsgEventArgs(long msgId)
        {
            _msgId = msgId;
        }

        public long _msgId { get; private set; }
    }

    /// <summary>
    /// Identifies the friend to remove by the player's long id; DeleteFoundFriendFromUiEventArgs
    /// uses the same shape.
    /// </summary>
    public class DeleteFriendEventArgs : EventArgs
    {
        public DeleteFriendEventArgs(long playerId)
        {
            _playerId = playerId;
        }

        public long _playerId { get; private set; }
    }

    public class SetActiveMyFriendNoticeEventArgs : EventArgs
    {
        public SetActiveMyFriendNoticeEventArgs(bool isActive)
        {
            _isActive = isActive;
        }

        public bool _isActive { get; private set; }
    }

    public class DeleteFoundFriendFromUiEventArgs : EventArgs
    {
        public DeleteFoundFriendFromUiEventArgs(long playerId)
        {
            _playerId = playerId;
        }

        public long _playerId { get; private set; }
    }

    /// <summary>
    /// Reply payload for the unread-message-count request pair.
    /// </summary>
    public class ResUnreadMsgCountEventArgs : EventArgs
    {
        public ResUnreadMsgCountEventArgs(int unreadMsgCount)
        {
            _unreadMsgCount = unreadMsgCount;
        }

        public int _unreadMsgCount { get; private set; }
    }

    /// <summary>
    /// No slot shares this class's name. SendUpdateLastSeenMsgSentTimeEvent, which presumably
    /// carries it, raises HandleUpdateMsgIdListEvent.
    /// </summary>
    public class UpdateLastSeenMsgSentTimeEventArgs : EventArgs
    {
        public UpdateLastSeenMsgSentTimeEventArgs(long lastSeenMsgSentTime)
        {
            _lastSeenMsgSentTime = lastSeenMsgSentTime;
        }

        public long _lastSeenMsgSentTime { get; private set; }
    }

    public class UpdateMsgDataEventArgs : EventArgs
    {
        /// <summary>
        /// All six parameters are ints, so swapping two of them still compiles. Callers must keep
        /// this exact order: unread messages, gifts, event gifts, then the daily, event and
        /// achievement quest reward counts.
        /// </summary>
        public UpdateMsgDataEventArgs(int unreadMsgCount, int giftsCount, int eventGiftsCount, int dailyQuestRewardCnt, int eventQuestRewardCnt, int achieveQuestRewardCnt)
        {
            _unreadMsgCount = unreadMsgCount;
            _giftsCount = giftsCount;
            _eventGiftsCount = eventGiftsCount;
            _dailyQuestRewardCnt = dailyQuestRewardCnt;
            _eventQuestRewardCnt = eventQuestRewardCnt;
            _achieveQuestRewardCnt = achieveQuestRewardCnt;
        }

        public int _unreadMsgCount { get; private set; }
        public int _giftsCount { get; private set; }
        public int _eventGiftsCount { get; private set; }
        public int _dailyQuestRewardCnt { get; private set; }
        public int _eventQuestRewardCnt { get; private set; }
        public int _achieveQuestRewardCnt { get; private set; }
    }
    #endregion

    #region PVP
    /// <summary>
    /// Bundles the opponent's detail data with the battle UI data so that one PvP entry message
    /// carries both.
    /// </summary>
    public class EnterPvpBattleEventArgs : EventArgs
    {
        public EnterPvpBattleEventArgs(PvpTargetDetailData pvpTargetDetailData, PvpBattleUiData pvpBattleUiData)
        {
            _pvpTargetDetailData = pvpTargetDetailData;
            _pvpBattleUiData = pvpBattleUiData;
        }

        public PvpTargetDetailData _pvpTargetDetailData { get; private set; }
        public PvpBattleUiData _pvpBattleUiData { get; private set; }
    }
    #endregion

    #region Deck
    /// <summary>
    /// Carries the DeckCvData of the deck being edited.
    /// </summary>
    public class EditDeckEventArgs : EventArgs
    {
        public EditDeckEventArgs(DeckCvData deckCvData)
        {
            _deckCvData = deckCvData;
        }

        public DeckCvData _deckCvData { get; private set; }
    }

    /// <summary>
    /// Both delegate types take one int named unequippedSlotIndex, including the one for the
    /// equipped item. Handlers get the slot number directly, with no EventArgs wrapper.
    /// </summary>
    public delegate void HandleClickEquippedKaizinCardItemUiEvent(int unequippedSlotIndex);
    public delegate void HandleClickUnequippedKaizinCardItemUiEvent(int unequippedSlotIndex);

    public class ReqActivateDeckPopUpUiEventArgs : EventArgs
    {
        /// <summary>
        /// isInputActive defaults to true, so a caller must pass false explicitly to open the deck
        /// pop-up without text input.
        /// </summary>
        public ReqActivateDeckPopUpUiEventArgs(int deckIndex, string msg, bool isInputActive = true)
        {
            _deckIndex = deckIndex;
            _msg = msg;
            _isInputActive = isInputActive;
        }

        public int _deckIndex { get; private set; }
        public string _msg { get; private set; }
        public bool _isInputActive { get; private set; }
    }

    /// <summary>
    /// The reply from the deck pop-up: it echoes _deckIndex so the requester can match the answer,
    /// and carries the entered name.
    /// </summary>
    public class ResActivateDeckPopUpUiEventArgs : EventArgs
    {
        public ResActivateDeckPopUpUiEventArgs(int deckIndex, string newDeckName)
        {
            _deckIndex = deckIndex;
            _newDeckName = newDeckName;
        }

        public int _deckIndex { get; private set; }
        public string _newDeckName { get; private set; }
    }
    #endregion

    #region DnaSet
    /// <summary>
    /// This is the payload for HandleClickDnaSetEvent. It is sent with a sender object through the
    /// EventHandler overload of CallEventHandler.
    /// </summary>
    public class ClickDnaSetEventArgs : EventArgs
    {
        public ClickDnaSetEventArgs(int index, int dnaSetDbId)
        {
            _index = index;
            _dnaSetDbId = dnaSetDbId;
        }

        public int _index { get; private set; }
        public int _dnaSetDbId { get; private set; }
    }
    #endregion

    #region Dna Code
    /// <summary>
    /// Wraps one DnaCodeCvData for a tapped DNA code.
    /// </summary>
    public class ClickDnaCodeEventArgs : EventArgs
    {
        public ClickDnaCodeEventArgs(DnaCodeCvData dnaCodeCvData)
        {
            _dnaCodeCvData = dnaCodeCvData;
        }

        public DnaCodeCvData _dnaCodeCvData { get; private set; }
    }
    #endregion

    /// <summary>
    /// The Android and iOS shop-init replies carry only a success flag, so the requester learns
    /// nothing more about the outcome.
    /// </summary>
    public class ResAndroidShopInitEventArgs : EventArgs
    {
        public ResAndroidShopInitEventArgs(bool isSuccess)
        {
            _isSuccess = isSuccess;
        }

        public bool _isSuccess { get; private set; }
    }

    public class ResIosShopInitEventArgs : EventArgs
    {
        public ResIosShopInitEventArgs(bool isSuccess)
        {
            _isSuccess = isSuccess;
        }

        public bool _isSuccess { get; private set; }
    }

    /// <summary>
    /// Carries the int index of the tapped parts slot.
    /// </summary>
    public class ClickEquipPartsSlotEventArgs : EventArgs
    {
        public ClickEquipPartsSlotEventArgs(int index)
        {
            _index = index;
        }

        public int _index { get; private set; }
    }

    public class WorldServerOverlapNameEventArgs : EventArgs
    {
        /// <summary>
        /// The playerName argument is stored as _leaderName. The password string travels with the
        /// message, so every handler in the chain can read it.
        /// </summary>
        public WorldServerOverlapNameEventArgs(string accountName, string playerName, string password, bool forced)
        {
            _accountName = accountName;
            _leaderName = playerName;
            _password = password;
            _forced = forced;
        }

        public string _accountName { get; private set; }
        public string _leaderName { get; private set; }
        public string _password { get; private set; }
        public bool _forced { get; private set; }
    }

    /// <summary>
    /// The three ints must be passed in the order damage, card id, slot pattern id, because
    /// swapping any two of them still compiles. The adjusted value returns alone in
    /// ResAdjustTypeDamageEventArgs.
    /// </summary>
    public class ReqAdjustTypeDamageEventArgs : EventArgs
    {
        public ReqAdjustTypeDamageEventArgs(int damage, int kaizinCardId, int slotPatternDbId)
        {
            _damage = damage;
            _kaizinCardId = kaizinCardId;
            _slotPatternDbId = slotPatternDbId;
        }

        public int _damage { get; private set; }
        public int _kaizinCardId { get; private set; }
        public int _slotPatternDbId { get; private set; }
    }

    public class ResAdjustTypeDamageEventArgs : EventArgs
    {
        public ResAdjustTypeDamageEventArgs(int damage)
        {
            _damage = damage;
        }

        public int _damage { get; private set; }
    }

    /// <summary>
    /// The request carries raw damage and slot pattern id, and the answer returns a single damage
    /// int in ResFriendAttackActionInBattleMissionEventArgs.
    /// </summary>
    public class ReqFriendAttackActionInBattleMissionEventArgs : EventArgs
    {
        public ReqFriendAttackActionInBattleMissionEventArgs(int damage, int slotPatternDbId)
        {
            _damage = damage;
            _slotPatternDbId = slotPatternDbId;
        }

        public int _damage { get; private set; }
        public int _slotPatternDbId { get; private set; }
    }

    public class ResFriendAttackActionInBattleMissionEventArgs : EventArgs
    {
        public ResFriendAttackActionInBattleMissionEventArgs(int damage)
        {
            _damage = damage;
        }

        public int _damage { get; private set; }
    }

    /// <summary>
    /// ResEnterBattleSelectDeck, ResCurrentDeckIndex and ResActionTypeInfoList have no EventArgs
    /// suffix but derive from EventArgs like the rest. That is why they can pass through
    /// CallEventHandler.
    /// </summary>
    public class ResEnterBattleSelectDeck : EventArgs
    {
        public ResEnterBattleSelectDeck(DeckCvData deckCvData)
        {
            _deckCvData = deckCvData;
        }

        public DeckCvData _deckCvData { get; private set; }
    }

    /// <summary>
    /// Carries the deck index answered through HandleResCurrentDeckIndexEvent.
    /// </summary>
    public class ResCurrentDeckIndex : EventArgs
    {
        public ResCurrentDeckIndex(int currentDeckIndex)
        {
            _currentDeckIndex = currentDeckIndex;
        }

        public int _currentDeckIndex { get; private set; }
    }

    public class ResActionTypeInfoList : EventArgs
    {
        /// <summary>
        /// Copies the entries into a new list, so the reply is isolated from later changes to the
        /// caller's list; a null argument makes AddRange throw.
        /// </summary>
        public ResActionTypeInfoList(List<ActionTypeEffectInfo> actionTypeEffectInfoList)
        {
            _actionTypeEffectInfoList = new List<ActionTypeEffectInfo>();
            _actionTypeEffectInfoList.AddRange(actionTypeEffectInfoList);
        }

        public List<ActionTypeEffectInfo> _actionTypeEffectInfoList { get; private set; }
    }


    #endregion
    /// <summary>
    /// Overwrites the slot through ref only when source is non-null, so the slot holds exactly one
    /// handler chain. For example, if the slot holds handlerA, SetEventHandler(ref slot, handlerB)
    /// leaves handlerB. A later call with null keeps handlerB rather than clearing it.
    /// </summary>
    public static void SetEventHandler(ref EventHandlerWithArgs target, EventHandlerWithArgs source)
    {
        if (source != null)
        {
            target = source;
        }
    }

    /// <summary>
    /// This null check is why every Send method is harmless when no receiver has been assigned: the
    /// message is simply dropped. With a += chain, handlers run in order, and an exception in one
    /// skips the rest and reaches the sender.
    /// </summary>
    public static void CallEventHandler(EventHandlerWithArgs eventHandler, EventArgs eventArgs)
    {
        if (eventHandler != null)
        {
            eventHandler(eventArgs);
        }
    }

    /// <summary>
    /// This overload is for System.EventHandler slots and passes the sender through. Only
    /// SendClickDnaSetEvent uses it.
    /// </summary>
    public static void CallEventHandler(EventHandler eventHandler, object eventSender, EventArgs eventArgs)
    {
        if (eventHandler != null)
        {
            eventHandler(eventSender, eventArgs);
        }
    }

    public static void SendMoveUiEvent(object eventSender = null, EventArgs eventArgs = null)
    {
        // The as-cast yields null for any other EventArgs type. Callers must therefore pass a
        // MoveUiEventArgs whenever HandleMoveUiEvent has a subscriber, because _uiId and _cb are
        // read from it below.
        MoveUiEventArgs moveUiEventArgs = eventArgs as MoveUiEventArgs;

        if (HandleMoveUiEvent != null)
        {
            // The pop-up slot runs first, with null args, so pop-ups are dealt with before the new
            // screen is shown.
            if (HandleMoveUiEventByPopUpUiMgr != null)
            {
                HandleMoveUiEventByPopUpUiMgr(null);
            }

            HandleMoveUiEvent(eventSender, eventArgs);

            // Only a move to LogInSceneUi releases unused assets. It happens after the move
            // handlers have run, so the screens they deactivate no longer hold those assets.
            if (moveUiEventArgs._uiId == UiId.LogInSceneUi)
            {
                RbResources.Instance.UnloadUnusedAssets();
            }
            // Music is chosen from the target UiId on every successful move, with -1 as the second
            // argument, before the completion callback runs.
            ClientViewConst._soundMgrCtrl.BgmPlay(moveUiEventArgs._uiId, -1);

            // The callback runs last, after the move, any unload and the music call, so it can
            // rely on the new screen being in place.
            if (moveUiEventArgs._cb != null)
            {
                moveUiEventArgs._cb();
            }
        }
    }

    /// <summary>
    /// Despite lacking the Send prefix, this forwards the args to HandleDeactiveAllPopUpUiEvent
    /// like any other sender.
    /// </summary>
    public static void DeactiveAllPopUpUiEvent(EventArgs eventArgs = null)
    {
        CallEventHandler(HandleDeactiveAllPopUpUiEvent, eventArgs);
    }

    public static void SendUpdateMissionUiEvent(EventArgs eventArgs = null)
    {
        CallEventHandler(HandleUpdateMissionUiEvent, eventArgs);
    }

    public static void SendActivateMissionClearUiEvent(EventArgs eventArgs = null)
    {
        CallEventHandler(HandleActivateMissionClearUiEvent, eventArgs);
    }

    /// <summary>
    /// If screen A calls this with handlerA and screen B calls it with handlerB before the answer
    /// arrives, the shared slot then holds handlerB. SendResPlayerNameEvent delivers both answers
    /// to handlerB. Passing a null handler keeps whichever handler was stored before.
    /// </summary>
    public static void SendReqPlayerNameEvent(EventArgs eventArgs, EventHandlerWithArgs eventHandler)
    {
        SetEventHandler(ref HandleResPlayerNameEvent, eventHandler);
        CallEventHandler(HandleReqPlayerNameEvent, eventArgs);
    }

    /// <summary>
    /// Reaches whatever handler the last SendReqPlayerNameEvent stored, or nothing if none was ever
    /// stored.
    /// </summary>
    public static void SendResPlayerNameEvent(EventArgs eventArgs)
    {
        CallEventHandler(HandleResPlayerNameEvent, eventArgs);
    }

    /// <summary>
    /// Performs the same null check as CallEventHandler, written inline.
    /// </summary>
    public static void SendMoveDraggablePanel(EventArgs eventArgs)
    {
        if (HandleMoveDraggablePanel != null)
        {
            HandleMoveDraggablePanel(eventArgs);
        }
    }

    public static void SendActivateSceneConnectingPopUpUiEvent(EventArgs eventArgs = null)
    {
        CallEventHandler(HandleActivateSceneConnectingPopUpUiEvent, eventArgs);
    }

    public static void SendDeactivateSceneConnectingPopUpUiEvent(EventArgs eventArgs = null)
    {
        CallEventHandler(HandleDeactivateSceneConnectingPopUpUiEvent, eventArgs);
    }

    /// <summary>
    /// Only this class can invoke the event, so this method is the single way to raise
    /// HandlePushEvent.
    /// </summary>
    public static void SendPushEvent(object eventSender = null, EventArgs eventArgs = null)
    {
        if (HandlePushEvent != null)
        {
            HandlePushEvent(eventSender, eventArgs);
        }
    }

    public static void SendConsumeEnergyEvent(EventArgs eventArgs = null)
    {
        CallEventHandler(HandleConsumeEnergyEvent, eventArgs);
    }

    public static void SendChangeLangTypeEvent(EventArgs eventArgs = null)
    {
        CallEventHandler(HandleChangeLangTypeEvent, eventArgs);
    }

    public static void SendSlotMachActivatedEvent(EventArgs eventArgs)
    {
        CallEventHandler(HandleSlotMachActivatedEvent, eventArgs);
    }

    public static void SendWebToRootUiEvent(EventArgs eventArgs = null)
    {
        CallEventHandler(HandleWebToRootUiEvent, eventArgs);
    }

    public static void SendAutoControlAccelTimeEvent(EventArgs eventArgs = null)
    {
        CallEventHandler(HandleAutoControlAccelTimeEvent, eventArgs);
    }

    public static void SendSleepModeOffEvent(EventArgs eventArgs = null)
    {
        CallEventHandler(HandleSleepModeOffEvent, eventArgs);
    }

    public static void SendPageIndicatorUiMoveEndEvent(EventArgs eventArgs = null)
    {
        CallEventHandler(HandlePageIndicatorUiMoveEndEvent, eventArgs);
    }

    public static void SendStageInfoUiMoveEndEvent(EventArgs eventArgs = null)
    {
        CallEventHandler(HandleStageInfoUiMoveEndEvent, eventArgs);
    }

    public static void SendMoveMissionSelectChildUiEvent(EventArgs eventArgs = null)
    {
        CallEventHandler(HandleMoveMissionSelectChildUiEvent, eventArgs);
    }

    public static void SendUpdateHiramekiTicketEvent(EventArgs eventArgs)
    {
        CallEventHandler(HandleUpdateHiramekiTicketEvent, eventArgs);
    }

    public static void SendClickCmSpinBtEvent(EventArgs eventArgs = null)
    {
        CallEventHandler(HandleClickCmSpinBtEvent, eventArgs);
    }

    public static void SendAllSlotListStoppedEvent(EventArgs eventArgs = null)
    {
        CallEventHandler(HandleAllSlotListStoppedEvent, eventArgs);
    }

    public static void SendClickCalAndExitMissionBtEvent(EventArgs eventArgs = null)
    {
        CallEventHandler(HandleClickCalAndExitMissionBtEvent, eventArgs);
    }

    public static void SendClickMissionFailUiConfirmBtEvent(EventArgs eventArgs = null)
    {
        CallEventHandler(HandleClickMissionFailUiConfirmBtEvent, eventArgs);
    }

    public static void SendUpdateCoinAfterSpinEvent(EventArgs eventArgs = null)
    {
        CallEventHandler(HandleUpdateCoinAfterSpinEvent, eventArgs);
    }

    public static void SendResurrectionFailEvent(EventArgs eventArgs = null)
    {
        CallEventHandler(HandleResurrectionFailEvent, eventArgs);
    }

    public static void SendEncounterOtherPlayerEvent(EventArgs eventArgs = null)
    {
        CallEventHandler(HandleEncounterOtherPlayerEvent, eventArgs);
    }

    public static void SendEncounterFriendEvent(EventArgs eventArgs = null)
    {
        CallEventHandler(HandleEncounterFriendEvent, eventArgs);
    }

    public static void SendWebToMissionAcquiredItemCalUiEvent(EventArgs eventArgs = null)
    {
        CallEventHandler(HandleWebToMissionAcquiredItemCalUiEvent, eventArgs);
    }

    public static void SendChangeSlotMachineControlTypeEvent(EventArgs eventArgs = null)
    {
        CallEventHandler(HandleChangeSlotMachineControlTypeEvent, eventArgs);
    }

    public static void SendEffectSoundPlayEvent(EventArgs eventArgs = null)
    {
        CallEventHandler(HandleEffectSoundPlayEvent, eventArgs);
    }

    public static void SendStartBgSfxEvent(EventArgs eventArgs = null)
    {
        CallEventHandler(HandleStartBgSfxEvent, eventArgs);
    }

    public static void SendMaximumModeComboSfxEvent(EventArgs eventArgs = null)
    {
        CallEventHandler(HandleMaximumModeComboSfxEvent, eventArgs);
    }

    public static void SendActivateReelEvent(EventArgs eventArgs = null)
    {
        CallEventHandler(HandleActivateReelEvent, eventArgs);
    }

    public static void SendUpdateTopMenuUiEvent(EventArgs eventArgs = null)
    {
        CallEventHandler(HandleUpdateTopMenuUiEvent, eventArgs);
    }

    public static void SendBossDieEvent(EventArgs eventArgs = null)
    {
        CallEventHandler(HandleBossDieEvent, eventArgs);
    }

    public static void SendClickMenuUiExitBtEvent(EventArgs eventArgs = null)
    {
        CallEventHandler(HandleClickMenuUiExitBtEvent, eventArgs);
    }

    public static void SendUpdateBattleTickerEvent(EventArgs eventArgs)
    {
        CallEventHandler(HandleUpdateBattleTickerEvent, eventArgs);
    }

    public static void SendSetActiveAniSkipBtEvent(EventArgs eventArgs)
    {
        CallEventHandler(HandleSetActiveAniSkipBtEvent, eventArgs);
    }

    public static void SendClickKaizinCardEnhanceMenuBtEvent(EventArgs eventArgs)
    {
        CallEventHandler(HandleClickKaizinCardEnhanceMenuBtEvent, eventArgs);
    }

    /// <summary>
    /// eventHandler is optional here. When it is omitted, the previously stored response handler
    /// stays in place and receives the reply.
    /// </summary>
    public static void SendReqSetCheckedMaterialEvent(EventArgs eventArgs, EventHandlerWithArgs eventHandler = null)
    {
        SetEventHandler(ref HandleResSetCheckedMaterialEvent, eventHandler);
        CallEventHandler(HandleReqSetCheckedMaterialEvent, eventArgs);
    }

    /// <summary>
    /// Replies reach the handler stored by the most recent SendReqSetCheckedMaterialEvent.
    /// </summary>
    public static void SendResSetCheckedMaterialEvent(EventArgs eventArgs)
    {
        CallEventHandler(HandleResSetCheckedMaterialEvent, eventArgs);
    }

    /// <summary>
    /// Installs the failure handler and then raises the check. A responder that rejects the check
    /// calls SendResCheckFailSellCardEvent, which reaches that failure handler.
    /// </summary>
    public static void SendSetCheckedSellCardEvent(EventArgs eventArgs, EventHandlerWithArgs eventHandler)
    {
        SetEventHandler(ref HandleResCheckFailSellCardEvent, eventHandler);
        CallEventHandler(HandleSetCheckedSellCardEvent, eventArgs);
    }

    public static void SendResCheckFailSellCardEvent(EventArgs eventArgs = null)
    {
        CallEventHandler(HandleResCheckFailSellCardEvent, eventArgs);
    }

    /// <summary>
    /// Follows the same install-then-raise order as the card version, but uses the parts slots.
    /// </summary>
    public static void SendSetCheckedSellPartsEvent(EventArgs eventArgs, EventHandlerWithArgs eventHandler)
    {
        SetEventHandler(ref HandleResCheckFailSellPartsEvent, eventHandler);
        CallEventHandler(HandleSetCheckedSellPartsEvent, eventArgs);
    }

    public static void SendResCheckFailSellPartsEvent(EventArgs eventArgs = null)
    {
        CallEventHandler(HandleResCheckFailSellPartsEvent, eventArgs);
    }

    public static void SendEndEnhanceKaizinCardEvent(EventArgs eventArgs = null)
    {
        CallEventHandler(HandleEndEnhanceKaizinCardEvent, eventArgs);
    }

    public static void SendClickBackBtEvent(EventArgs eventArgs = null)
    {
        CallEventHandler(HandleClickBackBtEvent, eventArgs);
    }

    public static void SendClickStrikeBtEvent(EventArgs eventArgs = null)
    {
        CallEventHandler(HandleClickStrikeBtEvent, eventArgs);
    }

    public static void SendClickKaizinDnaCodeBtEvent(EventArgs eventArgs = null)
    {
        CallEventHandler(HandleClickKaizinDnaCodeBtEvent, eventArgs);
    }

    public static void SendActivateQueuedPopUpUiEvent(EventArgs eventArgs = null)
    {
        CallEventHandler(HandleActivateQueuedPopUpUiEvent, eventArgs);
    }

    public static void SendActivatePopUpEvent(EventArgs eventArgs)
    {
        CallEventHandler(HandleActivatePopUpEvent, eventArgs);
    }

    public static void SendClickBaseKaizinCardUiEvent(EventArgs eventArgs = null)
    {
        CallEventHandler(HandleClickBaseKaizinCardUiEvent, eventArgs);
    }

    public static void SendClickEmptyMaterialKaizinCardUiEvent(EventArgs eventArgs = null)
    {
        CallEventHandler(HandleClickEmptyMaterialKaizinCardUiEvent, eventArgs);
    }

    /// <summary>
    /// The method name says Delete, but the slot it raises is
    /// HandleClickMeterialKaizinCardThumbUiCtrlEvent.
    /// </summary>
    public static void SendClickDeleteMaterialKaizinCardUiEvent(EventArgs eventArgs = null)
    {
        CallEventHandler(HandleClickMeterialKaizinCardThumbUiCtrlEvent, eventArgs);
    }

    public static void SendClickMaterialKaizinCardThumbUiEvent(EventArgs eventArgs = null)
    {
        CallEventHandler(HandleClickMaterialKaizinCardThumbUiEvent, eventArgs);
    }

    public static void SendClickBaseKaizinCardItemUiSelectBtEvent(EventArgs eventArgs = null)
    {
        CallEventHandler(HandleClickBaseKaizinCardItemUiSelectBtEvent, eventArgs);
    }

    /// <summary>
    /// Does the same non-null check and replacement as SetEventHandler, written inline, before
    /// raising the request.
    /// </summary>
    public static void SendReqSelectedMatKaizinCardEvent(EventHandlerWithArgs handlerResSelectedMatKaizinCardEvent, EventArgs eventArgs = null)
    {
        if (handlerResSelectedMatKaizinCardEvent != null)
        {
            HandleResSelectedMatKaizinCardEvent = handlerResSelectedMatKaizinCardEvent;
        }
        CallEventHandler(HandleReqSelectedMatKaizinCardEvent, eventArgs);
    }

    /// <summary>
    /// Answers reach the handler stored by the last SendReqSelectedMatKaizinCardEvent.
    /// </summary>
    public static void SendResSelectedMatKaizinCardEvent(EventArgs eventArgs = null)
    {
        CallEventHandler(HandleResSelectedMatKaizinCardEvent, eventArgs);
    }

    public static void SendSetActiveBottomMenuUiEvent(EventArgs eventArgs = null)
    {
        CallEventHandler(HandleSetActiveBottomMenuUiEvent, eventArgs);
    }

    public static void SendClickEndSelectBtEvent(EventArgs eventArgs = null)
    {
        CallEventHandler(HandleClickEndSelectBtEvent, eventArgs);
    }

    public static void SendClickCancelSelectBtEvent(EventArgs eventArgs = null)
    {
        CallEventHandler(HandleClickCancelSelectBtEvent, eventArgs);
    }

    public static void SendSelectBaseKaizinCardEvent(EventArgs eventArgs)
    {
        CallEventHandler(HandleSelectBaseKaizinCardEvent, eventArgs);
    }

    public static void SendClickEvolveBaseCardUiEvent(EventArgs eventArgs = null)
    {
        CallEventHandler(HandleClickEvolveBaseCardUiEvent, eventArgs);
    }

    public static void SendClickEvolveBaseCardSelectEvent(EventArgs eventArgs = null)
    {
        CallEventHandler(HandleClickEvolveBaseCardSelectEvent, eventArgs);
    }

    public static void SendSelectEvolveBaseCardEvent(EventArgs eventArgs = null)
    {
        CallEventHandler(HandleSelectEvolveBaseCardEvent, eventArgs);
    }

    public static void SendClickEvolveMaterialCardSelectEvent(EventArgs eventArgs = null)
    {
        CallEventHandler(HandleClickEvolveMaterialCardSelectEvent, eventArgs);
    }

    public static void SendSelectEvolveMaterialCardEvent(EventArgs eventArgs = null)
    {
        CallEventHandler(HandleSelectEvolveMaterialCardEvent, eventArgs);
    }

    public static void SendClickEvolveMaterialItemSelectEvent(EventArgs eventArgs = null)
    {
        CallEventHandler(HandleClickEvolveMaterialItemSelectEvent, eventArgs);
    }

    public static void SendSelectEvolveMaterialItemEvent(EventArgs eventArgs = null)
    {
        CallEventHandler(HandleSelectEvolveMaterialItemEvent, eventArgs);
    }

    public static void SendClickExtendLvBaseCardUiEvent(EventArgs eventArgs = null)
    {
        CallEventHandler(HandleClickExtendLvBaseCardUiEvent, eventArgs);
    }

    public static void SendSelectExtendLvBaseCardEvent(EventArgs eventArgs = null)
    {
        CallEventHandler(HandleSelectExtendLvBaseCardEvent, eventArgs);
    }

    public static void SendClickSkillEnhanceBaseCardUiEvent(EventArgs eventArgs = null)
    {
        CallEventHandler(HandleClickSkillEnhanceBaseCardUiEvent, eventArgs);
    }

    public static void SendSelectSkillEnhanceBaseCardEvent(EventArgs eventArgs = null)
    {
        CallEventHandler(HandleSelectSkillEnhanceBaseCardEvent, eventArgs);
    }

    /// <summary>
    /// The callback inside ActivateSceneEventArgs is not run here; the receiving handler has to
    /// call it.
    /// </summary>
    public static void SendActivateSceneEvent(EventArgs eventArgs)
    {
        CallEventHandler(HandleActivateSceneEvent, eventArgs);
    }

    public static void SendClickKaizinCardThumbUiEvent(EventArgs eventArgs)
    {
        CallEventHandler(HandleClickKaizinCardThumbUiEvent, eventArgs);
    }

    public static void SendClickPartsCardThumbUiEvent(EventArgs eventArgs)
    {
        CallEventHandler(HandleClickPartsCardThumbUiEvent, eventArgs);
    }

    public static void SendClickCostumeThumbUiEvent(EventArgs eventArgs)
    {
        CallEventHandler(HandleClickCostumeThumbUiEvent, eventArgs);
    }

    public static void SendClickAgitThumbUiEvent(EventArgs eventArgs)
    {
        CallEventHandler(HandleClickAgitThumbUiEvent, eventArgs);
    }

    public static void SendClickNormalItemThumbUiEvent(EventArgs eventArgs)
    {
        CallEventHandler(HandleClickNormalItemThumbUiEvent, eventArgs);
    }

    public static void SendClickEnterRaidBtEvent(EventArgs eventArgs)
    {
        CallEventHandler(HandleClickEnterRaidBtEvent, eventArgs);
    }

    public static void SendClickOwnedRaidContentsUiEvent(EventArgs eventArgs)
    {
        CallEventHandler(HandleClickOwnedRaidContentsUiEvent, eventArgs);
    }

    public static void SendUpdateRaidUiEvent(EventArgs eventArgs = null)
    {
        CallEventHandler(HandleUpdateRaidUiEvent, eventArgs);
    }

    public static void SendGetRewardEvent(EventArgs eventArgs)
    {
        CallEventHandler(HandleGetRewardEvent, eventArgs);
    }

    public static void SendUpdateUnreadExistEvent(EventArgs eventArgs = null)
    {
        CallEventHandler(HandleUpdateUnreadExistEvent, eventArgs);
    }

    public static void SendUpdateHomeNotificationUnreadCount(EventArgs eventArgs = null)
    {
        CallEventHandler(HandleUpdateHomeNotificationUnreadCount, eventArgs);
    }

    /// <summary>
    /// Stores the reply handler, then asks for the unread raid count; the count comes back through
    /// SendResUnreadRaidCountEvent.
    /// </summary>
    public static void SendReqUnreadRaidCountEvent(EventArgs eventArgs, EventHandlerWithArgs eventHandler)
    {
        SetEventHandler(ref HandleResUnreadRaidCountEvent, eventHandler);
        CallEventHandler(HandleReqUnreadRaidCountEvent, eventArgs);
    }

    public static void SendResUnreadRaidCountEvent(EventArgs eventArgs = null)
    {
        CallEventHandler(HandleResUnreadRaidCountEvent, eventArgs);
    }

    /// <summary>
    /// The method name says RaidRoomIdList, but the slot it raises is HandleUpdateRaidIdListEvent.
    /// </summary>
    public static void SendUpdateRaidRoomIdListEvent(EventArgs eventArgs = null)
    {
        CallEventHandler(HandleUpdateRaidIdListEvent, eventArgs);
    }

    public static void SendDeleteMsgEvent(EventArgs eventArgs)
    {
        CallEventHandler(HandleDeleteMsgEvent, eventArgs);
    }

    public static void SendDeleteFriendEvent(EventArgs eventArgs)
    {
        CallEventHandler(HandleDeleteFriendEvent, eventArgs);
    }

    public static void SendSetActiveMyFriendNoticeEvent(EventArgs eventArgs)
    {
        CallEventHandler(HandleSetActiveMyFriendNoticeEvent, eventArgs);
    }

    public static void SendClickCommunitySceneTabBtEvent(EventArgs eventArgs = null)
    {
        CallEventHandler(HandleClickCommunitySceneTabBtEvent, eventArgs);
    }

    public static void SendDeleteFoundFriendFromUiEvent(EventArgs eventArgs = null)
    {
        CallEventHandler(HandleDeleteFoundFriendFromUiEvent, eventArgs);
    }

    /// <summary>
    /// Follows the same install-then-raise order for the unread message count.
    /// </summary>
    public static void SendReqUnreadMsgCountEvent(EventArgs eventArgs, EventHandlerWithArgs eventHandler)
    {
        SetEventHandler(ref HandleResUnreadMsgCountEvent, eventHandler);
        CallEventHandler(HandleReqUnreadMsgCountEvent, eventArgs);
    }

    public static void SendResUnreadMsgCountEvent(EventArgs eventArgs = null)
    {
        CallEventHandler(HandleResUnreadMsgCountEvent, eventArgs);
    }

    /// <summary>
    /// The method name says LastSeenMsgSentTime, but the slot it raises is
    /// HandleUpdateMsgIdListEvent.
    /// </summary>
    public static void SendUpdateLastSeenMsgSentTimeEvent(EventArgs eventArgs = null)
    {
        CallEventHandler(HandleUpdateMsgIdListEvent, eventArgs);
    }

    public static void SendUpdateMsgDataEvent(EventArgs eventArgs = null)
    {
        CallEventHandler(HandleUpdateMsgDataEvent, eventArgs);
    }

    public static void SendUpdateCommunitySceneUiEvent(EventArgs eventArgs = null)
    {
        CallEventHandler(HandleUpdateCommunitySceneUiEvent, eventArgs);
    }

    public static void SendEnterPvpBattleEventArgs(EventArgs eventArgs)
    {
        CallEventHandler(HandleEnterPvpBattleEventArgs, eventArgs);
    }

    public static void SendEditDeckEvent(EventArgs eventArgs)
    {
        CallEventHandler(HandleEditDeckEvent, eventArgs);
    }

    /// <summary>
    /// Passes the int straight to the delegate, because this slot's type takes no EventArgs.
    /// </summary>
    public static void SendClickEquippedKaizinCardItemUiEvent(int unequippedSlotIndex)
    {
        if (_handleClickEquippedKaizinCardItemUiEvent != null)
        {
            _handleClickEquippedKaizinCardItemUiEvent(unequippedSlotIndex);
        }
    }

    public static void SendClickUnequippedKaizinCardItemUiEvent(int unequippedSlotIndex)
    {
        if (_handleClickUnequippedKaizinCardItemUiEvent != null)
        {
            _handleClickUnequippedKaizinCardItemUiEvent(unequippedSlotIndex);
        }
    }

    public static void SendUpdateDeckListEvent(EventArgs eventArgs = null)
    {
        CallEventHandler(HandleUpdateDeckListEvent, eventArgs);
    }

    public static void SendUpdateCurDeckEvent(EventArgs eventArgs = null)
    {
        CallEventHandler(HandleUpdateCurDeckEvent, eventArgs);
    }

    /// <summary>
    /// The response slot is private, so this argument is the only way to decide who receives the
    /// deck pop-up's answer. A null keeps the previous handler.
    /// </summary>
    public static void SendReqActivateDeckPopUpUiEvent(EventArgs eventArgs, EventHandlerWithArgs eventHandler)
    {
        SetEventHandler(ref HandleResActivateDeckPopUpUiEvent, eventHandler);
        CallEventHandler(HandleReqActivateDeckPopUpUiEvent, eventArgs);
    }

    /// <summary>
    /// Delivers the pop-up result to the handler that SendReqActivateDeckPopUpUiEvent stored.
    /// </summary>
    public static void SendResActivateDeckPopUpUiEvent(EventArgs eventArgs)
    {
        CallEventHandler(HandleResActivateDeckPopUpUiEvent, eventArgs);
    }

    /// <summary>
    /// Uses the sender-carrying overload, so handlers get both eventSender and the
    /// ClickDnaSetEventArgs.
    /// </summary>
    public static void SendClickDnaSetEvent(object eventSender, EventArgs eventArgs)
    {
        CallEventHandler(HandleClickDnaSetEvent, eventSender, eventArgs);
    }

    public static void SendClickDnaCodeEvent(EventArgs eventArgs)
    {
        CallEventHandler(HandleClickDnaCodeEvent, eventArgs);
    }

    public static void SendUpdateDnaCodeEvent(EventArgs eventArgs = null)
    {
        CallEventHandler(HandleUpdateDnaCodeEvent, eventArgs);
    }

    /// <summary>
    /// Installs the private Android reply handler before raising the init request. A responder that
    /// answers at once, inside the request handler, still reaches the new handler because of this
    /// order.
    /// </summary>
    public static void SendReqAndroidShopInitEvent(EventArgs eventArgs, EventHandlerWithArgs eventHandler)
    {
        SetEventHandler(ref HandleResAndroidShopInitEvent, eventHandler);
        CallEventHandler(HandleReqAndroidShopInitEvent, eventArgs);
    }

    public static void SendResAndroidShopInitEvent(EventArgs eventArgs)
    {
        CallEventHandler(HandleResAndroidShopInitEvent, eventArgs);
    }

    /// <summary>
    /// Uses the same ordering as the Android version, applied to the iOS slots.
    /// </summary>
    public static void SendReqIosShopInitEvent(EventArgs eventArgs, EventHandlerWithArgs eventHandler)
    {
        SetEventHandler(ref HandleResIosShopInitEvent, eventHandler);
        CallEventHandler(HandleReqIosShopInitEvent, eventArgs);
    }

    public static void SendResIosShopInitEvent(EventArgs eventArgs)
    {
        CallEventHandler(HandleResIosShopInitEvent, eventArgs);
    }

    public static void SendClickEquipPartsSlotEvent(EventArgs eventArgs)
    {
        CallEventHandler(HandleClickEquipPartsSlotEvent, eventArgs);
    }

    public static void SendUpdateResourcesBarUiEvent(EventArgs eventArgs = null)
    {
        CallEventHandler(HandleUpdateResourcesBarUiEvent, eventArgs);
    }

    public static void SendWorldServerOverlapNameEvent(EventArgs eventArgs)
    {
        CallEventHandler(HandleWorldServerOverlapNameEvent, eventArgs);
    }

    public static void SendApplicationForegroundEvent(EventArgs eventArgs)
    {
        CallEventHandler(HandleApplicationForegroundEvent, eventArgs);
    }

    public static void SendShopEmpireBankUiUpdateEvent(EventArgs eventArgs = null)
    {
        CallEventHandler(HandleShopEmpireBankUiUpdateEvent, eventArgs);
    }

    /// <summary>
    /// The adjusted damage comes back through SendResAdjustTypeDamageEvent to the handler stored
    /// here.
    /// </summary>
    public static void SendReqAdjustTypeDamageEvent(EventArgs eventArgs, EventHandlerWithArgs eventHandler)
    {
        SetEventHandler(ref HandleResAdjustTypeDamageEvent, eventHandler);
        CallEventHandler(HandleReqAdjustTypeDamageEvent, eventArgs);
    }

    public static void SendResAdjustTypeDamageEvent(EventArgs eventArgs)
    {
        CallEventHandler(HandleResAdjustTypeDamageEvent, eventArgs);
    }

    /// <summary>
    /// The answer is delivered by SendResCheckBattleMissionTmSlotPatternEvent, which uses this
    /// pair's response slot.
    /// </summary>
    public static void SendReqFriendAttackActionInBattleMissionEvent(EventArgs eventArgs, EventHandlerWithArgs eventHandler)
    {
        SetEventHandler(ref HandleResFriendAttackActionInBattleMissionEvent, eventHandler);
        CallEventHandler(HandleReqFriendAttackActionInBattleMissionEvent, eventArgs);
    }

    /// <summary>
    /// Despite its name, this raises HandleResFriendAttackActionInBattleMissionEvent, the response
    /// slot filled by SendReqFriendAttackActionInBattleMissionEvent.
    /// </summary>
    public static void SendResCheckBattleMissionTmSlotPatternEvent(EventArgs eventArgs)
    {
        CallEventHandler(HandleResFriendAttackActionInBattleMissionEvent, eventArgs);
    }

    public static void SendUpdateSpecialPackHomeIconBtEvent(EventArgs eventArgs = null)
    {
        CallEventHandler(HandleUpdateSpecialPackHomeIconBtEvent, eventArgs);
    }

    public static void SendChangeCapDbForLanguageEvent(EventArgs eventArgs = null)
    {
        CallEventHandler(HandleChangeCapDbForLanguageEvent, eventArgs);
    }

    public static void SendEnterBattleSelectDeckEvent(EventArgs eventArgs)
    {
        CallEventHandler(HandleEnterBattleSelectDeckEvent, eventArgs);
    }

    public static void SendSerialPremiumVerifyCompleteEvent(EventArgs eventArgs = null)
    {
        CallEventHandler(HandleSerialPremiumVerifyCompleteEvent, eventArgs);
    }

    public static void SendGachaErrorEvent(EventArgs eventArgs = null)
    {
        CallEventHandler(HandleGachaErrorEvent, eventArgs);
    }

    /// <summary>
    /// Stores the reply handler and then asks for the current deck index, which returns in a
    /// ResCurrentDeckIndex through SendResCurrentDeckIndexEvent.
    /// </summary>
    public static void SendReqCurrentDeckIndexEvent(EventArgs eventArgs, EventHandlerWithArgs eventHandler)
    {
        SetEventHandler(ref HandleResCurrentDeckIndexEvent, eventHandler);
        CallEventHandler(HandleReqCurrentDeckIndexEvent, eventArgs);
    }

    public static void SendResCurrentDeckIndexEvent(EventArgs eventArgs = null)
    {
        CallEventHandler(HandleResCurrentDeckIndexEvent, eventArgs);
    }

    /// <summary>
    /// Raises HandleOpenCommunityAppEvent with the given args; no response slot is touched here.
    /// </summary>
    public static void SendOpenCommunityAppEvent(EventArgs eventArgs = null, EventHandlerWithArgs eventHandler = null)
    {
        CallEventHandler(HandleOpenCommunityAppEvent, eventArgs);
    }


    /// <summary>
    /// Stores the reply handler, then requests the action-type effect list. The list returns as a
    /// ResActionTypeInfoList through SendResActionTypeEffectInfoListEvent.
    /// </summary>
    public static void SendReqActionTypeEffectInfoListEvent(EventArgs eventArgs, EventHandlerWithArgs eventHandler)
    {
        SetEventHandler(ref HandleResActionTypeEffectInfoListEvent, eventHandler);
        CallEventHandler(HandleReqActionTypeEffectInfoListEvent, eventArgs);
    }

    /// <summary>
    /// Delivers to the handler stored by the most recent SendReqActionTypeEffectInfoListEvent, or
    /// drops the message if none was stored.
    /// </summary>
    public static void SendResActionTypeEffectInfoListEvent(EventArgs eventArgs)
    {
        CallEventHandler(HandleResActionTypeEffectInfoListEvent, eventArgs);
    }
}
