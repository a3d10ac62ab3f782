/*
 * Forwards a button click to ChangeNextBg on the assigned PortraitPathCtrl.
 */
using UnityEngine;

public class ChangeNextBgBtCtrl : MonoBehaviour {
	public PortraitPathCtrl _bgPathCtrl;

	public void OnClick() {
		_bgPathCtrl.ChangeNextBg();
	}
}
