/*
 * Forwards a click to the linked request row's accept handler.
 */
using UnityEngine;

public class ReqFriendContentsUi_AcceptBtCtrl : UiCtrl {
	
	public ReqFriendContentsUiCtrl	_uiCtrl;
	
	public void OnClick() {
		_uiCtrl.HandleClickAcceptBtEvent();
	}
}
