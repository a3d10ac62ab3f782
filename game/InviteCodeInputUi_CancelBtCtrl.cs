/*
 * Button component that forwards its click to the invite-code popup's cancel handler.
 */
using UnityEngine;

public class InviteCodeInputUi_CancelBtCtrl : UiCtrl
{
    public InviteCodeInputUiCtrl _inviteCodeInputUiCtrl;

    private void OnClick()
    {
        _inviteCodeInputUiCtrl.HandleClickCancelBtEvent();
    }
}
