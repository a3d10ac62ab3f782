/*
 * Invite scene button controller that holds a reference to the scene UI.
 */
using UnityEngine;

public class InviteScene_ClipBoardCopy_BtCtrl : InviteScene_BtCtrl
{
	public InviteSceneUi _inviteSceneUi = null;


	void OnClick()
	{
	}
}
