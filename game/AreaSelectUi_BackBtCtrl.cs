/*
 * Click handler that sends a move event to the home UI.
 */
using UnityEngine;

public class AreaSelectUi_BackBtCtrl : UiCtrl
{
	private void OnClick()
	{
		CvEventMgr.SendMoveUiEvent(this, new CvEventMgr.MoveUiEventArgs(UiId.HomeUi, null, null));
	}
}
