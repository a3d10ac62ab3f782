/*
 * Forwards a click on the close button to the linked setup pop-up controller, which closes the
 * pop-up.
 */
using UnityEngine;

public class SetupPopUpUi_CloseBtCtrl : UiCtrl 
{
	//---------------------------------
	// 変数
	//---------------------------------
	public SetupPopUpUiCtrl	_setupPopUpUiCtrl;
	
	//---------------------------------
	// メソッド
	//---------------------------------

	// クリックイベント
	void OnClick()
	{
		// 閉じるボタンのイベント
		_setupPopUpUiCtrl.HandleClickCloseBtEvent();
	}
}
