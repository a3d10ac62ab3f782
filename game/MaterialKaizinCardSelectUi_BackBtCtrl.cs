/*
 * OnClick sends the shared back event with null arguments.
 */
using UnityEngine;

public class MaterialKaizinCardSelectUi_BackBtCtrl : UiCtrl
{
    //-------------------------------------------------------------------------
    // private methods.

    private void OnClick()
    {
        CvEventMgr.SendClickBackBtEvent(null);
    }
}
