/*
 * Carries what DropDownUiCtrl.Init needs: the SortUiCtrl that receives the chosen entry, and the
 * entry data list whose order fixes each entry's index.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// ドロップダウンUiイニットデータクラス.
/// </summary>
public class DropDownUiInitData : IUiInitData 
{
	/// <summary>
	/// ソートUiコントロールクラス.
	/// </summary>
	public SortUiCtrl _sortUiCtrl { get; private set; }

	/// <summary>
	/// ドロップダウンコンテンツUiデータクラスのリスト.
	/// </summary>
	public List<DropDownContentsUiData> _uiDataList { get; private set; }

	/// <summary>
	/// コンストラクタ.
	/// </summary>
	/// <param name="sortUiCtrl">ソートUiコントロールクラス.</param>
	/// <param name="uiDataList">ドロップダウンコンテンツUiデータクラスのリスト.</param>
	public DropDownUiInitData(SortUiCtrl sortUiCtrl, List<DropDownContentsUiData> uiDataList)
	{
		this._sortUiCtrl = sortUiCtrl;
		// The list is copied, so later changes to the caller's list do not change the entries that
		// Init builds.
		this._uiDataList = new List<DropDownContentsUiData>(uiDataList);
	}
}
