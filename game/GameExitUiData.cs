/// <summary>
/// Pop-up data for the game exit pop-up. It carries no content.
/// </summary>
public class GameExitUiData : PopUpUiData
{
    public GameExitUiData() : base (UiId.PopUpUi_GameExit, false)
    {
    }
}
