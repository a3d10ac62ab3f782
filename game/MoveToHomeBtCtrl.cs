/*
 * Button that on click requests a move to the home screen.
 */
using UnityEngine;

public class MoveToHomeBtCtrl : UiCtrl
{
    public MoveToHomeBtCtrl()
    {
    }
    #region Unity Standard Event
    void OnClick()
    {
        CvEventMgr.SendMoveUiEvent(this, new CvEventMgr.MoveUiEventArgs(UiId.HomeUi));
    }
    #endregion
}
