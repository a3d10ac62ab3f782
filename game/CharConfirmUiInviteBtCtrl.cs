/*
 * Opens the invite code input popup on click, handing it the CharSelectSceneUiCtrl reached through
 * the linked confirmation controller's scene UI reference.
 */
using UnityEngine;

/// <summary>
/// 招待コード入力Popup
/// </summary>
public class CharConfirmUiInviteBtCtrl:UiCtrl
{
	public CharConfirmUiCtrl _charConfirmUiCtrl = null;

	void OnClick()
	{
		var data = new InviteCodeInputUiData(_charConfirmUiCtrl._charSelectSceneUi.GetComponent<CharSelectSceneUiCtrl>());
		var ev = new CvEventMgr.ActivatePopUpEventArgs(data);
		CvEventMgr.SendActivatePopUpEvent(ev);
	}
}
