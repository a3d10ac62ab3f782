/*
 * Base UI controller for the conquest slot machine mode. After the reels stop, it picks a gimmick
 * animation and a highlighted slot line from the lottery result in _smResultDataCv. It queues
 * popups through CvEventMgr: the pattern effect, the result caption, card rewards and mission
 * events. Danger patterns instead send a battle-entry request, and its response callback queues a
 * popup whose command moves the UI to the battle scene. _smResultDataCv and _missionDataCv must be
 * set before the reel-stop handler or the Check helpers run, because every one of them reads those
 * fields. Activate clears both result fields.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using JsonFx.Json;

// スロット抽選_モード別_基底UIコントローラ
public class ConquestMach_BaseUiCtrl : SlotMachUiCtrl
{
    public SmResultDataCv _prevSmResultDataCv; // 変化前のスロット抽選結果
    public SmResultDataCv _smResultDataCv; // スロット抽選結果


    /// <summary>
    /// Tells the base slot controller which machine type this controller drives.
    /// </summary>
    protected override void SetSmType()
    {
        _smType = SlotMachType.ConquestMach;
    }
    
    public override void Activate()
    {
        base.Activate();
        
        // Both results are reset so a reactivated machine starts without a lottery result from an
        // earlier spin.
        _prevSmResultDataCv = null;
        _smResultDataCv = null;
    }

    /// <summary>
    /// Only stores the mission data. EnterAcdBattle, CheckAndActivateCmResultSfx and
    /// CommondUi_DeactivateCb read the mission id, level and conquest value from it, so this must
    /// be called before them.
    /// </summary>
    public override void UpdateUi(MissionDataCv missionDataCv)
    {
        _missionDataCv = missionDataCv;
    }
    
    /// <summary>
    /// Queues a command popup whose close callback is CommondUi_DeactivateCb, then stops this
    /// object's audio source if it has one.
    /// </summary>
    protected void ActivatePopupUiCommand()
    {
        CommandUiData commandUiData = new CommandUiData(CommondUi_DeactivateCb);
        CvEventMgr.SendActivateQueuedPopUpUiEvent(new CvEventMgr.ActivateQueuedPopUpUiEventArgs(commandUiData));

        if (this.gameObject.audio != null)
        {
            this.gameObject.audio.Stop();
        }
    }

    /// <summary>
    /// Only the TwoDanger and ThreeDanger patterns send a request; every other pattern leaves this
    /// method without effect. It expects _smResultDataCv to be an AcdBattleSmResultDataCv, because
    /// the slot pattern id is read through that cast.
    /// </summary>
    protected void EnterAcdBattle ()
    {
        AcdBattleSmResultDataCv acdSmResultDataCv = _smResultDataCv as AcdBattleSmResultDataCv;
        CmSlotPattern cmSlotPattern = CmSlotPatternDbMgr.GetCmSlotPattern(acdSmResultDataCv._slotPatternId);

        if (cmSlotPattern == CmSlotPattern.TwoDanger)
        {
            // Each enemy card in the result becomes one BattleKaizinCardData entry in the battle
            // request.
            List<BattleKaizinCardData> battleEnemyBattleKaizinCardList = new List<BattleKaizinCardData>();
            foreach (KaizinCardData battleEnemyKaizinCard in acdSmResultDataCv._kaizinCardList)
            {
                battleEnemyBattleKaizinCardList.Add(new BattleKaizinCardData(battleEnemyKaizinCard, 1));
            }
            ClCvEventMgr.SendReqEnterAcdBattleEvent(new ClCvEventMgr.ReqEnterAcdBattleEventArgs(battleEnemyBattleKaizinCardList, _missionDataCv._missionId, acdSmResultDataCv._slotPatternId, _missionUiCtrl._receivedRaidPush), (eventArgs) =>
            {
                ClCvEventMgr.ResEnterAcdBattleEventArgs resEnterAcdBattleEventArgs = eventArgs as ClCvEventMgr.ResEnterAcdBattleEventArgs;

                // The pattern effect plays here only under manual control. The current control
                // type is copied into the battle UI data, so the battle runs in the same manual or
                // auto mode as the slot.
                if (_curControlType == SlotMachControlType.Manual)
                {
                    CheckAndActivateCmPatternSfx();
                }
                resEnterAcdBattleEventArgs._acdBattleUiData._controlType = _curControlType;
                BattleUiDataArgs commandUiArgs = new BattleUiDataArgs(resEnterAcdBattleEventArgs._acdBattleUiData);

                // The battle scene is not entered directly. A popup is queued, and
                // MoveBattleSceneUiCb performs the move only when that popup's command callback
                // runs.
                CommandUiData commandUiData = new CommandUiData(MoveBattleSceneUiCb, commandUiArgs);
                CvEventMgr.SendActivateQueuedPopUpUiEvent(new CvEventMgr.ActivateQueuedPopUpUiEventArgs(commandUiData));
            });
        }
        else if (cmSlotPattern == CmSlotPattern.ThreeDanger)
        {
            // A raid battle request carries the raid push flag and the current conquest value
            // instead of a list of enemy cards.
            ClCvEventMgr.SendReqEnterRaidBattleEvent(new ClCvEventMgr.ReqEnterRaidBattleEventArgs(_missionUiCtrl._receivedRaidPush, _missionDataCv._curConquestValue), (eventArgs) =>
                                                     {
                ClCvEventMgr.ResEnterRaidBattleEventArgs resEnterRaidBattleEventArgs = eventArgs as ClCvEventMgr.ResEnterRaidBattleEventArgs;

                // The first opponent card's id is passed to the pattern effect, so the raid effect
                // data receives that enemy. This assumes the opponent deck holds at least one
                // card.
                BattleKaizinCardCvData battleKaizinCardCvData = resEnterRaidBattleEventArgs._raidBattleUiData._opponentBattleKaizinCardDeckData._battleKaizinCardCvDataList[0];

                if (_curControlType == SlotMachControlType.Manual) 
                {
                    CheckAndActivateCmPatternSfx(battleKaizinCardCvData._battlekaizinCardData._id);
                }
                resEnterRaidBattleEventArgs._raidBattleUiData._controlType = _curControlType;
                BattleUiDataArgs commandUiArgs = new BattleUiDataArgs(resEnterRaidBattleEventArgs._raidBattleUiData);

                CommandUiData commandUiData = new CommandUiData(MoveBattleSceneUiCb, commandUiArgs);
                CvEventMgr.SendActivateQueuedPopUpUiEvent(new CvEventMgr.ActivateQueuedPopUpUiEventArgs(commandUiData));
            });
        }
    }

    /// <summary>
    /// Unwraps the battle data that EnterAcdBattle packed into BattleUiDataArgs and requests a move
    /// to BattleSceneUi.
    /// </summary>
    private void MoveBattleSceneUiCb(CommandUiArgs commandUiArgs)
    {
        BattleUiDataArgs battleUiDataArgs = commandUiArgs as BattleUiDataArgs;
        CvEventMgr.SendMoveUiEvent(this, new CvEventMgr.MoveUiEventArgs(UiId.BattleSceneUi, battleUiDataArgs._battleUiData));
    }

    /// <summary>
    /// Virtual close callback for the popup from ActivatePopupUiCommand. It requests the mission
    /// data again, using the id held by _missionUiCtrl.
    /// </summary>
    protected virtual void CommondUi_DeactivateCb(CommandUiArgs commandUiArgs)
    {
        ClCvEventMgr.SendReqMissionDataCvEvent(new ClCvEventMgr.ReqMissionDataCvEventArgs(_missionUiCtrl._missionUiData._missionId));
        
    }
    
    protected void CheckAndActivateSlotHighlghtSfx()
    {
    }

    /// <summary>
    /// Receives the number of reels stopped so far. With 1 or 2 stopped, it only highlights the
    /// partial result and returns. At 3, it picks the gimmick action, then either highlights the
    /// match line or plays the no-match clip.
    /// </summary>
    protected override void OnReelVisuallyStopped(int stopCount, bool[] stoppedReel)
    {
        if (stopCount < 3)
        {
            GimmickManager.instance.HighlightSlotOnMidStop(stopCount, stoppedReel);
            return;
        }

        CmSlotPattern cmSlotPattern = CmSlotPatternDbMgr.GetCmSlotPattern(_smResultDataCv._slotPatternId);
        SlotMatchLineType slotMatchLine = _smResultDataCv._slotMatchLine;
        List<SlotIdData> matchSlotIdDataList = null;

        // A pattern id of 0 or less skips the lookup, so matchSlotIdDataList stays null. If the
        // match line is not Invalid, that null list leads to the no-match clip, provided one is
        // assigned.
        if (_smResultDataCv._slotPatternId > 0)
        {
            CmSlotPatternDataDb smSlotPatternDataDb = CmSlotPatternDbMgr.Instance.GetCmSlotPatternDataDb(_slotPatternGroupId, _smResultDataCv._slotPatternId);
            if (smSlotPatternDataDb.isPlayHighlightSlotSfx)
            {
                // どの列のスロットをハイライトさせるかを決める
                if (_smResultDataCv._slotDataListDict != null)
                {
                    // The slot list is taken from the dictionary entry whose key equals the
                    // result's match line. If no key matches, the list stays null. Without a
                    // dictionary, the flat _slotIdDataList is used instead.
                    foreach (KeyValuePair<SlotMatchLineType, List<SlotIdData>> entry in _smResultDataCv._slotDataListDict)
                    {
                        if (entry.Key == _smResultDataCv._slotMatchLine)
                        {
                            matchSlotIdDataList = entry.Value;
                            break;
                        }
                    }
                }
                else
                {
                    matchSlotIdDataList = _smResultDataCv._slotIdDataList;
                }
            }
        }

        GimmickAction gimmickAction = GimmickAction.Default;
        // The two- and three-match forms of a pattern share one gimmick action. Patterns not
        // listed here, such as NoMatchSlot, get Draw.
        switch (cmSlotPattern)
        {
            case CmSlotPattern.TwoBurst:
            case CmSlotPattern.ThreeBurst:
                gimmickAction = GimmickAction.ThreeMatchCherry;
                break;
            case CmSlotPattern.TwoSteal:
            case CmSlotPattern.ThreeSteal:
                gimmickAction = GimmickAction.ThreeMatchBar;
                break;
            case CmSlotPattern.TwoSearch:
            case CmSlotPattern.ThreeSearch:
                gimmickAction = GimmickAction.ThreeMatchSeven;
                break;
            case CmSlotPattern.ThreeReplay:
                gimmickAction = GimmickAction.ThreeMatchReplay;
                break;
            case CmSlotPattern.TwoDanger:
            case CmSlotPattern.ThreeDanger:
                gimmickAction = GimmickAction.ThreeMatchBell;
                break;
            case CmSlotPattern.TwoSleep:
            case CmSlotPattern.ThreeSleep:
                gimmickAction = GimmickAction.ThreeMatchWatermelon;
                break;
            default:
                gimmickAction = GimmickAction.Draw;
                break;
        }
        GimmickManager.instance.DoAction(gimmickAction);

        // An Invalid match line is passed on with a null list, and the method returns before the
        // no-match clip can play.
        if (_smResultDataCv._slotMatchLine == SlotMatchLineType.Invalid)
        {
            GimmickManager.instance.HighlightSlotOnFinalStop(SlotMatchLineType.Invalid, null);
            return;
        }

        if (matchSlotIdDataList != null)
        {
            GimmickManager.instance.HighlightSlotOnFinalStop(slotMatchLine, matchSlotIdDataList);
        }

        // The no-match clip plays only when no slot list was found and a clip is assigned.
        if (matchSlotIdDataList == null && _notMatchSlot != null)
        {
            ClientViewConst._soundMgrCtrl.OneShotPlay(_notMatchSlot);
        }
    }
    
    /// <summary>
    /// enemyDbid defaults to -1 and is used only for ThreeDanger, which builds RaidEnemySfxUiData.
    /// Every other pattern builds CmPatternSfxUiData from the pattern and its sfx id. When the
    /// pattern's sfxId has length zero, nothing is queued or played. Otherwise the effect popup is
    /// queued and its sfx name is played as a voice.
    /// </summary>
    protected void CheckAndActivateCmPatternSfx(int enemyDbid = -1)
    {
        CmSlotPatternDataDb smSlotPatternDataDb = CmSlotPatternDbMgr.Instance.GetCmSlotPatternDataDb(_slotPatternGroupId, _smResultDataCv._slotPatternId);

        if (smSlotPatternDataDb.sfxId.Length > 0)
        {
            CmSlotPattern cmSlotPattern = CmSlotPatternDbMgr.GetCmSlotPattern(_smResultDataCv._slotPatternId);

            CmPatternSfxUiData cmPatternSfxUiData = null;
            if (cmSlotPattern == CmSlotPattern.ThreeDanger)
            {
                cmPatternSfxUiData = new RaidEnemySfxUiData(smSlotPatternDataDb.sfxId, enemyDbid);
            }
            else
            {
                cmPatternSfxUiData = new CmPatternSfxUiData(cmSlotPattern, smSlotPatternDataDb.sfxId);
            }
                
            CvEventMgr.SendActivateQueuedPopUpUiEvent(new CvEventMgr.ActivateQueuedPopUpUiEventArgs(cmPatternSfxUiData));

            ClientViewConst._soundMgrCtrl.SfxVoicePlay(cmPatternSfxUiData._sfxName);
        }
    }
    
    /// <summary>
    /// Danger patterns get no caption, since their outcome is a battle. Each other pattern fills
    /// the caption through CapDbMgr with pattern-specific values. Patterns matched by no case,
    /// including TwoReplay if it exists, reach the result UI with a null caption.
    /// </summary>
    protected void CheckAndActivateCmResultSfx()
    {
        CmSlotPatternDataDb smSlotPatternDataDb = CmSlotPatternDbMgr.Instance.GetCmSlotPatternDataDb(_slotPatternGroupId, _smResultDataCv._slotPatternId);
        CmSlotPattern cmSlotPattern = CmSlotPatternDbMgr.GetCmSlotPattern(_smResultDataCv._slotPatternId);

        if (cmSlotPattern != CmSlotPattern.TwoDanger
            && cmSlotPattern != CmSlotPattern.ThreeDanger)
        {
            string capName = null;

            switch (cmSlotPattern)
            {
                case CmSlotPattern.TwoBurst:
                case CmSlotPattern.ThreeBurst:
                {
                    // Burst captions take the reward coin for the current mission level.
                    int coin = smSlotPatternDataDb.GetRewardCoin(_missionDataCv._missionLv);
                    capName = CapDbMgr.GetCap(smSlotPatternDataDb.descCapId, coin);
                    break;
                }
                case CmSlotPattern.TwoSteal:
                case CmSlotPattern.ThreeSteal:
                case CmSlotPattern.TwoSearch:
                case CmSlotPattern.ThreeSearch:
                {
                    // Steal and Search expect the result to be a MissionEventSvResultDataCv. Their
                    // caption takes the number of cards won and the reward coin.
                    MissionEventSvResultDataCv missionEventSvResultDataCv = _smResultDataCv as MissionEventSvResultDataCv;
                    int coin = smSlotPatternDataDb.GetRewardCoin(_missionDataCv._missionLv);
                    capName = CapDbMgr.GetCap(smSlotPatternDataDb.descCapId, missionEventSvResultDataCv._cardDataCvList.Count, coin);
                    break;
                }
                case CmSlotPattern.TwoSleep:
                {
                    MissionDbData missionDbData = MissionDbMgr.Instance.GetMissionDbData(_missionDataCv._missionId);
                    // Uses the coin-per-spin entry at the mission level, or 1 when the level falls
                    // outside the list. For example, with a list of [10, 20, 30], level 2 gives 30
                    // and level 5 gives 1.
                    int slotResult = 1;

                    if (_missionDataCv._missionLv >= 0 && _missionDataCv._missionLv < missionDbData.coinPerSpinList.Count)
                    {
                        slotResult = missionDbData.coinPerSpinList[_missionDataCv._missionLv];
                    }
                    capName = CapDbMgr.GetCap(smSlotPatternDataDb.descCapId, slotResult);
                    break;
                }
                case CmSlotPattern.ThreeSleep:
                {
                    MissionDbData missionDbData = MissionDbMgr.Instance.GetMissionDbData(_missionDataCv._missionId);
                    int slotResult = 1;

                    if (_missionDataCv._missionLv >= 0 && _missionDataCv._missionLv < missionDbData.coinPerSpinList.Count)
                    {
                        slotResult = missionDbData.coinPerSpinList[_missionDataCv._missionLv];
                    }
                    // ThreeSleep doubles the TwoSleep value, so a coin-per-spin of 20 puts 40 in
                    // the caption.
                    capName = CapDbMgr.GetCap(smSlotPatternDataDb.descCapId, slotResult * 2);
                    break;
                }
                case CmSlotPattern.ThreeReplay:
                {
                    capName = CapDbMgr.GetCap(smSlotPatternDataDb.descCapId);
                    break;
                }
                case CmSlotPattern.NoMatchSlot:
                {
                    capName = CapDbMgr.GetCap(smSlotPatternDataDb.descCapId);
                    break;
                }
                default:
                    break;
            }
            // The result UI is activated to apply the caption and then deactivated at once. Its
            // game object is handed to the queued SfxPopUpUiData below.
            _missionUiCtrl._CmResultUiCtrl.ActivateAndUpdateUi(capName);
            _missionUiCtrl._CmResultUiCtrl.Deactivate();
            
            SfxPopUpUiData sfxPopUpUiData = new SfxPopUpUiData("ShowSpecialActionName", "card get", _missionUiCtrl._CmResultUiCtrl.gameObject);
            CvEventMgr.SendActivateQueuedPopUpUiEvent(new CvEventMgr.ActivateQueuedPopUpUiEventArgs(sfxPopUpUiData));
        }
    }

    /// <summary>
    /// Queues one popup per card in the result. If the setting selects reward-style popups, Kaizin
    /// and Parts cards get their reward popup, with an auto-play flag set under Auto control.
    /// Otherwise every card gets a CardGradeUiData popup.
    /// </summary>
    protected void CheckAndActivateCardRewardSfx()
    {
        foreach (CardDataCv cardDataCv in _smResultDataCv._cardDataCvList)
        {
            PopUpUiData popUpUiData = null;
            if (ClientViewConst._setting._acquiredCardDispUiType == AcquiredCardDisplayUiType.CardRewardUiType)
            {
                bool isAutoPlay = false;
                if (_curControlType == SlotMachControlType.Auto)
                {
                    isAutoPlay = true;
                }

                if(cardDataCv._type == CardType.KaizinCard)
                {
                    popUpUiData = new KaizinCardRewardUiData(UiId.PopUpUi_KaizinCardReward, cardDataCv, isAutoPlay);
                }
                else if (cardDataCv._type == CardType.PartsCard)
                {
                    popUpUiData = new PartsCardRewardUiData(UiId.PopUpUi_PartsCardReward, cardDataCv, isAutoPlay);
                }  
                else
                {

                }
            }
            else
            {
                popUpUiData = new CardGradeUiData(UiId.PopUpUi_CardGrade, cardDataCv);
            }
            CvEventMgr.SendActivateQueuedPopUpUiEvent(new CvEventMgr.ActivateQueuedPopUpUiEventArgs(popUpUiData));
        }
    }

    /// <summary>
    /// Expects the result to be a CmResultDataCv; with no conquest event attached, it does nothing.
    /// A DnaCodeGet popup is queued in every case. The two encounter events are sent only when
    /// isLvCleared is false.
    /// </summary>
    protected void CheckAndActivateMissionEvent(bool isLvCleared)
    {
        CmResultDataCv cmResultDataCv = _smResultDataCv as CmResultDataCv;
        
        if (cmResultDataCv._conquestEventCvData != null)
        {
            switch (cmResultDataCv._conquestEventCvData._conquestEventType)
            {
                case ConquestEventType.DnaCodeGet:
                {
                    DnaCodeGetCvData dnaCodeGetCvData = cmResultDataCv._conquestEventCvData as DnaCodeGetCvData;
                    bool isAutoPlay = false;
                    if (_curControlType == SlotMachControlType.Auto)
                    {
                        isAutoPlay = true;
                    }
                    DnaCodePopUpUiData DnaCodePopUpUiDataArgs = new DnaCodePopUpUiData(UiId.PopUpUi_DnaCodePopUpUi, dnaCodeGetCvData._dnaCodeDbId, isAutoPlay);
                    CvEventMgr.SendActivateQueuedPopUpUiEvent(new CvEventMgr.ActivateQueuedPopUpUiEventArgs(DnaCodePopUpUiDataArgs));
                    break;
                }
                case ConquestEventType.EncounterOtherPlayer:
                {
                    if (!isLvCleared)
                    {
                        EncounterPlayerCvData encounterPlayerCvData = cmResultDataCv._conquestEventCvData as EncounterPlayerCvData;
                        CvEventMgr.SendEncounterOtherPlayerEvent(new CvEventMgr.EncounterOtherPlayerEventArgs(encounterPlayerCvData));
                    }
                    break;
                }
                case ConquestEventType.EncounterFriend:     
                {
                    if (!isLvCleared)
                    {
                        EncounterPlayerCvData encounterPlayerCvData = cmResultDataCv._conquestEventCvData as EncounterPlayerCvData;
                        CvEventMgr.SendEncounterFriendEvent(new CvEventMgr.EncounterFriendEventArgs(encounterPlayerCvData));
                    }
                    break;
                }
                default:
                    break;
            }
        }
    }

    /// <summary>
    /// After base deactivation, broadcasts that the slot machine is no longer active.
    /// </summary>
    public override void HandleDeactivateEvent()
    {
        base.HandleDeactivateEvent();
        
        CvEventMgr.SendSlotMachActivatedEvent(new CvEventMgr.SlotMachActivatedEventArgs(false));
    }
    
    /// <summary>
    /// The base state handling runs first, then the same state index goes to the mission UI.
    /// </summary>
    public override void HandleChangeState(SmUiState_Index stateIdx)
    {
        base.HandleChangeState(stateIdx);
        _missionUiCtrl.HandleChangeState(stateIdx);
    }
    
}

/// <summary>
/// Carries battle UI data through CommandUiData into MoveBattleSceneUiCb. The property has a
/// private setter, so only the constructor sets it.
/// </summary>
public class BattleUiDataArgs : CommandUiArgs
{
    public BattleUiDataArgs(BattleUiData battleUiData)
    {
        _battleUiData = battleUiData;
    }
    
    public BattleUiData _battleUiData { get; private set; }
}
