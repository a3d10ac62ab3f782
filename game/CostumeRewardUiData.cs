/// <summary>
/// Popup data holding the costume to show, under a caller-chosen UiId, with delayed close off.
/// </summary>
public class CostumeRewardUiData : PopUpUiData
{
    #region Property
    public CostumeDataCv _costumeDataCv;
    #endregion

    #region Constructor
    public CostumeRewardUiData(UiId uiId, CostumeDataCv costumeDataCv)
        : base(uiId, false)
    {
        _costumeDataCv = costumeDataCv;
    }

    #endregion
}
