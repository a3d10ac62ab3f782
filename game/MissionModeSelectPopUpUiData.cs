/// <summary>
/// Carries the mission id, the highest cleared level that decides which modes unlock, and the list
/// item whose EnterMission runs on confirm.
/// </summary>
public class MissionModeSelectPopUpUiData : PopUpUiData
{
    public MissionListItemUiCtrl _missionListItemUiCtrl;

	public int _missionId;
	public int _clearedMissionLv;

	/////////////////////////////////////////////////
	// Init

	public MissionModeSelectPopUpUiData(UiId uiId, MissionListItemUiCtrl missionListItemUiCtrl, int missionId, int clearedMissionLv) : base(uiId)
	{
        _missionListItemUiCtrl = missionListItemUiCtrl;
        
		_missionId = missionId;
		_clearedMissionLv = clearedMissionLv;
	}
}
