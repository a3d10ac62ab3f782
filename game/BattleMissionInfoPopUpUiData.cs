/// <summary>
/// Carries the mission list item whose mission id the mission info pop-up reads. The pop-up id is
/// fixed.
/// </summary>
public class BattleMissionInfoPopUpUiData : PopUpUiData
{
    public MissionListItemUiData _missionListItemUiData;

    public BattleMissionInfoPopUpUiData(MissionListItemUiData missionListItemUiData)
        : base(UiId.PopUpUi_BattleMissionInfoPopUpUi, false)
    {
        _missionListItemUiData = missionListItemUiData;
    }
}
