using UnityEngine;

/// <summary>
/// ミッションボトムメニューUiCtrl.
/// </summary>
public class MissionBottomMenuUiCtrl : UiCtrl
{
	public GameObject _menuBtBottomMenuUi = null;							// メニューボタン.
	public GameObject _retreatBt = null;									// リタイヤボタン.
	public GameObject _leverBt = null;										// レバーボタン.
	
	// メンバ関数.
	/// <summary>
	/// 開始.
	/// </summary>
	public override void Activate()
	{
		base.Activate ();
	}
	
	/// <summary>
	/// メニューボタンを操作可能にすべきかどうか.
	/// </summary>
	/// <param name="isEnabled">If set to <c>true</c> is enabled.</param>
	public void EnableBt( bool isEnabled )
	{
		// Only the retire and lever buttons are toggled. The menu button field is left as it is.
		_retreatBt.GetComponent<UIButton>().isEnabled = isEnabled;
		_leverBt.GetComponent<UIButton>().isEnabled = isEnabled;
	}
	
	/// <summary>
	/// メニューボタンを操作可能にすべきかどうか.
	/// </summary>
	/// <param name="isEnabled">If set to <c>true</c> is enabled.</param>
	public void EnableMenuBt( bool isEnabled )
	{
	}
}
