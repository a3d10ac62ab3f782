/*
 * Builds the SMS invite caption with the scene's invite code and sends it through the plugin.
 */
using UnityEngine;

public class InviteScene_SMS_BtCtrl : InviteScene_BtCtrl
{
	public InviteSceneUi _inviteSceneUi = null;

	void OnClick()
	{
		string messageStr = CapDbMgr.GetCap("invite_scene_sms_text", _inviteSceneUi._inviteCodeLb.text);
		_plugin.SendSMS(messageStr);
	}
}
