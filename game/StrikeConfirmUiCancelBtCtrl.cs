/*
 * Forwards a click on the cancel button to the StrikeConfirmUiCtrl on the assigned popup object,
 * which closes it.
 */
using UnityEngine;

public class StrikeConfirmUiCancelBtCtrl : UiCtrl
{
	public GameObject _confirmUi;
	
	private void OnClick()
	{
		_confirmUi.GetComponent<StrikeConfirmUiCtrl>().HandleClickCancelBt();
	}
}
