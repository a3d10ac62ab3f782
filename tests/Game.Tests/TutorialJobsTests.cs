/*
 * Checks tutorials against the statuses the server keeps, reached by reflection over GameServer's
 * private _players. The first test starts the server itself, logs in a new guest named Hero, and
 * plays the Home and gacha tutorials. After a restart it checks that neither plays again and no
 * second reward is paid. The second test removes one tutorial from a session's status so the DNA
 * PvP page plays it. While that tutorial runs, the page lists only Akuratsu; after it is cleared,
 * the page lists other players as well.
 */
using System.Collections;
using System.Reflection;
using Xunit;

// Scene events a screen starts: a new guest's tutorials play on Home and the gacha, clear on the server once and pay their reward.
public class TutorialJobsTests
{
	static void Do(params string[] commands)
	{
		foreach (string command in commands)
			Host.Command(command);
	}

	// each line of the dialogue: the first tap shows it whole, the second goes on
	static void TapThrough(int lines)
	{
		// TapThrough(2) makes four taps, each followed by a 0.1 second wait.
		for (int i = 0; i < 2 * lines; i++)
			Do("tap _continueBt", "wait 0.1");
	}

	static string Dialogue()
	{
		// Null when no dialogue screen is shown, which the tests take to mean the tutorial has
		// ended.
		SceneEventCommandExecuteUiCtrl ui = Play.Shown<SceneEventCommandExecuteUiCtrl>();
		return ui == null ? null : ui._leftDialogueLb.GetComponent<UILabel>().text;
	}

	// the server's account of that player: its authKey and status
	static object Account(string name)
	{
		// Returns the first account whose player has that name, or null; Us(null) then throws
		// NullReferenceException.
		foreach (object account in ((IDictionary)typeof(GameServer).GetField("_players", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null)).Values)
			if (((Entity.UnifiedStatus)account.GetType().GetField("us").GetValue(account)).player.name == name) return account;
		return null;
	}

	static Entity.UnifiedStatus Us(object account) { return (Entity.UnifiedStatus)account.GetType().GetField("us").GetValue(account); }

	[Fact]
	public void NewGuestsTutorialsPlayClearPayAndStayCleared()
	{
		Play.Reset();
		// The server is started here, not through a GameSession, and the finally block stops it so
		// a failed check does not leave it running on the port.
		GameServer.Start(Play.Port);
		try
		{
			Play.Boot();
			Do("tap TitleSceneUi", "wait 2", "send LogInUi HandleClickGuestLoginBt", "wait 3", "send _charSelectUi HandleClickSelectCharBt",
				"type _playerNameIn Hero", "send _charConfirmUi HandleClickCharConfirmUiConfirmBt", "wait 4", "send _dailyStampUiCtrl HandleCloseBt", "wait 1");
			Assert.Equal("Welcome home, boss! This hideout is where every plan starts.", Dialogue());
			TapThrough(2);
			Assert.Null(Dialogue());
			Entity.UnifiedStatus us = Us(Account("Hero"));
			// us is the server's own object, so the checks made later on the same reference see
			// the tutorials and tickets added afterwards.
			Assert.Equal(new[] { "scene_evt_sub_0" }, us.tutorials);

			Do("send BottomMenuUi HandleClickBottomMenuUiGachaBtEvent", "wait 3");
			Assert.Equal("This is the gacha. Draw here to recruit new kaizin for your deck.", Dialogue());
			TapThrough(2);
			Host.Wait(1f);
			TutorialRewardConfirmUiCtrl reward = Play.Shown<TutorialRewardConfirmUiCtrl>();
			Assert.Equal("You received a gacha ticket!", reward._msgLb.text);
			Assert.Equal("Gacha Ticket", reward._rewardNameLb.text);
			// The gacha tutorial's reward is one gacha ticket; after the restart it is still 1, so
			// the reward was paid once.
			Assert.Equal(1, us.player.gachaTicket);
			Do("tap _confirmBt", "wait 0.5");
			Assert.Null(Play.Shown<TutorialRewardConfirmUiCtrl>());

			Do("send BottomMenuUi HandleClickBottomMenuUiHomeBtEvent", "wait 3");
			Assert.Equal("One more thing, boss: the Menu button holds your deck, inventory and settings.", Dialogue());
			// Skipping ends the dialogue at once, yet the tutorial is still recorded as cleared,
			// as the next check shows.
			Do("tap _skipBt", "wait 1");
			Assert.Null(Dialogue());
			Assert.Equal(new[] { "scene_evt_sub_0", "scene_evt_sub_1", "scene_evt_sub_2" }, us.tutorials);

			Do("restart", "tap TitleSceneUi", "wait 4");
			Assert.NotNull(Play.Shown<HomeUiCtrl>());
			Assert.Null(Dialogue());
			Do("send BottomMenuUi HandleClickBottomMenuUiGachaBtEvent", "wait 3");
			Assert.NotNull(Play.Shown<GachaSceneUiCtrl>());
			Assert.Null(Dialogue());
			Assert.Equal(1, us.player.gachaTicket);
		}
		finally
		{
			GameServer.Stop();
		}
	}

	// the names the DNA PvP page lists
	static string[] Targets()
	{
		return System.Array.ConvertAll(Play.Shown<DnaPvpPageUiCtrl>().GetComponentsInChildren<StrikeTargetUiCtrl>(), t => t._nameLb.GetComponent<UILabel>().text);
	}

	[Fact]
	public void DnaPvpPageOffersAkuratsuUntilItsTutorialIsCleared()
	{
		// Removing scene_evt_sub_3 from striker's list makes the DNA PvP tutorial play when the
		// page opens.
		using (GameSession session = new GameSession("striker", us => { PvpJobsTests.Give(us, 0); us.tutorials.Remove("scene_evt_sub_3"); }))
		{
			Play.Post("/front/createAccount", "{\"accountId\":\"rival\",\"idType\":0}");
			Play.Post("/front/createPlayer", "{\"accountId\":\"rival\",\"idType\":0,\"playerName\":\"rival\",\"kaizinType\":1}");
			PvpJobsTests.Give(Us(Account("rival")), 1);
			Do("send BottomMenuUi HandleClickBottomMenuUiStrikeBtEvent", "wait 3", "tap _DnaCodeContentsUiPsList_1/DnaCodeContentsUi", "wait 1",
				"send _DnaCodeInfoUiCtrl HandleClickStrikeBt", "wait 3");
			Assert.Equal("To complete a DNA set, you strike the players who hold the pieces you lack.", Dialogue());
			// While the tutorial plays, Akuratsu is the only target, even though rival also holds
			// a piece.
			Assert.Equal(new[] { "Akuratsu" }, Targets());
			TapThrough(2);
			Assert.Contains("scene_evt_sub_3", session.Us.tutorials);

			Do("send BottomMenuUi HandleClickBottomMenuUiStrikeBtEvent", "wait 3", "tap _DnaCodeContentsUiPsList_1/DnaCodeContentsUi", "wait 1",
				"send _DnaCodeInfoUiCtrl HandleClickStrikeBt", "wait 3");
			Assert.NotNull(Play.Shown<DnaPvpPageUiCtrl>());
			Assert.Null(Dialogue());
			string[] targets = Targets();
			Assert.Contains("rival", targets);
			Assert.Contains("Akuratsu", targets);
			// Both calls read the same children in the same order, so the index found in Targets
			// selects the Akuratsu row.
			Play.Shown<DnaPvpPageUiCtrl>().GetComponentsInChildren<StrikeTargetUiCtrl>()[System.Array.IndexOf(targets, "Akuratsu")].HandleClickStrikeBt();
			Host.Wait(2f);
			Assert.Equal("Akuratsu", Play.Shown<StrikeConfirmUiCtrl>()._leaderName.GetComponent<UILabel>().text);
		}
	}
}
