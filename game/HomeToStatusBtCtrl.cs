/*
 * Forwards a click on this button to the home UI's status button handler.
 */
using UnityEngine;

public class HomeToStatusBtCtrl : UiCtrl
{
	public GameObject 	 	_homeUi;
	
	// UI クリック反応ハンドラ
	private void OnClick()
	{
		_homeUi.GetComponent<HomeUiCtrl>().HandleClickStatusBt();
	}
}
