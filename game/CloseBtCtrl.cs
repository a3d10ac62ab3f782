/*
 * Forwards a click on this button to the linked popup's close handler.
 */
using UnityEngine;

public class CloseBtCtrl : UiCtrl
{
    public PopUpUiCtrl _popUpUiCtrl;

    #region Base method

    //OnClickイベントを受け取った時には、呼ばれる
    void OnClick()
    {
        _popUpUiCtrl.HandleCloseBtEvent();
    }

    #endregion

}
