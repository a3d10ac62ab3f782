/*
 * Carries the character-select scene controller to the invite-code popup, whose reply handler
 * stores the accepted code on it.
 */
using UnityEngine;

public class InviteCodeInputUiData : PopUpUiData
{

    public CharSelectSceneUiCtrl _charSelectSceneUiCtrl;

    public InviteCodeInputUiData(CharSelectSceneUiCtrl charSelectSceneUiCtrl)
        : base(UiId.PopUpUi_InviteCodeInputUi, false)
    {
        _charSelectSceneUiCtrl = charSelectSceneUiCtrl;
    }
}
