/*
 * Marks a reel as spinning; it adds no behavior of its own.
 */
using UnityEngine;

public class ReelUiState_Spinning : ReelUiState {

	public override void OnEnable() {
		base.OnEnable();
	}
}
