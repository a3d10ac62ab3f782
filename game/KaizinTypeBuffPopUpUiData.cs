/// <summary>
/// Opens the team-type bonus pop-up; the false flag is passed unchanged to the base data.
/// </summary>
public class KaizinTypeBuffPopUpUiData : PopUpUiData
{
	public KaizinTypeBuffPopUpUiData ()
		:base(UiId.PopUpUi_KaizinTypeBuff, false)
	{
	}
}
