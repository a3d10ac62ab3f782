/// <summary>
/// The close button also calls the cancel handler, so close and cancel act alike.
/// </summary>
public class CommentInputUi_CloseBtCtrl : UiCtrl
{
    public CommentInputUiCtrl _uiCtrl;

    public void OnClick()
    {
        _uiCtrl.HandleClickCancelBtEvent();
    }
}
