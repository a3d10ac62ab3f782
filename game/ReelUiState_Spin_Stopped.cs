/*
 * On entering, except on LegendarySmType machines, counts the stop and starts correction for this
 * reel.
 */
using UnityEngine;

public class ReelUiState_Spin_Stopped : ReelUiState {

	public override void OnEnable() {
		base.OnEnable();

		if (_smUi.GetSmType() != SlotMachType.LegendarySmType) {
			_smUi.ProcessStopCount();
			_smUi._reelCorrector.DoReelCorrection(_reelUiCtrl.GetIndex());
		}//if
	}
}
