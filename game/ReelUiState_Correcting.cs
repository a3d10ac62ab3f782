/*
 * Marks a reel as correcting; this state adds no behavior of its own.
 */
using UnityEngine;

public class ReelUiState_Correcting : ReelUiState {

	public override void OnEnable() {
		base.OnEnable();
	}
}
