/*
 * Sends the invite code label text in a caption message through the plugin's line URL.
 */
using UnityEngine;

public class InviteScene_Line_BtCtrl : InviteScene_BtCtrl
{
	public InviteSceneUi _inviteSceneUi = null;
	void OnClick()
	{
		string lineMsg = CapDbMgr.GetCap("invite_scene_line_body", _inviteSceneUi._inviteCodeLb.text);

		_plugin.SendLine(lineMsg);
	}
}
