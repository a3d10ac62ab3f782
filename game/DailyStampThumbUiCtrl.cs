/*
 * Holds a reward icon's type, file name and path, plus the per-day thumbnail widgets that
 * DailyStampUiCtrl sets directly.
 */
using UnityEngine;

public class AttendRewardIconData
{
    public int rewardType;
    public string filename;
    public string path;
}

public class DailyStampThumbUiCtrl : UiCtrl
{
    public UILabel _dayLb;
    public UITexture _rewardIconTx;
    public UISprite _stampSp;
    public UISprite _iconBorderSp;

    public void UpdateUi()
    {
    }
}
