using System.Linq;
using Xunit;

// The jobs reached from home: settings, leader info, daily stamp, gift box, quests, friends, codes.
public class HomeJobsTests
{
	[Fact]
	public void Scratch()
	{
		System.IO.StreamWriter log = new System.IO.StreamWriter("/tmp/jh/log.txt") { AutoFlush = true };
		System.Console.SetOut(log);
		using (new GameSession())
		{
			HomeJobsTests.NextDay();
			foreach (string line in System.IO.File.ReadAllLines("/tmp/jh/cmds.txt"))
			{
				System.IO.File.AppendAllText("/tmp/jh/out.txt", "> " + line + "\n");
				if (line == "show") System.IO.File.AppendAllText("/tmp/jh/out.txt", Host.Show());
				else Host.Command(line);
			}
		}
	}

	static void Do(params string[] commands)
	{
		foreach (string command in commands)
			Host.Command(command);
	}

	static string Label(string path)
	{
		return Host.Find(path).GetComponent<UILabel>().text;
	}

	[Fact]
	public void SettingsChangeTheLanguageAfterConfirming()
	{
		using (new GameSession())
		{
			Do("send BottomMenuUi HandleClickBottomMenuUiMenuBtEvent", "wait 1", "send MenuPopUpUi HandleClickSettingBt", "wait 1",
				"send SetupPopUpUi HandleClickBgmVolumeUpBt", "send SetupPopUpUi HandleClickLanguageRightBt", "send SetupPopUpUi HandleClickCloseBtEvent", "wait 1");
			Assert.Equal("Change the language?", Label("MsgPopUpUi/_msgLb"));
			Do("tap _confirmAndCancelBtCtrl/_btCtrlList_0", "wait 2");
			Assert.Equal("The language has been changed.", Label("MsgPopUpUi/_msgLb"));
			Assert.Equal(CommonDefine.LangType.Jpn, SaveMgr.LoadLanguage());
			Assert.Equal(4, ClientViewConst._soundMgrCtrl.BgmVolume);
		}
	}

	[Fact]
	public void LeaderGreetingIsSavedOnTheServer()
	{
		using (GameSession session = new GameSession())
		{
			Do("send BottomMenuUi HandleClickBottomMenuUiMenuBtEvent", "wait 1", "send MenuPopUpUi HandleClickOrganizationBt", "wait 2");
			Assert.Equal("Tester", Label("_LeaderInfoUiCtrl/_LeaderNameLb"));
			Do("type _LeaderInfoUiCtrl Hello boss", "send _LeaderInfoUiCtrl OnSubmit", "wait 1");
			Assert.Equal("Your greeting has been changed.", Label("MsgPopUpUi/_msgLb"));
			Assert.Equal("Hello boss", session.Us.player.greeting);
		}
	}

	// a day passes for every player on the server: the next status is the day's first
	static void NextDay()
	{
		foreach (object home in ((System.Collections.IDictionary)typeof(GameServer).GetField("_homes", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static).GetValue(null)).Values)
			home.GetType().GetField("attendDay").SetValue(home, null);
	}

	[Fact]
	public void DailyStampShowsOnTheDaysFirstReturnHome()
	{
		using (GameSession session = new GameSession())
		{
			Assert.Null(Play.Shown<AchievementUiCtrl>());
			NextDay();
			Do("tap _homeNotificationUiCtrl/_notificationIconList_0", "wait 2", "send BottomMenuUi HandleClickBottomMenuUiHomeBtEvent", "wait 2");
			DailyStampThumbUiCtrl[] days = Play.Shown<AchievementUiCtrl>().GetComponentsInChildren<DailyStampThumbUiCtrl>();
			Assert.Equal(28, days.Length);
			Assert.Equal(new[] { true, true, false }, days.Take(3).Select(d => d._stampSp.enabled));
			Assert.Equal("Thanks for coming by today, boss!", Label("_dailyStampUiCtrl/_PlayerAttendTypeCommentLb"));
			Do("send _dailyStampUiCtrl HandleCloseBt", "tap _homeNotificationUiCtrl/_notificationIconList_0", "wait 2");
			Assert.Equal("2/250", Label("PresentUi/_quantityLb"));
		}
	}

	[Fact]
	public void AcceptedGiftsPayTheirRewards()
	{
		using (GameSession session = new GameSession())
		{
			NextDay();
			Do("send BottomMenuUi HandleClickBottomMenuUiMenuBtEvent", "wait 1", "send MenuPopUpUi HandleClickOrganizationBt", "wait 2", "send BottomMenuUi HandleClickBottomMenuUiHomeBtEvent", "wait 2",
				"send _dailyStampUiCtrl HandleCloseBt", "tap _homeNotificationUiCtrl/_notificationIconList_0", "wait 2", "send PresentContentsUi ClickAcceptBtCb", "wait 2");
			Assert.Equal("Received Money.", Label("MsgPopUpUi/_msgLb"));
			Assert.Equal(1500, session.Us.player.money);
			Do("tap MsgPopUpUi", "send PresentUi HandleClickAllAcceptBtCb", "wait 2");
			Assert.Equal("0/250", Label("PresentUi/_quantityLb"));
			Assert.Equal(2000, session.Us.player.money);
		}
	}
}
