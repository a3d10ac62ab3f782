using Xunit;

// The title's tap: a saved account logs in directly; one the server refuses is forgotten.
public class TitleTests
{
	[Fact]
	public void RefusedSavedAccountIsClearedAndLoginScreenShown()
	{
		Play.Reset();
		SaveMgr.SaveAccountType(0);
		SaveMgr.SaveAccountId("gone-account");
		GameServer.Start(Play.Port);
		try
		{
			Play.Boot();
			UICamera.Tap(Play.Shown<TitleSceneUiCtrl>().gameObject);
			Host.Wait(2f);
		}
		finally
		{
			GameServer.Stop();
		}
		Assert.NotNull(Play.Shown<LogInUiCtrl>());
		Assert.Equal(-1, SaveMgr.LoadAccountType());
	}

	[Fact]
	public void SavedAccountWithPlayerGoesHome()
	{
		using (new GameSession("back-again"))
		{
			Assert.NotNull(Play.Shown<HomeUiCtrl>());
		}
	}
}
