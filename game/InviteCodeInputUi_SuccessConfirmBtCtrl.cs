/*
 * Button component that forwards its click to the success popup, which hides the invite button and
 * closes.
 */
using UnityEngine;

public class InviteCodeInputUi_SuccessConfirmBtCtrl : UiCtrl
{
    public InviteCodeInputConfirmUiCtrl _inviteCodeInputComfirmUiCtrl;

    private void OnClick()
    {
        _inviteCodeInputComfirmUiCtrl.HandleClickConfirmBtEvent();
    }
}
