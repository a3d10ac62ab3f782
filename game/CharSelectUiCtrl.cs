/*
 * Runs the leader carousel: an array of leader UIs with one selected index. UpdateAndActivate
 * shows the screen and refreshes the details, then gives each leader UI its index and a back
 * reference and activates it as selected or not. The left and right buttons move the index with
 * wraparound, and tapping a leader picks it by index. Each change calls UpdateUi, which toggles
 * the highlights and fills the name, description, type and kaizin type sprite from the selected
 * leader's record. The select button passes the selected leader's id to the scene controller.
 */
using UnityEngine;

/// <summary>
/// キャラ選択UIのコントローラー.
/// </summary>
public class CharSelectUiCtrl : UiCtrl
{
	public GameObject _charSelectSceneUi = null; // キャラ選択シーンUI.
	public GameObject[] _leaderUiList = null; // リーダー画像のUIリスト.
	public GameObject _leaderKaizinTypeSp = null; // リーダー改心タイプ.
	public GameObject _leaderNameLb = null; // リーダー名.
	public GameObject _leaderDescLb = null; // リーダーコメント.
	public UILabel _leaderTypeLb = null; // リーダータイプ
	public UILabel _leaderTypeDescLb = null; // リーダータイプの説明

	/// <summary>
	/// Reset sets it to 0; for a non-empty list the handlers below keep it between 0 and
	/// _leaderUiList.Length - 1.
	/// </summary>
	private int _selectedUiIndex; // 選択されているUIのインデックス.

	#region member function

	public void UpdateAndActivate()
	{
		// 初期化.
		Activate();
		// UpdateUi needs only each leader UI's _leaderId, not the index the loop below assigns.
		UpdateUi();

		for(int leaderUiIndex = 0; leaderUiIndex < _leaderUiList.Length; leaderUiIndex++)
		{
			// Gives each leader UI its position so its own click can call SelectLeaderImage with
			// it; before this, _uiIndex is -1 and such a call is ignored.
			_leaderUiList[leaderUiIndex].GetComponent<CharSelectUiLeaderUiCtrl>()._uiIndex = leaderUiIndex;
			_leaderUiList[leaderUiIndex].GetComponent<CharSelectUiLeaderUiCtrl>()._charSelectUi = this;

			bool isSelected = false;
			if(leaderUiIndex == _selectedUiIndex)
			{
				isSelected = true;
			}
			_leaderUiList[leaderUiIndex].GetComponent<CharSelectUiLeaderUiCtrl>().UpdateAndActivate(isSelected);
		}
	}

	/// <summary>
	/// UIを更新.
	/// </summary>
	public void UpdateUi()
	{
		for(int leaderUiIndex = 0; leaderUiIndex < _leaderUiList.Length; leaderUiIndex++)
		{
			GameObject leaderUi = _leaderUiList[leaderUiIndex];
			if(leaderUiIndex == _selectedUiIndex)
			{
				leaderUi.GetComponent<CharSelectUiLeaderUiCtrl>().Select(true);

				continue;
			}

			leaderUi.GetComponent<CharSelectUiLeaderUiCtrl>().Select(false);
		}

		// Reads the selected entry without a length check, so the array must hold at least one
		// leader UI.
		GameObject selectedLeader = _leaderUiList[_selectedUiIndex];
		long leaderDbId = selectedLeader.GetComponent<CharSelectUiLeaderUiCtrl>()._leaderId;

		LeaderDbData leaderData = LeaderDbMgr.Instance.GetLeaderDbData(leaderDbId);
		KaizinTypeDataDb kaizinTypeDataDb = KaizinTypeDbMgr.Instance.GetKaizinTypeDataDb(leaderData.kaizinTypeId);
		// Hides the type sprite when the leader's kaizin type has no data.
		if (kaizinTypeDataDb != null)
		{
			NGUITools.SetActive(_leaderKaizinTypeSp, true);
			_leaderKaizinTypeSp.GetComponent<UISprite>().spriteName = kaizinTypeDataDb.charSelImageSpName;	
		}
		else
		{
			NGUITools.SetActive(_leaderKaizinTypeSp, false);
		}

		_leaderNameLb.GetComponent<UILabel>().text = CapDbMgr.GetCap(leaderData.nameCapId);
		_leaderDescLb.GetComponent<UILabel>().text = CapDbMgr.GetCap(leaderData.descCapId);
		_leaderTypeLb.text = CapDbMgr.GetCap(leaderData.leaderTypeCapId);
		_leaderTypeDescLb.text = CapDbMgr.GetCap(leaderData.leaderTypeDescCapId);
	}

	/// <summary>
	/// リセット.
	/// </summary>
	public override void Reset()
	{
		base.Reset();

		_selectedUiIndex = 0;
	}

	/// <summary>
	/// 左隣のリーダーを選択ボタンが押された時に呼ばれるコールバック.
	/// </summary>
	public void HandleClickSelectLeftLeaderBt()
	{
		_selectedUiIndex--;

		// Wraps left past the first leader: with 3 leaders, index 0 becomes -1 and then 2.
		if(_selectedUiIndex < 0)
		{
			_selectedUiIndex = _leaderUiList.Length - 1; // 一番インデックス最後になるようにする.
		}

		UpdateUi();
	}

	/// <summary>
	/// 右隣のキャラを選択ボタンが押された時に呼ばれるコールバック.
	/// </summary>
	public void HandleClickSelectRightLeaderBt()
	{
		// With 3 leaders, index 2 becomes 3 here, and the check below resets it to 0.
		_selectedUiIndex++;

		// 最大インデックス以上に到達したので、一番最初のインデックスになるようにする.
		if(_selectedUiIndex >= _leaderUiList.Length)
		{
			_selectedUiIndex = 0; // 一番最初のインデックスにする.
		}

		UpdateUi();
	}

	/// <summary>
	/// リーダーを選択ボタンが押された時に呼ばれるコールバック.
	/// </summary>
	public void HandleClickSelectCharBt()
	{
		GameObject slectedCharUi = _leaderUiList[_selectedUiIndex];
		// The scene controller gets the leader id set on the selected leader UI, not its array
		// index.
		int id = slectedCharUi.GetComponent<CharSelectUiLeaderUiCtrl>()._leaderId;

		_charSelectSceneUi.GetComponent<CharSelectSceneUiCtrl>().HandleClickSelectCharBt(id);
	}

	/// <summary>
	/// 指定のインデックスのリーダー画像を選択する.
	/// </summary>
	public void SelectLeaderImage(int uiIndex)
	{
		// Out-of-range indexes are ignored, such as the -1 a leader UI holds before
		// UpdateAndActivate assigns it.
		if(0 <= uiIndex && uiIndex < _leaderUiList.Length)
		{
			_selectedUiIndex = uiIndex;
			UpdateUi();
		}
	}

	#endregion
}
