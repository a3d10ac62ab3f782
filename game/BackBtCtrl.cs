/// <summary>
/// Clicking requests a move to the home UI through the event manager.
/// </summary>
public class BackBtCtrl : UiCtrl
{
    void OnClick()
    {
        CvEventMgr.SendMoveUiEvent(this, new CvEventMgr.MoveUiEventArgs(UiId.HomeUi));
    }
}
