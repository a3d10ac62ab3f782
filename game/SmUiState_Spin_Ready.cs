/*
 * On entering SPIN_READY, switches each reel's own state manager to SPIN_READY; every object in
 * _reelUiList must carry a ReelUiCtrl.
 */
using UnityEngine;

public class SmUiState_Spin_Ready : SmUiState
{
    public override void OnEnable()
    {
        base.OnEnable();

        // Reel.
        foreach(GameObject reelObj in _smUi._reelUiList){
            ReelUiCtrl reelUiCtrl = reelObj.GetComponent<ReelUiCtrl>();
            reelUiCtrl._stateMgr.SetState(ReelUiState_Index.SPIN_READY);
        }
    }
}
