/// <summary>
/// Parameterless popup data opening the raid list popup with delayed close off.
/// </summary>
public class RaidListPopUpUiData : PopUpUiData
{
    #region Constructor
    public RaidListPopUpUiData()
        : base(UiId.PopUpUi_MissionRaidListPopUpUi, false)
    {
    }
    #endregion
}
