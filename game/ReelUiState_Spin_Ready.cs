/*
 * Marks a reel ready to spin; it adds no behavior of its own.
 */
using UnityEngine;

public class ReelUiState_Spin_Ready : ReelUiState {
	
	public override void OnEnable() {
		base.OnEnable();
	}
}
