/// <summary>
/// Pop-up data that carries nothing besides the UI id the caller chooses.
/// </summary>
public class  ContactPopUpUiData : PopUpUiData
{
    

    public  ContactPopUpUiData(UiId uiId) : base(uiId, false)
    {
    }
}
