/*
 * Runs the client against a handler from Play.Serve that records the body sent to /front/login,
 * answers it with UserNotFound and gives every other path the version reply, then checks which
 * account id reached it.
 */
using Xunit;

// The login screen's developer id: sent lower-cased as id type 2; an empty id asks for one and sends nothing.
public class LoginTests
{
	[Theory]
	[InlineData("", null)]
	[InlineData("MixedCase", "mixedcase")]
	public void DeveloperIdIsSentLowerCased(string typed, string sent)
	{
		Entity.LoginParam login = null;
		Play.Reset();
		using (Play.Serve((path, body) =>
		{
			if (path == "/front/login") login = JsonFx.Json.JsonReader.Deserialize<Entity.LoginParam>(body);
			// Every reply has status 200; the login failure travels only in the JSON error field.
			return (200, path == "/front/login" ? "{\"error\":" + (int)ClientErrorCode.UserNotFound + "}" : Play.VersionReply());
		}))
		{
			Play.Boot();
			UICamera.Tap(Play.Shown<TitleSceneUiCtrl>().gameObject);
			Host.Wait(1f);
			LogInUiCtrl loginUi = Play.Shown<LogInUiCtrl>();
			UICamera.Type(loginUi._accountIdIn, typed);
			loginUi.HandleClickLogInBt();
			Host.Wait(1f);
		}
		// login stays null when nothing was posted to /front/login, which is the empty-id case,
		// where the prompt text from CapDbMgr is expected instead.
		Assert.Equal(sent, login?.accountId);
		if (sent == null) Assert.Equal(CapDbMgr.GetCap("input_account_id"), Play.Shown<MsgPopUpUiCtrl>()._msgLb.text);
		else Assert.Equal(CommonDefine.AccountIdType.Developer, login.idType);
	}
}
