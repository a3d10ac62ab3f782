/*
 * Forwards a click on this button to the linked stage select controller, which sends the move back
 * to the area select screen.
 */
using UnityEngine;

/// <summary>
/// 戻るボタン
/// </summary>
public class StageSelectUi_BackBtCtrl : UiCtrl
{
	public StageSelectUiCtrl _stageSelectUiCtrl;

	//============================================================
	// UI
	//============================================================
	private void OnClick()
	{
		_stageSelectUiCtrl.HandleClickBackBtEvent();
	}
}
