/*
 * Left arrow button of the stage select screen, with a stage info controller reference and an NGUI
 * click handler.
 */
using UnityEngine;

/// <summary>
/// 章・面選択画面の左矢印ボタンのUiCtrl
/// </summary>
public class StageSelectUi_LeftArrowBtCtrl : UiCtrl
{
	public StageInfoUiCtrl _stageSelectUiCtrl;

	//============================================================
	// UI
	//============================================================
	private void OnClick()
	{
	}
}
