/*
 * Forwards a click on this button to its slot UI's equip handler.
 */
using UnityEngine;

public class EquipKaizinCardUiEquipBtCtrl : UiCtrl{
	public GameObject _equipKaizinCardUi;

	void OnClick() {
		_equipKaizinCardUi.GetComponent<EquipKaizinCardUiCtrl>().HandleClickEquipBt();
	}
}
