using Xunit;

public class BootTests
{
	// The version check's three outcomes: a forced update stops at the update popup, a server down for
	// players (devGroup 0) stops at the maintenance popup, and a developer group passes a down server.
	[Theory]
	[InlineData(true, false, 0, typeof(MsgPopUpUiCtrl), "new version")]
	[InlineData(false, true, 0, typeof(ServerDownMsgPopUpUiCtrl), "maintenance")]
	[InlineData(false, true, 1, typeof(TitleSceneUiCtrl), "")]
	public void VersionCheckDecidesWhetherTheGameStarts(bool forceUpdate, bool serverDown, int devGroup, System.Type shown, string text)
	{
		string reply = "{\"apiVersion\":\"\",\"bundleRev\":1,\"bundleUrl\":\"http://127.0.0.1/\",\"gameServerUrl\":\"http://127.0.0.1:" + Play.Port
			+ "\",\"serverDownUrl\":\"\",\"lostAccountUrl\":\"\",\"isForceUpdate\":" + (forceUpdate ? "true" : "false")
			+ ",\"isServerDown\":" + (serverDown ? "true" : "false") + ",\"devGroup\":" + devGroup + "}";
		using (Play.Serve((path, body) => (200, reply)))
		{
			Play.Reset();
			Play.Boot();
		}
		Assert.Contains(text, Play.Shown(shown).GetComponentInChildren<UILabel>()?.text ?? "");
		Assert.Equal(shown == typeof(TitleSceneUiCtrl), Play.Shown(typeof(TitleSceneUiCtrl)) != null);
	}

	// The version check reports the build's revision (NonBundle/Revision through ClientVer) as clientRev.
	[Fact]
	public void VersionCheckSendsTheRevision()
	{
		string sent = null;
		using (Play.Serve((path, body) => { sent = body; return (404, ""); }))
		{
			Play.Reset();
			Play.Boot(1f);
		}
		string revision = System.IO.File.ReadAllText(System.IO.Path.Combine(Play.Repo, "game/Resources/NonBundle/Revision.txt")).Trim();
		Assert.Equal(revision, JsonFx.Json.JsonReader.Deserialize<Entity.CheckVersionParam>(sent).clientRev.ToString());
	}
}
