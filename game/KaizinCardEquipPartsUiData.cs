/*
 * Hands child UIs the scene controller that holds the shared selection state.
 */
using UnityEngine;

public class KaizinCardEquipPartsUiData : IUiData {
	public KaizinCardEquipPartsUiData(KaizinCardEquipPartsSceneUiCtrl ownedUiCtrl) {
		_ownedUiCtrl = ownedUiCtrl;
	}
	
	public KaizinCardEquipPartsSceneUiCtrl _ownedUiCtrl { get; private set; }
}
