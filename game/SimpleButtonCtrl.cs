using UnityEngine;

/// <summary>
/// ボタンコントローラ.
/// </summary>
public class SimpleButtonCtrl : UiCtrl
{
	/// <summary>
	/// この UI を所有している UI コントローラ.呼び出し元に返却したいイベントがある場合Send.
	/// </summary>
	public UiCtrl _ownerlUiCtrl;
	/// <summary>
	/// OnClick時にこのクリック処理を不活化する場合チェック
	/// </summary>
	public bool _disabledAfterOnClick;

	/// <summary>
	/// SimpleButtonが持つテキスト部分のUiLabelを取得する。
	/// StandardButtonとLargeButtonに対応。
	/// </summary>
	/// <returns>The label.</returns>
	public UILabel GetLabel()
	{
		UILabel label = GetComponent<UILabel>();
		if(label == null)
		{
			label = GetComponentInChildren<UILabel>();
		}
		return label;
	}


	/// <summary>
	/// Called by NGUI on click. A disabled component ignores the click, so setting enabled to false
	/// below makes the button one-shot.
	/// </summary>
	private void OnClick()
	{
		// 非アクティブ時の挙動を明確化するために、処理し無い。
		if(!this.enabled)
		{
			return;
		}
		if(_ownerlUiCtrl != null)
		{
			// The owner learns which button was pressed from the instance passed in, and this
			// happens before any self-disable.
			_ownerlUiCtrl.DefaultButtonHandler( this);
		}
		if(_disabledAfterOnClick)
		{
			this.enabled = false;
		}
	}
}
