/*
 * Menu button that reports the menu click to the machine UI, then queues the mission match-slot
 * info popup tagged with the machine type.
 */
using UnityEngine;

public class SmMenuUi_MatchSlotInfoBtCtrl : UiCtrl
{
    public SlotMachUiCtrl _smUiCtrl;


    // Cb.
    void OnClick()
    {
        _smUiCtrl.HandleClickMenuBtEvent();

        MissionMatchSlotInfoPopUpUiData data = new MissionMatchSlotInfoPopUpUiData(UiId.PopUpUi_MissionMatchSlotInfoUi, _smUiCtrl.GetSmType());
        CvEventMgr.SendActivateQueuedPopUpUiEvent(
            new CvEventMgr.ActivateQueuedPopUpUiEventArgs(data, null)
        );
    }
}
