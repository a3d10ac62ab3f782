/*
 * Carries the MissionUiCtrl and mission level to the popup opened with the given UiId.
 */
using UnityEngine;

public class MissionFailUiData : PopUpUiData
{
    public MissionUiCtrl _missionUiCtrl;
    public int _missionLv;

    public MissionFailUiData(UiId uiId, MissionUiCtrl missionUiCtrl, int missionLv)
        : base(uiId)
    {
        _missionUiCtrl = missionUiCtrl;
        _missionLv = missionLv;
    }
}
