/*
 * Uses the tactics-machine spin-ready behaviour with no changes.
 */
using UnityEngine;

public class RmUiState_Spin_Ready : TmUiState_Spin_Ready
{
	public RmUiState_Spin_Ready() : base() {}
}
