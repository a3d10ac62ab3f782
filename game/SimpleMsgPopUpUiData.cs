/*
 * Holds the text for a simple message pop-up, with an optional auto-close flag.
 */
using UnityEngine;

public class SimpleMsgPopUpUiData : PopUpUiData
{
    public string _msg { get; private set; }

    public SimpleMsgPopUpUiData (string msg, bool isCloseAfterDelayTime = false) : base (UiId.PopUpUi_SimpleMsgPopUpUi, isCloseAfterDelayTime) {
        _msg = msg;
    }
}
