/*
 * On click, moves to the DNA PvP page with no UI data.
 */
using UnityEngine;

public class HomeUiStrikeBtCtrl : UiCtrl
{
	// UI クリック反応ハンドラ
	private void OnClick()
	{
		CvEventMgr.SendMoveUiEvent(this, new CvEventMgr.MoveUiEventArgs(UiId.Pvp_DnaPvpPageUi, null, null));
	}
}
