/*
 * Carries the message, the button descriptions and an optional one-argument callback for the
 * buttons pop-up. The list is copied, so later changes by the caller don't reach it.
 */
using System.Collections.Generic;

public class ButtonsPopUpUiData : PopUpUiData
{
    public string _msg;
    public List<ButtonContentsUiData> _uiDataList { get; private set; }
    public CallbackTypeArg1 _cb;

    public ButtonsPopUpUiData(string msg, List<ButtonContentsUiData> uiDataList, CallbackTypeArg1 cb = null) :
        base(UiId.PopUpUi_ButtonsPopUpUi, false)
    {
        _msg = msg;
        _uiDataList = new List<ButtonContentsUiData>(uiDataList);
        _cb = cb;
    }
}
