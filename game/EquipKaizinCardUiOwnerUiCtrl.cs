/*
 * Lets slot UIs report a click, with their slot index, to their owner.
 */
using UnityEngine;


public abstract class EquipKaizinCardUiOwnerUiCtrl :MonoBehaviour {
	public abstract void HandleClickChangeBt(int equipSlotIndex);
}
