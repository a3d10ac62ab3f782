/*
 * Base for each reel state component; Awake disables it so that it runs only when the manager
 * enables it, and OnEnable is the hook subclasses use.
 */
using UnityEngine;

public class ReelUiState : MonoBehaviour {

	protected ReelUiStateManager _stateMgr;
	protected ReelUiCtrl _reelUiCtrl;
	protected SlotMachUiCtrl _smUi;

	
	void Awake() {
		enabled = false;
	}
	
	public void Initialize(ReelUiStateManager stateMgr, ReelUiCtrl reelUiCtrl, SlotMachUiCtrl smUi) {
		_stateMgr = stateMgr;
		_reelUiCtrl = reelUiCtrl;
		_smUi = smUi;
	}

	public virtual void OnEnable() {

	}
}
