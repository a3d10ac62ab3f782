using Xunit;

// The start job as a new player plays it through the host: title, guest login (the server knows no such
// account, so the client creates one), intro, leader and name, Home; then the app again, straight to Home.
public class StartJobTests
{
	[Fact]
	public void NewGuestReachesHomeAndComesBackWithTheSavedAccount()
	{
		Play.Reset();
		GameServer.Start(Play.Port);
		try
		{
			Play.Boot();
			foreach (string line in new[] { "tap TitleSceneUi", "wait 2", "send LogInUi HandleClickGuestLoginBt", "wait 3",
				"send _charSelectUi HandleClickSelectCharBt", "type _playerNameIn Hero", "send _charConfirmUi HandleClickCharConfirmUiConfirmBt", "wait 4" })
				Host.Command(line);

			TopMenuUiCtrl top = Play.Shown<TopMenuUiCtrl>();
			Assert.NotNull(Play.Shown<HomeUiCtrl>());
			Assert.Equal("1", top._lvLb.GetComponent<UILabel>().text);
			Assert.Equal("1000", top._moneyLb.GetComponent<UILabel>().text);
			Assert.Equal("Hero", ClCvCommonInterface.Instance._clCtrl._clientLogic._player._name);

			Host.Command("restart");
			Host.Command("tap TitleSceneUi");
			Host.Command("wait 4");
			Assert.NotNull(Play.Shown<HomeUiCtrl>());
			Assert.Null(Play.Shown<CharSelectSceneUiCtrl>());
		}
		finally
		{
			GameServer.Stop();
		}
	}
}
