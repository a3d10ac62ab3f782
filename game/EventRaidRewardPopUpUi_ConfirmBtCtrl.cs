/*
 * Forwards a confirm button click to the raid reward pop-up's confirm handler.
 */
using UnityEngine;

public class EventRaidRewardPopUpUi_ConfirmBtCtrl : MonoBehaviour
{
    public EventRaidRewardPopUpUiCtrl _raidRewardPopUpUiCtrl;

    void OnClick()
    {
        _raidRewardPopUpUiCtrl.HandleClickConfirmBtEvent();
    }
}
