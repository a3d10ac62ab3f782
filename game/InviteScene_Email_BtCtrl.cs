/*
 * Sends an invite mail whose body caption includes the invite code shown on the scene UI, through
 * the plugin.
 */
using UnityEngine;

public class InviteScene_Email_BtCtrl : InviteScene_BtCtrl
{
	public InviteSceneUi _inviteSceneUi = null;

	void OnClick()
	{
		string mailSubject = CapDbMgr.GetCap("invite_scene_email_subject");
		string mailBody =  CapDbMgr.GetCap("invite_scene_email_body", _inviteSceneUi._inviteCodeLb.text);

		_plugin.SendMail(mailSubject, mailBody);
	}
}
