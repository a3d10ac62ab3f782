/*
 * On entering INIT, requests the machine's info and, once the response callback runs, stores the
 * predicted slot pattern id on the state manager. For the Conquest machine the callback also
 * updates the ceiling counts, and for either machine a predicted NoMatchSlot pattern refreshes the
 * UI's random no-match slot list.
 */
using UnityEngine;

public class SmUiState_Init : SmUiState
{
    public override void OnEnable()
    {
        base.OnEnable();

        if(_smUi.GetSmType() == SlotMachType.ConquestMach){
            ClCvEventMgr.SendReqGetInfoEvent_ConquestMachUi(
                delegate(System.EventArgs eventArgs){
                    ClCvEventMgr.ResGetInfoEvent_ConquestMachUiArgs resGetInfoEvent = eventArgs as ClCvEventMgr.ResGetInfoEvent_ConquestMachUiArgs;

                    // This state makes no transition itself; the predicted pattern is only
                    // available after this callback has run.
                    _stateMgr._currentSlotPatternPredicted = resGetInfoEvent._predictedSlotPatterId;

                    // Update Ceiling Count.
                    _stateMgr.UpdateCmCeilingCount(resGetInfoEvent._cmCelingCountList);

                    int predictedSlotPatId = resGetInfoEvent._predictedSlotPatterId;
                    CmSlotPattern slotPat = CmSlotPatternDbMgr.GetCmSlotPattern(predictedSlotPatId);
                    if(slotPat == CmSlotPattern.NoMatchSlot){
                        // Expects the machine UI to be a ConquestMachNewUiCtrl; the as cast gives
                        // null otherwise.
                        ConquestMachNewUiCtrl cmSmUiCtrl = _smUi as ConquestMachNewUiCtrl;
                        cmSmUiCtrl.UpdateNoMatchRandomSlotIdList(resGetInfoEvent._missionDbId);
                    }

                }
            );
        }
        else if(_smUi.GetSmType() == SlotMachType.TacticsMach){
            ClCvEventMgr.SendReqGetInfoEvent_TacticsMachUi(
                delegate(System.EventArgs eventArgs){
                    ClCvEventMgr.ResGetInfoEvent_TacticsMachUiArgs resGetInfoEvent = eventArgs as ClCvEventMgr.ResGetInfoEvent_TacticsMachUiArgs;

                    _stateMgr._currentSlotPatternPredicted = resGetInfoEvent._predictedSlotPatterId;

                    int predictedSlotPatId = resGetInfoEvent._predictedSlotPatterId;
                    // The Tactics branch also classifies the id through the Conquest pattern
                    // table.
                    CmSlotPattern slotPat = CmSlotPatternDbMgr.GetCmSlotPattern(predictedSlotPatId);
                    if(slotPat == CmSlotPattern.NoMatchSlot){
                        TacticsMachUiCtrl cmSmUiCtrl = _smUi as TacticsMachUiCtrl;
                        cmSmUiCtrl.UpdateNoMatchRandomSlotIdList();
                    }
                }
            );
        }
    }
}
