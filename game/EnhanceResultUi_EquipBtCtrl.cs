/*
 * On click, asks for a move to the deck management scene with its deck editing sub-panel open.
 */
using UnityEngine;

public class EnhanceResultUi_EquipBtCtrl : UiCtrl
{
	void OnClick()
	{
		CvEventMgr.SendMoveUiEvent(this, new CvEventMgr.MoveUiEventArgs(UiId.DeckManageSceneUi, new DeckManageUiData(UiId.DeckManage_SubEditDeckUi), null));
	}
}
