/// <summary>
/// Encounter popup data for a friend, fixed to the friend popup id and carrying a mission id.
/// </summary>
public class EncounterFriendPopUpUiData : EncounterPopUpUiData
{
    public EncounterFriendPopUpUiData(EncounterPlayerCvData cvData, int missionid)
        : base(UiId.PopUpUi_EncounterFriendPopUpUi, cvData, missionid) {}
}
