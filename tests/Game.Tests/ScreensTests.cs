using System.Collections;
using System.Linq;
using System.Reflection;
using Xunit;

// What the screens show and where a tap lands: refusal texts, list rows, the event quests, Home's badges, the developer-id login.
public class ScreensTests
{
	static void Do(params string[] commands)
	{
		foreach (string command in commands)
			Host.Command(command);
	}

	static string Label(string path)
	{
		return Host.Find(path).GetComponent<UILabel>().text;
	}

	// another player's client: creates that player and, when asking, asks the player with that id to be friends
	static void Other(string name, long askedId = -1)
	{
		using (System.Net.Http.HttpClient client = new System.Net.Http.HttpClient())
		{
			string url = "http://127.0.0.1:" + Play.Port;
			Entity.CreateAccountResult other = JsonFx.Json.JsonReader.Deserialize<Entity.CreateAccountResult>(client.PostAsync(url + "/front/createAccount", new System.Net.Http.StringContent("{\"accountId\":\"" + name + "\",\"idType\":0}")).Result.Content.ReadAsStringAsync().Result);
			Play.Post("/front/createPlayer", "{\"accountId\":\"" + name + "\",\"idType\":0,\"playerName\":\"" + name + "\",\"kaizinType\":2}");
			if (askedId >= 0)
				Play.Post("/players/" + other.playerId + "/msgs/sendBefriendMsg", "{\"_auth_\":\"" + other.authKey + "\",\"recipientId\":" + askedId + "}");
		}
	}

	const string HomeAgain = "send BottomMenuUi HandleClickBottomMenuUiHomeBtEvent";

	// A second request to the same player is refused with ErrorDefine's caption for it.
	[Fact]
	public void RefusalShowsItsText()
	{
		using (new GameSession())
		{
			Other("Rival");
			Do("tap _homeNotificationUiCtrl/_notificationIconList_1", "wait 2", "send CommunitySceneUi HandleClickFindFriendBt", "wait 2", "send _findFriendContentsUiCtrl HandleClickReqFriendBt", "wait 2");
			Assert.Equal(CapDbMgr.GetCap("request_friend"), Label("MsgPopUpUi/_msgLb"));
			Do("tap MsgPopUpUi", "send CommunitySceneUi HandleClickFindFriendBt", "wait 2", "send _findFriendContentsUiCtrl HandleClickReqFriendBt", "wait 2");
			Assert.Equal("You already sent a friend request to that player.", Label("MsgPopUpUi/_msgLb"));
		}
	}

	// The week's event quests: logging in on a second day makes the second row's reward claimable; its tap pays it.
	[Fact]
	public void SecondRowOfTheEventQuestsPays()
	{
		using (GameSession session = new GameSession())
		{
			foreach (object quests in ((IDictionary)typeof(GameServer).GetField("_eventQuests", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null)).Values)
				quests.GetType().GetField("days").FieldType.GetMethod("Add").Invoke(quests.GetType().GetField("days").GetValue(quests), new object[] { "yesterday" });
			Do("tap _homeNotificationUiCtrl/_notificationIconList_2", "wait 2", "send DailyQuestSceneUi HandleClickMenuBtEvent 1", "wait 2");
			Assert.Equal("Log in on 2 days of the event", Label("EventQuestUi(Clone)/_dailyQuestContentsUiPl/NewAnchor/DailyQuestContentsUi(Clone)#2/_descLb"));
			Assert.Contains("DailyQuestContentsUi(Clone)#2/_countLb \"2/2\"", Host.Show());
			Do("send DailyQuestContentsUi(Clone)#2 ClickAcceptBtCb", "wait 2");
			Assert.Equal(1, session.Us.player.gachaTicket);
			Assert.False(Host.Find("DailyQuestContentsUi(Clone)#2").GetComponent<DailyQuestContentsUiCtrl>()._acceptBt.activeSelf);
			Assert.Equal("1/2", Label("DailyQuestContentsUi(Clone)/_countLb"));
		}
	}

	// Home counts the messages sent after the last one the player saw, from each return's agit status.
	[Fact]
	public void HomeShowsTheUnreadMessages()
	{
		using (GameSession session = new GameSession())
		{
			Other("Rival", session.Us.player.id);
			Do("send BottomMenuUi HandleClickBottomMenuUiMenuBtEvent", "wait 1", "send MenuPopUpUi HandleClickOrganizationBt", "wait 2", HomeAgain, "wait 2");
			Assert.Equal("1", Label("_notificationIconList_1/_countLb"));
			Do("tap _homeNotificationUiCtrl/_notificationIconList_1", "wait 2");
			Other("Stranger", session.Us.player.id);
			Do(HomeAgain, "wait 2");
			Assert.Equal("1", Label("_notificationIconList_1/_countLb"));
			Assert.Equal("13", Label("_notificationIconList_0/_countLb"));
		}
	}

	// A developer id typed on the login screen is saved as such, so the next launch logs it in from the title.
	[Fact]
	public void DeveloperIdLoginComesBackAfterRestart()
	{
		Play.Reset();
		GameServer.Start(Play.Port);
		try
		{
			Play.Post("/front/createAccount", "{\"accountId\":\"dev\",\"idType\":2}");
			Play.Post("/front/createPlayer", "{\"accountId\":\"dev\",\"idType\":2,\"playerName\":\"Dev\",\"kaizinType\":1}");
			Play.Boot();
			Do("tap TitleSceneUi", "wait 2", "type _accountIdIn dev", "send LogInUi HandleClickLogInBt", "wait 4");
			Assert.NotNull(Play.Shown<HomeUiCtrl>());
			Do("restart", "tap TitleSceneUi", "wait 4");
			Assert.NotNull(Play.Shown<HomeUiCtrl>());
			Assert.Null(Play.Shown<LogInUiCtrl>());
		}
		finally
		{
			GameServer.Stop();
		}
	}
}
