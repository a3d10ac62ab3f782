/// <summary>
/// Forwards a click to the linked request row's refuse handler.
/// </summary>
public class ReqFriendContentsUi_RefuseBtCtrl : UiCtrl {
	
	public ReqFriendContentsUiCtrl	_uiCtrl;
	
	public void OnClick() {
		_uiCtrl.HandleClickRefuseBtEvent();
	}
}
