/*
 * Button that forwards its click to the LogInUiCtrl on _logInUi to start a guest login.
 */
using UnityEngine;

public class LogInUi_CreateGuestBtCtrl : UiCtrl
{
    public GameObject _logInUi;

    //__________________________________________________

    void OnClick()
    {
        _logInUi.GetComponent<LogInUiCtrl>().HandleClickGuestLoginBt();
    }
}
