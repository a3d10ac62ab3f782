/*
 * On entering, reports this reel's index to the slot machine as corrected.
 */
using UnityEngine;

public class ReelUiState_Correcting_Stopped : ReelUiState {

	public override void OnEnable() {
		base.OnEnable();
		_smUi.GetStateMgr().HandleReelCorrectStopped(_reelUiCtrl.GetIndex());
	}//OnEnable
}
