/*
 * Button that forwards its click to the LoginLiveAccountUiCtrl on _createAccountUi, which resets
 * the form and returns to the parent scene.
 */
using UnityEngine;

public class LoginLiveAccountUi_CancelBtCtrl : UiCtrl
{
    public GameObject _createAccountUi;

    //__________________________________________________

    void OnClick()
    {
        _createAccountUi.GetComponent<LoginLiveAccountUiCtrl>().HandleClickCancelBt();
    }
}
