/// <summary>
/// Carries the costume for the detail pop-up, under a UI id the caller chooses.
/// </summary>
public class  CostumeDetailInfoUiData :  PopUpUiData
{
    public CostumeDataCv _costumeDataCv { get; private set; }

    public  CostumeDetailInfoUiData(UiId uiId, CostumeDataCv costumeDataCv) : 
        base(uiId, false)
    {
        _costumeDataCv = costumeDataCv;
    }
}
