/*
 * Button that forwards its click to LogInUiCtrl to log in with the typed account ID.
 */
using UnityEngine;

public class LogInUi_LogInBtCtrl : UiCtrl
{
    public GameObject _logInUi;

    //__________________________________________________

    void OnClick()
    {
        _logInUi.GetComponent<LogInUiCtrl>().HandleClickLogInBt();
    }
}
