/*
 * Pairs one entry's DropDownContentsUiData with the DropDownUiCtrl that owns it, so the entry
 * controller it is passed to can reach both its own data and its parent list; DropDownUiCtrl.Init
 * builds one of these per entry.
 */
using UnityEngine;

/// <summary>
/// ドロップダウンコンテンツイニットデータクラス.
/// </summary>
public class DropDownContentsUiInitData : IUiInitData
{
	/// <summary>
	/// ドロップダウンUiコントロールクラス.
	/// </summary>
	public DropDownUiCtrl _dropDownUiCtrl { get; private set; }
	
	/// <summary>
	/// ドロップダウンコンテンツUiデータクラス.
	/// </summary>
	public DropDownContentsUiData _uiData { get; private set;}

	/// <summary>
	/// コンストラクタ.
	/// </summary>
	/// <param name="dropDownUiCtrl">ドロップダウンUiコントロールクラス.</param>
	/// <param name="uiData">ドロップダウンコンテンツUiデータクラス.</param>
	public DropDownContentsUiInitData(DropDownUiCtrl dropDownUiCtrl, DropDownContentsUiData uiData)
	{
		this._dropDownUiCtrl = dropDownUiCtrl;
		this._uiData = uiData;
	}
}
