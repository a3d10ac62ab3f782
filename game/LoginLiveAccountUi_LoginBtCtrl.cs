/*
 * Button that forwards its click to the LoginLiveAccountUiCtrl on _logInLiveAccountUi to log in
 * with the typed ID and password.
 */
using UnityEngine;

public class LoginLiveAccountUi_LoginBtCtrl : UiCtrl
{
    public GameObject _logInLiveAccountUi;

    //__________________________________________________

    void OnClick()
    {
        _logInLiveAccountUi.GetComponent<LoginLiveAccountUiCtrl>().HandleClickLoginAccountBt();
    }
}
