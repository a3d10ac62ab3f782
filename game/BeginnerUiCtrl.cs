/*
 * Shows the beginner buff text, built from the "beginner_buff" caption with the level, and a
 * description panel that is visible only while the control is held down.
 */
using UnityEngine;

/// <summary>
/// 初心者救済ui
/// </summary>
public class BeginnerUiCtrl : UiCtrl
{
	/// <summary>
	/// description_ui
	/// </summary>
	public GameObject _DescUi;

	/// <summary>
	/// 説明ラベル
	/// </summary>
	public UILabel _DescLb;


	// 初心者バフ詳細表示
	public void ActivateAndUpdateUi(int beginnerLv)
	{
		Activate();

		// 条件に応じて変化する文字を読む
		string descText = CapDbMgr.GetCap("beginner_buff", new object[] {beginnerLv});

		// 実際にUI表示
		_DescLb.text = descText.ToString();
	}


	/// <summary>
	/// Each activation starts with the description hidden, so it shows only after a new press.
	/// </summary>
	public override void Activate()
	{
		base.Activate();
		NGUITools.SetActive(_DescUi, false);
    }


    // ビギナーズランクアップ情報UI
    public void OnPress(bool isPressed)
	{
		bool isActive = NGUITools.GetActive(_DescUi);
		if(isPressed != isActive)
		{
			NGUITools.SetActive(_DescUi, isPressed);
        }
	}
}
