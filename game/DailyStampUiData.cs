/// <summary>
/// Carries the attendance calendar and the attend type (0, 1 or 2 selects an icon and comment) into
/// DailyStampUiCtrl.UpdateUi.
/// </summary>
public class DailyStampUiData 
{
    public Entity.AttendCalendar _attendCalendar;
    public int _playerAttendType;

    public DailyStampUiData(
        Entity.AttendCalendar attendCalendar,
        int playerAttendType)
    {
        _attendCalendar = attendCalendar;
        _playerAttendType = playerAttendType;
    }
}
