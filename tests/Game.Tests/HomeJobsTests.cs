/*
 * Drives the running client inside a GameSession, mostly through Host.Command strings, then checks
 * both what the screens show and the status held in session.Us. A "send" calls a named method on
 * an object, "tap" clicks an object found by path, "type" enters text and "wait" lets time pass
 * before the next step. The commands run in the order given. NextDay and RivalAsks change the
 * server from outside the client: NextDay by reflection on GameServer, RivalAsks over HTTP at
 * Play.Port.
 */
using System.Linq;
using Xunit;

// The jobs reached from home: settings, leader info, daily stamp, gift box, quests, friends, codes.
public class HomeJobsTests
{
	/// <summary>
	/// Commands run one by one in the order given, and waits are commands too, so their place in
	/// the list decides whether screens and server replies have caught up before the next step.
	/// </summary>
	static void Do(params string[] commands)
	{
		foreach (string command in commands)
			Host.Command(command);
	}

	/// <summary>
	/// Reads the UILabel on the object that Host.Find returns, so a path such as
	/// "MsgPopUpUi/_msgLb" must name the object that carries the label itself.
	/// </summary>
	static string Label(string path)
	{
		return Host.Find(path).GetComponent<UILabel>().text;
	}

	[Fact]
	public void SettingsChangeTheLanguageAfterConfirming()
	{
		using (new GameSession())
		{
			// One volume-up click and one step right in the language list are made before closing;
			// closing is what brings up the language prompt checked next.
			Do("send BottomMenuUi HandleClickBottomMenuUiMenuBtEvent", "wait 1", "send MenuPopUpUi HandleClickSettingBt", "wait 1",
				"send SetupPopUpUi HandleClickBgmVolumeUpBt", "send SetupPopUpUi HandleClickLanguageRightBt", "send SetupPopUpUi HandleClickCloseBtEvent", "wait 1");
			Assert.Equal("Change the language?", Label("MsgPopUpUi/_msgLb"));
			// The first button of the confirm-and-cancel pair confirms; the saved language is read
			// only after this tap and its two-second wait.
			Do("tap _confirmAndCancelBtCtrl/_btCtrlList_0", "wait 2");
			Assert.Equal("The language has been changed.", Label("MsgPopUpUi/_msgLb"));
			Assert.Equal(CommonDefine.LangType.Jpn, SaveMgr.LoadLanguage());
			// Read from the live sound manager after the single volume-up click made earlier.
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
			// Everything after the object name is typed, spaces included, as the saved "Hello
			// boss" shows.
			Do("type _LeaderInfoUiCtrl Hello boss", "send _LeaderInfoUiCtrl OnSubmit", "wait 1");
			Assert.Equal("Your greeting has been changed.", Label("MsgPopUpUi/_msgLb"));
			// Checks the status held by the session, not just the message, so the greeting must
			// have gone through the submit request.
			Assert.Equal("Hello boss", session.Us.player.greeting);
		}
	}

	// a day passes for every player on the server: the next status is the day's first
	static void NextDay()
	{
		// Reads GameServer's private static _homes by reflection and sets each home's public
		// attendDay to null. If either field is renamed, GetField returns null and this line
		// throws NullReferenceException.
		foreach (object home in ((System.Collections.IDictionary)typeof(GameServer).GetField("_homes", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static).GetValue(null)).Values)
			home.GetType().GetField("attendDay").SetValue(home, null);
	}

	[Fact]
	public void DailyStampShowsOnTheDaysFirstReturnHome()
	{
		using (GameSession session = new GameSession())
		{
			// Starting the session has already taken today's stamp, so nothing shows until NextDay
			// clears attendDay.
			Assert.Null(Play.Shown<AchievementUiCtrl>());
			NextDay();
			// Leaves home through the first notification and comes back, which is the day's first
			// return home after NextDay.
			Do("tap _homeNotificationUiCtrl/_notificationIconList_0", "wait 2", "send BottomMenuUi HandleClickBottomMenuUiHomeBtEvent", "wait 2");
			DailyStampThumbUiCtrl[] days = Play.Shown<AchievementUiCtrl>().GetComponentsInChildren<DailyStampThumbUiCtrl>();
			Assert.Equal(28, days.Length);
			// Of the 28-day sheet only the first two days are stamped: the session's own day and
			// the day NextDay began.
			Assert.Equal(new[] { true, true, false }, days.Take(3).Select(d => d._stampSp.enabled));
			Assert.Equal("Thanks for coming by today, boss!", Label("_dailyStampUiCtrl/_PlayerAttendTypeCommentLb"));
			Do("send _dailyStampUiCtrl HandleCloseBt", "tap _homeNotificationUiCtrl/_notificationIconList_0", "wait 2");
			// The box holds 14 gifts here; the next test accepts two of the same kind and sees 12.
			Assert.Equal("14/250", Label("PresentUi/_quantityLb"));
		}
	}

	// A new player's box holds the welcome gifts and the daily stamps: accepted one by one, then all at once.
	[Fact]
	public void AcceptedGiftsPayTheirRewards()
	{
		using (GameSession session = new GameSession())
		{
			NextDay();
			// The stamp sheet that shows on the return home is closed first so the tap reaches the
			// gift box notification.
			Do("send BottomMenuUi HandleClickBottomMenuUiMenuBtEvent", "wait 1", "send MenuPopUpUi HandleClickOrganizationBt", "wait 2", "send BottomMenuUi HandleClickBottomMenuUiHomeBtEvent", "wait 2",
				"send _dailyStampUiCtrl HandleCloseBt", "tap _homeNotificationUiCtrl/_notificationIconList_0", "wait 2", "send PresentContentsUi ClickAcceptBtCb", "wait 2");
			Assert.Equal("Received Money.", Label("MsgPopUpUi/_msgLb"));
			// The first gift pays Money; 4000 is the total after it, and the all-accept below
			// raises it by 1000 to 5000.
			Assert.Equal(4000, session.Us.player.money);
			Do("tap MsgPopUpUi", "send PresentContentsUi ClickAcceptBtCb", "wait 2");
			Assert.Equal("Received Pup.", Label("MsgPopUpUi/_msgLb"));
			Assert.Equal(12, session.Us.kaizinCards.Count);
			// 14 gifts less the Money and Pup just accepted leaves 12.
			Assert.Equal("12/250", Label("PresentUi/_quantityLb"));
			Do("tap MsgPopUpUi", "send PresentUi HandleClickAllAcceptBtCb", "wait 2");
			// Accepting all empties the box, and the checks after it total what the remaining
			// gifts paid.
			Assert.Equal("0/250", Label("PresentUi/_quantityLb"));
			Assert.Equal(5000, session.Us.player.money);
			Entity.UnifiedStatus us = session.Us;
			Assert.Equal(100, us.player.ec);
			Assert.Equal(new[] { 2, 2 }, new[] { us.normalItems[0], us.normalItems[1] });
			Assert.Equal(new[] { 4, 2, 2, 3 }, new[] { us.partsCards.Count, us.costumes.Count, us.agits.Count, us.player.eventGachaTicket });
			Assert.Equal(1, us.dnaSets[0].pieces[0].pieceCnt);
		}
	}

	[Fact]
	public void QuestRewardsArePaidOnceEach()
	{
		using (GameSession session = new GameSession())
		{
			// The first gift is accepted before opening quests, as in the gift test, so money
			// stands at 4000 before any quest reward.
			Do("tap _homeNotificationUiCtrl/_notificationIconList_0", "wait 2", "send PresentContentsUi ClickAcceptBtCb", "wait 2", "tap MsgPopUpUi",
				"send BottomMenuUi HandleClickBottomMenuUiHomeBtEvent", "wait 2", "tap _homeNotificationUiCtrl/_notificationIconList_2", "wait 2");
			Assert.Equal("2/2", Label("_totalRewardUiCtrl/_countLb"));
			Do("send DailyQuestContentsUi ClickAcceptBtCb", "wait 2");
			// 4000 from the gift plus 300 from the daily quest.
			Assert.Equal(4300, session.Us.player.money);
			Do("send DailyQuestContentsUi ClickAcceptBtCb", "wait 2");
			// A second accept of the same daily quest leaves the money at 4300, so it pays once.
			Assert.Equal(4300, session.Us.player.money);
			Do("tap _QuestMenuuAchieveQuestOn/_menuCheckBoxList_2", "wait 2");
			// Index 1 is the second achievement row, the one counting accepted gifts.
			AchieveQuestContentsUiCtrl gifts = Play.Shown<AchieveQuestUiCtrl>().GetComponentsInChildren<AchieveQuestContentsUiCtrl>()[1];
			Assert.Equal("Accept 1 gifts", gifts._descLb.text);
			// The message goes straight to this row's object, so no other row with the same method
			// receives it; Host.Wait matches the two-second wait used elsewhere.
			UnityEngine.StandInPlayer.SendMessage(gifts.gameObject, "ClickAcceptBtCb", null);
			Host.Wait(2f);
			Assert.Equal(5300, session.Us.player.money);
			// Paying the reward added 1000 (4300 to 5300) and moved the row on to its next target.
			Assert.Equal("Accept 10 gifts", gifts._descLb.text);
		}
	}

	[Fact]
	public void PromotionCodeRewardsOncePerPlayer()
	{
		using (GameSession session = new GameSession())
		{
			Do("send BottomMenuUi HandleClickBottomMenuUiMenuBtEvent", "wait 1", "send MenuPopUpUi HandleClickSettingBt", "wait 1", "send SetupPopUpUi HandleClickCodeInputBtEvent", "wait 1");
			// Forty backspaces clear what the field already holds before the code is typed.
			UICamera.Type(Host.Find("PreRegisterUi/_codeIn"), new string('\b', 40) + "nocode");
			Do("tap PreRegisterUi/_inputConfirmBt", "wait 2");
			Assert.Equal("That code is not valid.", Label("PreRegisterUi/_noticeLb"));
			UICamera.Type(Host.Find("PreRegisterUi/_codeIn"), new string('\b', 40) + "preregister");
			Do("tap PreRegisterUi/_inputConfirmBt", "wait 2");
			Assert.Equal("Your reward has been sent.", Label("PreRegisterUi/_sucessNoticeLb"));
			Assert.Equal(3, session.Us.player.gachaTicket);
			Do("tap PreRegisterUi/_successConfirmBt", "wait 1", "send SetupPopUpUi HandleClickCodeInputBtEvent", "wait 1");
			// The same code in upper case is refused as already received, so the match ignores
			// case and the reward is kept per player; the ticket count stays at 3.
			UICamera.Type(Host.Find("PreRegisterUi/_codeIn"), new string('\b', 40) + "PREREGISTER");
			Do("tap PreRegisterUi/_inputConfirmBt", "wait 2");
			Assert.Equal("You have already received this reward.", Label("PreRegisterUi/_noticeLb"));
			Assert.Equal(3, session.Us.player.gachaTicket);
		}
	}

	// another player's client: creates "Rival" and asks the player with that id to be friends
	static void RivalAsks(long playerId)
	{
		// Runs synchronously through .Result. The order is needed: createAccount's reply supplies
		// the rival's playerId and authKey, which the friend request sends as its path and its
		// _auth_ field.
		using (System.Net.Http.HttpClient client = new System.Net.Http.HttpClient())
		{
			string url = "http://127.0.0.1:" + Play.Port;
			Entity.CreateAccountResult rival = JsonFx.Json.JsonReader.Deserialize<Entity.CreateAccountResult>(client.PostAsync(url + "/front/createAccount", new System.Net.Http.StringContent("{\"accountId\":\"rival\",\"idType\":0}")).Result.Content.ReadAsStringAsync().Result);
			client.PostAsync(url + "/front/createPlayer", new System.Net.Http.StringContent("{\"accountId\":\"rival\",\"idType\":0,\"playerName\":\"Rival\",\"kaizinType\":2}")).Result.EnsureSuccessStatusCode();
			client.PostAsync(url + "/players/" + rival.playerId + "/msgs/sendBefriendMsg", new System.Net.Http.StringContent("{\"_auth_\":\"" + rival.authKey + "\",\"recipientId\":" + playerId + "}")).Result.EnsureSuccessStatusCode();
		}
	}

	[Fact]
	public void FriendRequestAcceptedThenFriendDeleted()
	{
		using (GameSession session = new GameSession())
		{
			// The request comes from outside the client, so the second home notification is where
			// it appears.
			RivalAsks(session.Us.player.id);
			Do("tap _homeNotificationUiCtrl/_notificationIconList_1", "wait 2");
			Assert.Equal("Rival", Label("_reqFriendContentsUiCtrl/_leaderNameLb"));
			Do("send _reqFriendContentsUiCtrl HandleClickAcceptBtEvent", "wait 2");
			Assert.Equal("You and Rival are now friends.", Label("MsgPopUpUi/_msgLb"));
			Assert.Equal("Rival", Assert.Single(session.Us.friends).name);
			Do("tap MsgPopUpUi", "send CommunitySceneUi HandleClickMyFriendBt", "wait 2");
			Assert.Equal("Rival", Label("_myFriendContentsUiCtrl/_leaderNameLb"));
			Do("send _myFriendContentsUiCtrl HandleClickGreetingBt", "wait 1", "type CommentInputUi/_commentIn Thanks!", "send CommentInputUi HandleClickSendBtEvent", "wait 2");
			// One greeting to a friend pays 10 conspiracy points, so cspPnt goes from the new
			// player's 0 to 10.
			Assert.Equal("You got 10 conspiracy points.", Label("MsgPopUpUi/_msgLb"));
			Assert.Equal(10, session.Us.player.cspPnt);
			Do("tap MsgPopUpUi");
			// Delete asks for confirmation; the first button of the pair confirms, and the friend
			// list then empties.
			Do("send _myFriendContentsUiCtrl HandleClickDeleteBt", "wait 1", "tap _confirmAndCancelBtCtrl/_btCtrlList_0", "wait 2");
			Assert.Empty(session.Us.friends);
		}
	}
}
