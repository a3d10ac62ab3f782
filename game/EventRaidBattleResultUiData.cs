/// <summary>
/// Wraps the event raid battle result for the result pop-up under its fixed UI id.
/// </summary>
public class EventRaidBattleResultUiData : PopUpUiData
{
    public EventRaidBattleResultData _raidBattleResultData;

    public EventRaidBattleResultUiData(EventRaidBattleResultData raidBattleResultData) :
        base(UiId.PopUpUi_EventRaidBattleResultUi, false)
    {
        _raidBattleResultData = raidBattleResultData;
    }
}
