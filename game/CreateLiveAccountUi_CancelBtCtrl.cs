/*
 * Forwards a click on this button to HandleClickCancelBt of the CreateLiveAccountUiCtrl on
 * _createAccountUi.
 */
using UnityEngine;

public class CreateLiveAccountUi_CancelBtCtrl : UiCtrl {
	
	public GameObject _createAccountUi;
	
	private void OnClick()
	{
		CreateLiveAccountUiCtrl createDevAccountUiCtrl = _createAccountUi.GetComponent<CreateLiveAccountUiCtrl>();
		createDevAccountUiCtrl.HandleClickCancelBt();
	}
}
