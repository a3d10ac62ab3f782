/*
 * Serves as one item of the page indicator row: UpdateUi shows the selected sprite only for the
 * selected page, and the background sprite stays as it is.
 */
using UnityEngine;

/// <summary>
/// ページインジケーターのアイテムUi
/// </summary>
public class PageIndicatorItemUiCtrl : UiCtrl
{

	//============================================================
	// メンバ定数
	//============================================================
	public UISprite _bgSp;
	public UISprite _selectedSp;


	//============================================================
	// メソッド
	//============================================================

	public void UpdateUi(bool selected)
	{
		NGUITools.SetActive(_selectedSp.gameObject, selected);
	}
}
