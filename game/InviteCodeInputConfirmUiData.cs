/*
 * Carries the character-select scene controller to the success popup, under that popup's fixed id.
 */
using UnityEngine;

public class InviteCodeInputConfirmUiData : PopUpUiData
{

    public CharSelectSceneUiCtrl _charSelectSceneUiCtrl;

    public InviteCodeInputConfirmUiData(CharSelectSceneUiCtrl charSelectSceneUiCtrl)
        : base(UiId.PopUpUi_InviteCodeInputConfirmUi, false)
    {
        _charSelectSceneUiCtrl = charSelectSceneUiCtrl;
    }
}
