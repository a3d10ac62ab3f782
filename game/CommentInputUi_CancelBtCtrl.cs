/// <summary>
/// Forwards a click to the comment pop-up's cancel handler, which closes it.
/// </summary>
public class CommentInputUi_CancelBtCtrl : UiCtrl
{
    public CommentInputUiCtrl _uiCtrl;

    public void OnClick()
    {
        _uiCtrl.HandleClickCancelBtEvent();
    }
}
