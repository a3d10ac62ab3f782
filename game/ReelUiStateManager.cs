/*
 * Holds one reel state component per ReelUiState_Index on its GameObject and keeps just one
 * enabled. SetState disables the current state and enables the new one, and enabling runs that
 * state's OnEnable, which is where the states act.
 */
using UnityEngine;
using System.Collections.Generic;

public class ReelUiStateManager : MonoBehaviour {

	private ReelUiCtrl _reelUiCtrl;
	private SlotMachUiCtrl _smUi;
	private Dictionary<ReelUiState_Index, ReelUiState> _stateList;
	/// <summary>
	/// Serialized so the current state shows in the inspector.
	/// </summary>
	[SerializeField]
	private ReelUiState_Index _currentState;
		
	public void Initialize(ReelUiCtrl reelUiCtrl, SlotMachUiCtrl smUi) {
		_reelUiCtrl = reelUiCtrl;
		_smUi = smUi;
		
		// create and initialize states
		_stateList = new Dictionary<ReelUiState_Index, ReelUiState>();
		
		_stateList[ReelUiState_Index.INIT] = gameObject.AddComponent<ReelUiState_Init>();
		_stateList[ReelUiState_Index.SPIN_READY] = gameObject.AddComponent<ReelUiState_Spin_Ready>();
		_stateList[ReelUiState_Index.SPINNING] = gameObject.AddComponent<ReelUiState_Spinning>();
		_stateList[ReelUiState_Index.SPIN_STOPPED] = gameObject.AddComponent<ReelUiState_Spin_Stopped>();
		_stateList[ReelUiState_Index.CORRECTING] = gameObject.AddComponent<ReelUiState_Correcting>();
		_stateList[ReelUiState_Index.CORRECTING_STOPPED] = gameObject.AddComponent<ReelUiState_Correcting_Stopped>();	

		// Each state gets the manager, the reel and the slot machine before any of them is
		// enabled.
		foreach(KeyValuePair<ReelUiState_Index, ReelUiState> s in _stateList) {
			s.Value.Initialize(this, _reelUiCtrl, _smUi);
		}

		SetState(ReelUiState_Index.INIT);
	}					

	public void SetState(ReelUiState_Index stateIdx) {
		// The current state is always disabled first, so setting the same state again reruns its
		// OnEnable.
		_stateList[_currentState].enabled = false;
		_currentState = stateIdx;
		_stateList[_currentState].enabled = true;
	}
}
