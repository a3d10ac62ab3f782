/*
 * Popup data telling MissionMatchSlotInfoUiCtrl which slot machine type's match patterns to show.
 */
using UnityEngine;

public class MissionMatchSlotInfoPopUpUiData : PopUpUiData
{
    public SlotMachType _slotMachType;

    public MissionMatchSlotInfoPopUpUiData(UiId uiId, SlotMachType slotMachType)
        : base(uiId)
    {
        _slotMachType = slotMachType;
    }
}
