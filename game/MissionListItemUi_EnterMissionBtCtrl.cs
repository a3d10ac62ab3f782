/*
 * Forwards an enter-button click to the owning row's HandleClickEnterMissionBt.
 */
using UnityEngine;

public class MissionListItemUi_EnterMissionBtCtrl : MonoBehaviour
{
    public MissionListItemUiCtrl _missionListItemUiCtrl;

    public void OnClick ()
    {
        _missionListItemUiCtrl.HandleClickEnterMissionBt ();
    }
}
