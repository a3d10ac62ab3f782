/*
 * Forwards a button click to MissionFailUiCtrl.HandleClickCancelBtEvent.
 */
using UnityEngine;

public class MissionFailUi_CancelBtCtrl : MonoBehaviour
{

    public MissionFailUiCtrl _missionFailUiCtrl;

    void OnClick()
    {
        _missionFailUiCtrl.HandleClickCancelBtEvent();
    }
}
