/*
 * Exit button of the slot machine menu: clicks are passed to SlotMachUiCtrl, and Disable greys the
 * button out and stops it taking clicks.
 */
using UnityEngine;

public class SmMenuUi_ExitBtCtrl : UiCtrl
{
    public SlotMachUiCtrl _smUiCtrl;

    // Cb.
    void OnClick()
    {
        _smUiCtrl.HandleClickMenuUiExitBtEvent();
    }

    public void Disable()
    {
        Color color;
        UIWidget[] wgtArray = gameObject.GetComponentsInChildren<UIWidget>(true);
        // Each child widget, inactive ones included, has its RGB halved and its alpha forced to 1,
        // so (1, 0.8, 0.6, 0.5) becomes (0.5, 0.4, 0.3, 1); calling Disable again halves the
        // colours once more.
        foreach(UIWidget wgt in wgtArray){
            color = wgt.color;
            color.r *= 0.5f;
            color.g *= 0.5f;
            color.b *= 0.5f;
            wgt.color = new Color(color.r, color.g, color.b, 1);
        }
        BoxCollider[] boxcolArray = gameObject.GetComponentsInChildren<BoxCollider>(true);
        // Disabling the colliders is what stops the button receiving clicks.
        foreach(BoxCollider boxcol in boxcolArray){
            boxcol.enabled = false;
        }
    }
}
