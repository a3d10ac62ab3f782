/*
 * Forwards a click on this button to the strike-target controller's strike handler.
 */
using UnityEngine;

public class StrikeBtCtrl : UiCtrl
{
    public GameObject _strikeTargetUi;

    private void OnClick()
    {
        _strikeTargetUi.GetComponent<StrikeTargetUiCtrl>().HandleClickStrikeBt();
    }
}
