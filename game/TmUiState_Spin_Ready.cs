/*
 * Uses the base slot-machine spin-ready behaviour with no changes.
 */
using UnityEngine;

public class TmUiState_Spin_Ready : SmUiState_Spin_Ready
{
	public TmUiState_Spin_Ready() : base() {}
}
