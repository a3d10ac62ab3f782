/*
 * Shows how many secret mission entries remain today, as a label and a gauge, and shows a
 * countdown label. Init starts HandleTimeInterval at once and repeats it every second. UpdateUi is
 * called from outside with a count and reads the entry counts from the client controller.
 */
using UnityEngine;

/// <summary>
/// 極秘指令の残数UI
/// </summary>
public class SecretTicketCountUiCtrl : UiCtrl
{
	public UILabel _secretTickCountLb;
	public UILabel _RemainingTime;
	public UILabel _AllOutAttackImpossible;
	public UISlider _secretTickCountGage; // 進捗ゲージ


	public override void Init(IUiInitData initData = null)
	{
		base.Init(initData);
		InvokeRepeating("HandleTimeInterval", 0f, 1f);
	}


	// 残り時間表示
	private void HandleTimeInterval()
	{
		// あと何時間何分で0時(日付変更)と
		// 情報取得
		System.DateTime curDateTime = TimeMgr.GetCurServerDateTime();				// サーバ時刻
		System.DateTime nationDateTime = TimeMgr.GetNationDateTime(curDateTime);	// 国の時刻
		// The target is 23:59:00 on the national date and is compared with the national time.
		System.DateTime targetDateTime = new System.DateTime(nationDateTime.Year, nationDateTime.Month, nationDateTime.Day, 23, 59, 0);
		// 時間取得
		System.TimeSpan timeSpan = targetDateTime - nationDateTime;

		// 文字表示変動
		string timeSpanText = CapDbMgr.GetCap("time", new object[] { timeSpan.Hours, timeSpan.Minutes, timeSpan.Seconds });

		// 実際にUI表示
		_RemainingTime.text = timeSpanText.ToString();
	}


	public void UpdateUi(int secretTickCount)
	{
		_secretTickCountLb.text = secretTickCount.ToString();

		int curEnterSecretCount = 0;
		int dailyEnterSecretCount = 0;
		ClCvCommonInterface.Instance._clCtrl.GetBattleMissionEnterCountInfo(ref curEnterSecretCount, ref dailyEnterSecretCount);
		int remainCount = dailyEnterSecretCount - curEnterSecretCount;
		// The count is clamped, so more entries than the daily limit still show 0 remaining and an
		// empty gauge.
		if(remainCount < 0)
		{
			remainCount = 0;
		}

		// Example: a daily limit of 5 with 2 entered gives 3 remaining and a gauge value of 0.6.
		_secretTickCountGage.sliderValue = (float)remainCount / (float)dailyEnterSecretCount;

		_secretTickCountLb.text = CapDbMgr.GetCap("string_slash_string_no_space", new object[] { remainCount, dailyEnterSecretCount});
        _AllOutAttackImpossible.text = CapDbMgr.GetCap("all_out_attack_impossible");
    }
}
