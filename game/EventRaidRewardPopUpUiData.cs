
/// <summary>
/// Carries the raid reward data for a reward pop-up whose UI id the caller chooses.
/// </summary>
public class EventRaidRewardPopUpUiData : PopUpUiData 
{
    public RaidRewardCvData _raidRewardCvData;

    public EventRaidRewardPopUpUiData(UiId uiId, RaidRewardCvData raidRewardCvData) : 
        base(uiId, false)
    {
        _raidRewardCvData = raidRewardCvData;       
    }
}
