/*
 * OnClick runs the end handler of the MaterialKaizinCardSelectUiCtrl on the assigned object,
 * sending the chosen materials onward.
 */
using UnityEngine;

public class MaterialKaizinCardSelectUi_EndSelectBtCtrl : UiCtrl
{
    //-------------------------------------------------------------------------
    // public fields.

    public GameObject _materialKaizinCardSelectUi;

    //-------------------------------------------------------------------------
    // private methods.

    private void OnClick()
    {
        _materialKaizinCardSelectUi.GetComponent<MaterialKaizinCardSelectUiCtrl>().HandleClickEndSelectBt();
    }
}
