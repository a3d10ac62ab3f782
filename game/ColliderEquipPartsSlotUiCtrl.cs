/*
 * An equip-parts slot that stores the slot index it was last shown for and, when clicked, sends a
 * click event carrying that index.
 */
using UnityEngine;

public class ColliderEquipPartsSlotUiCtrl : EquipPartsSlotUiCtrl
{
    private int _slotIdx = 0;
    
    public override void ActivateAndUpdateUi(int slotIdx, int equipPartsDbId, PartsSockCv partsSockCv)
    {
        base.ActivateAndUpdateUi(slotIdx, equipPartsDbId, partsSockCv);
        _slotIdx = slotIdx;
    }

    private void OnClick()
    {
        CvEventMgr.SendClickEquipPartsSlotEvent(new CvEventMgr.ClickEquipPartsSlotEventArgs(_slotIdx));
    }
}
