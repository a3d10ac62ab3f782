/*
 * Drives one leader slot in the carousel, which has a selected and a deselected texture and shows
 * only one of them. UpdateAndActivate loads both textures from the leader's database paths and
 * then sets the state. Select and UpdateUi swap the visible texture. A click plays a confirm voice
 * and asks the owning CharSelectUiCtrl to select this slot's index.
 */
using UnityEngine;

/// <summary>
/// キャラ選択UIのリーダー画像UIのコントローラー.
/// </summary>
public class CharSelectUiLeaderUiCtrl : UiCtrl
{
	public int _leaderId; // リーダーID.
		public UITexture _selectedLeaderImageTx; // 選択中のリーダー画像.
		public UITexture _deselectedLeaderImageTx; // 非選択中のリーダー画像.
	public CharSelectUiCtrl _charSelectUi; // キャラ選択UI.

	/// <summary>
	/// Stays -1 until CharSelectUiCtrl.UpdateAndActivate assigns this slot's array position.
	/// </summary>
	public int _uiIndex = -1; // UI番号.

	private bool _isSelected; // このキャラが選択されているかどうかのフラグ.

	#region member function

	public void UpdateAndActivate(bool isSelected)
	{
		Activate();
		
		LeaderDbData leaderData = LeaderDbMgr.Instance.GetLeaderDbData(_leaderId);
		// Both textures load up front, so later selection changes only swap visibility and load
		// nothing.
		SpriteLoader.LoadSprite(_selectedLeaderImageTx, leaderData.charSelectTxPath);
		SpriteLoader.LoadSprite(_deselectedLeaderImageTx, leaderData.charDeselectTxPath);
		Select(isSelected);
	}

	/// <summary>
	/// 選択
	/// </summary>
	/// <param name="isSelected">If set to <c>true</c> is selected.</param>
	public void Select(bool isSelected)
	{
		_isSelected = isSelected;
		UpdateUi();
	}
	
	/// <summary>
	/// UI更新.
	/// </summary>
	public void UpdateUi()
	{
		if(_isSelected)
		{
			NGUITools.SetActive(_selectedLeaderImageTx.gameObject, true);
			NGUITools.SetActive(_deselectedLeaderImageTx.gameObject, false);
		}
		else
		{
			NGUITools.SetActive(_selectedLeaderImageTx.gameObject, false);
			NGUITools.SetActive(_deselectedLeaderImageTx.gameObject, true);
		}
	}
	
	
	/// <summary>
	/// Touches the down event.
	/// </summary>
	public void OnClick()
	{
		ClientViewConst._soundMgrCtrl.PlaySystemVoice ("system_comfirm");
		// The owner ignores this call while _uiIndex is still -1.
		_charSelectUi.GetComponent<CharSelectUiCtrl>().SelectLeaderImage(_uiIndex);
	}

	#endregion
}
