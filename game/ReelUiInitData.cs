/*
 * Carries the owning slot machine and the reel's index into ReelUiCtrl.Init.
 */
using UnityEngine;

public class ReelUiInitData : IUiInitData {

	public SlotMachUiCtrl _smUiCtrl;
	public int _index;

	public ReelUiInitData(SlotMachUiCtrl smUiCtrl, int index) {
		_smUiCtrl = smUiCtrl;
		_index = index;
	}
}
