/*
 * Takes an invite code typed by the player, decodes it locally, then asks the server whether it
 * exists. A code that fails to decode shows an error in the notice label and sends no request. The
 * server's answer either stores the code on the character-select scene and swaps this popup for
 * the success popup, or shows an error caption chosen by the error number.
 */
using System;

using UnityEngine;


public class InviteCodeInputUiCtrl : PopUpUiCtrl
{
    public UIInput _codeIn;
    public UILabel _noticeLb;

    private InviteCodeInputUiData _uiData;

    /// <summary>
    /// Holds the decoded code between the request and its reply, so the reply handler stores the
    /// value that was actually sent.
    /// </summary>
    private long _code = -1;

    private void Awake()
    {
        AwakeUi(UiId.PopUpUi_InviteCodeInputUi);
    }

    public override void Init()
    {
        base.Init();

        // Caps typing at the configured invite-code length.
        _codeIn.maxChars = ClientViewConst._data.MaxInviteCodeLetterCount;
    }

    public override void ActivateAndUpdateUi(PopUpUiData uiData, CallbackType deactivateCb)
    {
        base.ActivateAndUpdateUi(uiData, deactivateCb);

        _uiData = uiData as InviteCodeInputUiData;
        UpdateUi(_uiData);
    }

    public void UpdateUi(InviteCodeInputUiData uiData)
    {
        // The prompt caption is shown as the input field's placeholder, so the field itself starts
        // empty.
        _codeIn.defaultText = CapDbMgr.GetCap("invite_code_input_msg");
        _codeIn.text = string.Empty;
    }

    public override void Reset()
    {
        base.Reset();

        _codeIn.text = string.Empty;
    }

    protected override void HandleEscapeKeyEvent()
    {
        base.HandleEscapeKeyEvent();
        Deactivate();
    }

    public void HandleClickCancelBtEvent()
    {
        Deactivate();
    }

    public void HandleClickConfirmBtEvent()
    {
        // A result of -1 from the decoder marks text that is not a valid code.
        _code = ClientViewFunc.decodeInviteCode(_codeIn.text);
        if (_code == -1)
        {
            _noticeLb.text = CapDbMgr.GetCap("invite_code_error");
            return;
        }

        ClCvEventMgr.SendReqCheckInviteCodeEvent(
                new ClCvEventMgr.ReqCheckInviteCodeEventArgs(_code),
                new EventHandlerWithArgs(HandleResCheckInviteCodeEvent));
    }

    private void OpenSuccessPopUp()
    {
        InviteCodeInputConfirmUiData popUpUiData = new InviteCodeInputConfirmUiData(_uiData._charSelectSceneUiCtrl);
        CvEventMgr.ActivatePopUpEventArgs eventArgs = new CvEventMgr.ActivatePopUpEventArgs(popUpUiData);
        CvEventMgr.SendActivatePopUpEvent(eventArgs);
    }

    public void OnInput()
    {
    }

    private void HandleResCheckInviteCodeEvent(System.EventArgs eventArgs)
    {
        var check = eventArgs as ClCvEventMgr.ResCheckInviteCodeEventArgs;
        // Error 0 means success. Errors 1 and 2 have their own captions and any other value gets
        // the generic one, e.g. 2 shows "not_exist_invite_code".
        if (check._error == 0)
        {
            // The code is saved before the popup closes. The success popup gets the same scene
            // controller so that it can hide the invite button.
            _uiData._charSelectSceneUiCtrl._inviteCode = _code;
            Deactivate();
            OpenSuccessPopUp();
        }
        else
        {
            string capId;
            if (check._error == 1)
            {
                capId = "empty_invite_code";
            }
            else if (check._error == 2)
            {
                capId = "not_exist_invite_code";
            }
            else
            {
                capId = "error";
            }

            _noticeLb.text = CapDbMgr.GetCap(capId);
        }
    }
}
