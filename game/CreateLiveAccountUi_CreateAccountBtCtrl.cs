/*
 * Forwards a click on this button to HandleClickCreateAccountBt of the CreateLiveAccountUiCtrl on
 * _createAccountUi.
 */
using UnityEngine;

public class CreateLiveAccountUi_CreateAccountBtCtrl : UiCtrl
{
	public GameObject _createAccountUi;
	
	private void OnClick()
	{
		CreateLiveAccountUiCtrl createLiveAccountUiCtrl = _createAccountUi.GetComponent<CreateLiveAccountUiCtrl>();
		createLiveAccountUiCtrl.HandleClickCreateAccountBt();
	}
}
