/*
 * Forwards its click to the same LogInUiCtrl handler as the create live-account button.
 */
using UnityEngine;

public class LogInUi_LiveLogInBtCtrl : UiCtrl
{
    public GameObject _logInUi;
    //──────────────────────────────────────────────

    void OnClick()
    {
        _logInUi.GetComponent<LogInUiCtrl>().HandleClickLiveAccountLoginBt();
    }
}
