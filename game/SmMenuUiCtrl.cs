/*
 * Slot machine menu panel: OnClick closes it, and on the Tactics machine Activate greys out the
 * exit button while a tutorial is under way. Initialize must run before Activate, which reads the
 * machine type.
 */
using UnityEngine;

public class SmMenuUiCtrl : UiCtrl
{
    SlotMachUiCtrl _smUiCtrl;

    public void Initialize(SlotMachUiCtrl smUiCtrl)
    {
        _smUiCtrl = smUiCtrl;
    }

    public override void Activate()
    {
        base.Activate();

        // Exit Button Ctrl.
        if(_smUiCtrl.GetSmType() == SlotMachType.TacticsMach){
            SceneEventUiNewCtrl sceneEvtUiCtrl = GetSceneEventUiCtrl();
            
            SceneEventResDbData startSceneEvtResDbData = SceneEventResDbMgr.Instance.GetSceneEventResDb(sceneEvtUiCtrl._dualTutoBattleEnterResId);
            SceneEventResDbData lastSceneEvtResDbData = SceneEventResDbMgr.Instance.GetSceneEventResDb(sceneEvtUiCtrl._dualTutoLastResId);
            // Under way means the start scene event is cleared but neither the last tutorial event
            // nor "scene_evt_0_1_10" is; outside that window the exit button is left as it is.
            if(ClCvCommonInterface.Instance._clCtrl.IsClearedSceneEvent(startSceneEvtResDbData.sceneEventKey) &&
               !ClCvCommonInterface.Instance._clCtrl.IsClearedSceneEvent(lastSceneEvtResDbData.sceneEventKey) &&
               !ClCvCommonInterface.Instance._clCtrl.IsClearedSceneEvent("scene_evt_0_1_10")){
                SmMenuUi_ExitBtCtrl exitBtCtrl = GetComponentInChildren<SmMenuUi_ExitBtCtrl>();
                exitBtCtrl.Disable();
            }
        }
    }



    // Cb.
    void OnClick()
    {
        // Decide Mode Ui Goto CloseState.
        Deactivate();
    }
}
