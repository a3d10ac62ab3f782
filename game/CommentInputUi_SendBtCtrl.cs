/// <summary>
/// Forwards a click to the comment pop-up's send handler.
/// </summary>
public class CommentInputUi_SendBtCtrl : UiCtrl
{
    public CommentInputUiCtrl _uiCtrl;

    public void OnClick()
    {
        _uiCtrl.HandleClickSendBtEvent();
    }
}
