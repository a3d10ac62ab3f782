using UnityEngine;

public class AgitRewardUiData : PopUpUiData
{
    public AgitDataCv _agitDataCv;
    public AgitRewardUiData(UiId uiId,AgitDataCv agitDataCv) : base(uiId, false)
    {
        _agitDataCv = agitDataCv;
    }
}
