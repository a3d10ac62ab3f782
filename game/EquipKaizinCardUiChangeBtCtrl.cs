/*
 * Forwards a click on this button to its slot UI's change handler.
 */
using UnityEngine;

public class EquipKaizinCardUiChangeBtCtrl : UiCtrl {

	public GameObject _equipKaizinCardUi;

	void OnClick() {
		_equipKaizinCardUi.GetComponent<EquipKaizinCardUiCtrl>().HandleClickChangeBt();
	}

}
