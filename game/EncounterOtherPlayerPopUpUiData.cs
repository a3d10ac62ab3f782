/// <summary>
/// Encounter popup data for a player who is not a friend, fixed to its popup id; the mission id
/// keeps its default of -1.
/// </summary>
public class EncounterOtherPlayerPopUpUiData : EncounterPopUpUiData
{
    public EncounterOtherPlayerPopUpUiData(EncounterPlayerCvData cvData)
        : base(UiId.PopUpUi_EncounterOtherPlayerPopUpUi, cvData) {}
}
