/*
 * Button component that forwards its click to the invite-code popup's confirm handler, which
 * checks the code.
 */
using UnityEngine;

public class InviteCodeInputUi_ConfirmBtCtrl : UiCtrl
{
    public InviteCodeInputUiCtrl _inviteCodeInputUiCtrl;

    private void OnClick()
    {
        _inviteCodeInputUiCtrl.HandleClickConfirmBtEvent();
    }
}
