/// <summary>
/// Pop-up data for the detail pop-up: it holds the agit to show and passes false to the base
/// constructor.
/// </summary>
public class AgitDetailInfoUiData : PopUpUiData
{
    public AgitDataCv _agitDataCv { get; private set; }

    public AgitDetailInfoUiData(UiId uiId, AgitDataCv agitDataCv)
        : base(uiId, false)
    {
        _agitDataCv = agitDataCv;
    }
}
