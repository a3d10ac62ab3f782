using UnityEngine;
using System;

/// <summary>
/// Counts down to start + duration in server time, as hours:minutes:seconds.
/// </summary>
public class RemainingTimeUiCtrl : UiCtrl
{
    public UILabel _remainingTimeLb;

    private DateTime _endDateTime = DateTime.MinValue;

    public void UpdateUi(DateTime startDateTime, TimeSpan durationTimeSpan)
    {
        _endDateTime = startDateTime + durationTimeSpan;

        UpdateRemainingTimeLb();
    }

    protected override void UpdateUiPerTick()
    {
        base.UpdateUiPerTick();

        UpdateRemainingTimeLb();
    }

    private void UpdateRemainingTimeLb()
    {
        // Once the end has passed the countdown stays at zero.
        TimeSpan remainingTimeSpan = TimeSpan.Zero;
        DateTime curDateTime = TimeMgr.GetCurServerDateTime();
        if (_endDateTime > curDateTime)
        {
            remainingTimeSpan = _endDateTime.Subtract(curDateTime);
        }

        _remainingTimeLb.text = string.Format("{0:00}:{1:00}:{2:00}", (int)remainingTimeSpan.TotalHours, remainingTimeSpan.Minutes, remainingTimeSpan.Seconds);
    }
}
