/*
 * Forwards its click to LogInUiCtrl's live-account handler, which shows the new or old account
 * choice.
 */
using UnityEngine;

public class LogInUi_CreateLiveAccountBtCtrl : UiCtrl
{
    public GameObject _logInUi;

    void OnClick()
    {
        _logInUi.GetComponent<LogInUiCtrl>().HandleClickLiveAccountLoginBt();
    }
}
