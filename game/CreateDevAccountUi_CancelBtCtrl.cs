/*
 * Forwards a click on this button to HandleClicCancelBt of the CreateDevAccountUiCtrl on
 * _createAccountUi.
 */
using UnityEngine;

public class CreateDevAccountUi_CancelBtCtrl : UiCtrl
{
	public GameObject _createAccountUi;
	
	private void OnClick()
	{
		CreateDevAccountUiCtrl createDevAccountUiCtrl = _createAccountUi.GetComponent<CreateDevAccountUiCtrl>();
		createDevAccountUiCtrl.HandleClicCancelBt();
	}
}
