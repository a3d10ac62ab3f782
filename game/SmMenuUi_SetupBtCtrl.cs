/*
 * Setup button of the menu: reports the menu click, then the setup click, to SlotMachUiCtrl.
 */
using UnityEngine;

public class SmMenuUi_SetupBtCtrl : UiCtrl
{
    public SlotMachUiCtrl _smUiCtrl;


    // Cb.
    void OnClick()
    {
        _smUiCtrl.HandleClickMenuBtEvent();
        _smUiCtrl.HandleClickMenuUiSetupBtEvent();
    }
}
