/*
 * Forwards a button click to MissionFailUiCtrl.HandleClickRecoverFromEnergyBtEvent.
 */
using UnityEngine;

public class MissionFailUi_RecoverFromEnergyBtCtrl : MonoBehaviour
{
    public MissionFailUiCtrl _missionFailUiCtrl;

    void OnClick()
    {
        _missionFailUiCtrl.HandleClickRecoverFromEnergyBtEvent();
    }
}
