/// <summary>
/// Forwards a click to the linked comment row's reply handler.
/// </summary>
public class CommentContentsUi_CommentBtCtrl : UiCtrl {
	
	public CommentContentsUiCtrl	_uiCtrl;
	
	public void OnClick() {
		_uiCtrl.HandleClickCommentBtEvent();
	}
}
