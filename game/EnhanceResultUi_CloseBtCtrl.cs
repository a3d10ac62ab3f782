/*
 * Forwards a close button click to the linked result panel, which then deactivates.
 */
using UnityEngine;

public class EnhanceResultUi_CloseBtCtrl : UiCtrl
{
	public EnhanceResultUiCtrl _enhanceResultUiCtrl;
	
	public void OnClick()
	{
		_enhanceResultUiCtrl.HandleClickCloseBtEvent();
	}
}
