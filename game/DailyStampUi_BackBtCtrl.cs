/*
 * On click, forwards a close request to the linked daily stamp panel if one is assigned.
 */
using UnityEngine;

public class DailyStampUi_BackBtCtrl : UiCtrl
{
    public DailyStampUiCtrl _dailyStampUiCtrl;

    void OnClick()
    {
        if (_dailyStampUiCtrl)
        {
            _dailyStampUiCtrl.HandleCloseBt();
        }
    }
}
