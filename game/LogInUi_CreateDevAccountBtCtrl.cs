/*
 * Button that forwards its NGUI click to the LogInUiCtrl on _logInUi to start dev account
 * creation.
 */
using UnityEngine;

public class LogInUi_CreateDevAccountBtCtrl : UiCtrl
{
    public GameObject _logInUi;

    //__________________________________________________

    void OnClick()
    {
        _logInUi.GetComponent<LogInUiCtrl>().HandleClickCreateDevAccountBt();
    }
}
