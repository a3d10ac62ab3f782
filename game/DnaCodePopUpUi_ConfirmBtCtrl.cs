/*
 * Button component that forwards its click to the linked Dna code popup's confirm handler, which
 * closes that popup.
 */
using UnityEngine;

public class DnaCodePopUpUi_ConfirmBtCtrl : UiCtrl
{
    public DnaCodePopUpUiCtrl _dnaCodePopUpUiCtrl;
    #region Base method
    /// <summary>
    /// OnClickイベントを受け取った時には呼ばれる
    /// </summary>
    void OnClick()
    {
        _dnaCodePopUpUiCtrl.HandleClickConfirmBtEvent();
    }
    #endregion
}
