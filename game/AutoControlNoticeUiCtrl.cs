/*
 * Shows a notice built from the "auto_control_notice" caption with the auto control level filled
 * in, then hides itself through a delayed Deactivate call after _DisplayTime seconds.
 */
using UnityEngine;

/// <summary>
/// 自動操縦開始できない理由UI
/// </summary>
public class AutoControlNoticeUiCtrl : UiCtrl
{
	public UILabel _DescLb;
	public int _DisplayTime;


	// 自動操縦開始できない理由表示
	public void ActivateAndUpdateUi(int autoControlLv)
	{
		Activate();

		// 条件に応じて変化する文字を読む
		string descText = CapDbMgr.GetCap("auto_control_notice", new object[] { autoControlLv});

		// 実際にUI表示
		_DescLb.text = descText.ToString();

		// _DisplayTime秒後にDeactivate
		Invoke("Deactivate", _DisplayTime);
	}


	public override void Deactivate()
	{
		base.Deactivate();
	}
}
