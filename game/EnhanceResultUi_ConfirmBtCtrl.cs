/*
 * Forwards a confirm button click to the linked result panel's confirm handler.
 */
using UnityEngine;

public class EnhanceResultUi_ConfirmBtCtrl : UiCtrl
{
	public EnhanceResultUiCtrl _enhanceResultUiCtrl;
	
	void OnClick()
	{
		_enhanceResultUiCtrl.HandleClickConfirmBt();
	}
}
