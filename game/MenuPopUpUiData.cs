/// <summary>
/// Menu pop up ui data.
/// </summary>
public class MenuPopUpUiData : PopUpUiData
{
	/// <summary>
	/// The callback argument is accepted but ignored.
	/// </summary>
	public MenuPopUpUiData (CallbackType cb = null) : base (UiId.PopUpUi_MenuPopUpUi, false)
	{
	}
}
