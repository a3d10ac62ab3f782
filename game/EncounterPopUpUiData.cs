/// <summary>
/// Shared data for encounter popups: the encountered player's data and a mission id, which is -1
/// when omitted.
/// </summary>
public class EncounterPopUpUiData : PopUpUiData
{
    public EncounterPlayerCvData _cvData;
    public int _missionId;
    
    public EncounterPopUpUiData(UiId uiId, EncounterPlayerCvData cvData, int missionId =-1)
        : base(uiId, false)
    {
        _cvData = cvData;
        _missionId = missionId;
    }
}
