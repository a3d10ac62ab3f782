/*
 * Forwards a button click to ChangePrevBg on the assigned PortraitPathCtrl.
 */
using UnityEngine;

public class ChangePrevBgBtCtrl : MonoBehaviour {
	public PortraitPathCtrl _bgPathCtrl;

	public void OnClick() {
		_bgPathCtrl.ChangePrevBg();
	}
}
