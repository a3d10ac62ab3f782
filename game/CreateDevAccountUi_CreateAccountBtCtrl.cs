/*
 * Forwards a click on this button to HandleClickCreateAccountBt of the CreateDevAccountUiCtrl on
 * _createAccountUi.
 */
using UnityEngine;

public class CreateDevAccountUi_CreateAccountBtCtrl : UiCtrl
{
	public GameObject _createAccountUi;

	private void OnClick()
	{
		CreateDevAccountUiCtrl createDevAccountUiCtrl = _createAccountUi.GetComponent<CreateDevAccountUiCtrl>();
		createDevAccountUiCtrl.HandleClickCreateAccountBt();
	}
}
