/*
 * Entry work once every reel has stopped: stops the looping sound, runs the Default and
 * MaximumModeEnd gimmick actions, clears the playing-animation flag and sets the single-reel stop
 * button back to SPIN_REEL. In dev mode with frame-rate variation, the target frame rate drops to
 * 30.
 */
using UnityEngine;

public class SmUiState_All_Reel_Stopped : SmUiState
{
    public override void OnEnable()
    {
        base.OnEnable();

        ClientViewConst._soundMgrCtrl.StopLoopEffectSound();

        // Gimmick End Action.
        GimmickManager.instance.DoAction(GimmickAction.Default);
        GimmickManager.instance.DoAction(GimmickAction.MaximumModeEnd);

        _smUi._isPlayingAnim = false;
        // Single Reel Bt State
        _smUi._stopSingleReelBtCtrl.ChangeState(StopSingleReelBtCtrl.State.SPIN_REEL);

        // Target Framerate.
        if(RbDebug._setting._IsDevMode && ClientViewConst._setupData._isFrameRateVariation){
            Application.targetFrameRate = 30;
        }

        // Loop Se Stop.
        ClientViewConst._soundMgrCtrl._effectloopSound.Stop();
        ClientViewConst._soundMgrCtrl._effectloopSound.loop = false;
    }
}
