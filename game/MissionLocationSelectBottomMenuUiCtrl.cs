using UnityEngine;

/// <summary>
/// ミッションボトムメニューUiCtrl.
/// </summary>
public class MissionLocationSelectBottomMenuUiCtrl : UiCtrl
{
	public GameObject _menuBtBottomMenuUi = null;							// メニューボタン.
	
	// メンバ関数.
	/// <summary>
	/// 開始.
	/// </summary>
	public override void Activate()
	{
		// Adds nothing to the base start. It stays as an override point for this menu.
		base.Activate ();
	}
}
