/// <summary>
/// Plays a confirm sound, then triggers the linked row's delete.
/// </summary>
public class CommentContentsUi_DeleteBtCtrl : UiCtrl {
	
	public CommentContentsUiCtrl	_uiCtrl;
	
	public void OnClick() {
		ClientViewConst._soundMgrCtrl.OneShotPlay("system_comfirm");
		_uiCtrl.HandleClickDeleteBtEvent();
	}
}
