using System.Linq;
using Xunit;

// Raids from home's raid icon: the lobby lists the room Ryu opened in its rail battle; a player joins it, fights it to
// the checkout, takes its reward, sees the ranking board and the room's raiders; Home shows the collection event.
public class RaidJobsTests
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

	// another player's client: its account, then a call with its key
	static string Post(string path, string json)
	{
		using (System.Net.Http.HttpClient client = new System.Net.Http.HttpClient())
			return client.PostAsync("http://127.0.0.1:" + Play.Port + path, new System.Net.Http.StringContent(json)).Result.Content.ReadAsStringAsync().Result;
	}

	static void RivalHits(int dmg)
	{
		Entity.CreateAccountResult rival = JsonFx.Json.JsonReader.Deserialize<Entity.CreateAccountResult>(Post("/front/createAccount", "{\"accountId\":\"rival\",\"idType\":0}"));
		Post("/front/createPlayer", "{\"accountId\":\"rival\",\"idType\":0,\"playerName\":\"rival\",\"kaizinType\":2}");
		string auth = "\"_auth_\":\"" + rival.authKey + "\"";
		Post("/players/" + rival.playerId + "/raidRooms/1/enter3", "{" + auth + ",\"helperCnt\":2}");
		Post("/players/" + rival.playerId + "/raidRooms/1/checkout", "{" + auth + ",\"dmg\":" + dmg + ",\"turnCnt\":3,\"winType\":1}");
	}

	// as the deck editor would have left it: three cards in the active deck
	internal static void Deck(Entity.UnifiedStatus us)
	{
		us.player.equippedItems.AddRange(new long[] { -1, -1, -1, -1 });
		for (int i = 1; i <= 3; i++)
		{
			us.kaizinCards.Add(new Entity.KaizinCard { itemNo = 9000 + i, itemId = 10000000 + i, lv = 1, atk = 100, guts = 50, socks = new System.Collections.Generic.List<Entity.PartsSock>(), sups = new System.Collections.Generic.List<long>() });
			us.cardDeckPool.decks[0].cards.Add(9000 + i);
			us.player.equippedItems.Add(9000 + i);
		}
	}

	// spins the tactics slot machine, stopping its reels, until the battle's result pops up
	internal static RaidBattleResultUiCtrl Fight()
	{
		for (int turn = 0; turn < 12 && Play.Shown<RaidBattleResultUiCtrl>() == null; turn++)
			Do("tap _spinBtCtrl", "wait 1", "tap StopReelBtUi(Clone)", "wait 0.5", "tap StopReelBtUi(Clone)#2", "wait 0.5", "tap StopReelBtUi(Clone)#3", "wait 8",
				"tap CollectionEventRewardUi(Clone)", "wait 2");
		return Play.Shown<RaidBattleResultUiCtrl>();
	}

	// Home's raid icon, Ryu's room in the lobby, its battle to the checkout and back to the lobby
	static void JoinAndWin(GameSession session)
	{
		Do("tap _homeNotificationUiCtrl/_notificationIconList_3", "wait 3");
		Assert.Equal("Ryu", Label("RaidContentsUi(Clone)/_finderNameLb"));
		Assert.Equal("66%", Label("RaidContentsUi(Clone)/_heroGutsLb"));
		int energy = session.Us.player.battleEnergy;
		Do("send RaidContentsUi(Clone) HandleClickEnterRaidBt", "wait 1", "send BattleModeSelectPopUpUi(Clone) HandleClickConfirmBtEvent", "wait 8");
		Assert.Equal(energy - 1, session.Us.player.battleEnergy);
		Assert.Equal("Victory", Fight()._ResultLb.text);
		Do("tap RaidBattleResultUi(Clone)", "wait 1", "tap RaidBattleResultUi(Clone)", "wait 6");
		Assert.Equal("Won", Label("RaidContentsUi(Clone)/_StatusLb"));
	}

	[Fact]
	public void NewPlayerJoinsRyusRaidFightsItToTheCheckoutAndTakesItsReward()
	{
		using (GameSession session = new GameSession(setUp: Deck))
		{
			JoinAndWin(session);
			long money = session.Us.player.money;
			Assert.True(Host.Find("RaidContentsUi(Clone)/_GetRewardBt").activeSelf);
			Do("send RaidContentsUi(Clone) HandleClickGetRewardBt", "wait 3");
			Assert.NotNull(Play.Shown<RaidRewardPopUpUiCtrl>());
			Assert.Equal(money + 200, session.Us.player.money);
			Assert.Equal(10000002, session.Us.kaizinCards.Last().itemId);
			Do("send RaidRewardPopUpUi(Clone) HandleClickCloseBt", "wait 3");
			Assert.False(Play.Shown<RaidContentsUiCtrl>()._GetRewardBt.activeSelf);
		}
	}

	// all at once: the fallen room's reward is paid and the button turns off; the won battle's collection points show at home
	[Fact]
	public void AllRewardsAtOnceAndTheCollectionEventsPoints()
	{
		using (GameSession session = new GameSession(setUp: Deck))
		{
			JoinAndWin(session);
			int cards = session.Us.kaizinCards.Count;
			Assert.True(Play.Shown<RaidSceneUiCtrl>()._GetAllRewardBt.isEnabled);
			Do("send RaidSceneUi(Clone) HandleClickGetAllRewardBt", "wait 3");
			Assert.NotNull(Play.Shown<RaidRewardPopUpUiCtrl>());
			Assert.Equal(cards + 1, session.Us.kaizinCards.Count);
			Do("send RaidRewardPopUpUi(Clone) HandleClickCloseBt", "wait 3");
			Assert.False(Play.Shown<RaidSceneUiCtrl>()._GetAllRewardBt.isEnabled);
			Do("send BottomMenuUi HandleClickBottomMenuUiHomeBtEvent", "wait 3");
			Assert.Equal("10", Label("HomeUi(Clone)/_CollectionEventUiCtrl/_CountLb"));
		}
	}

	// inside a mission the raid notice opens the mission's raid list; its room's battle ends back in the mission
	[Fact]
	public void TheMissionsRaidListJoinsTheRoomAndReturnsToTheMission()
	{
		using (GameSession session = new GameSession(setUp: Deck))
		{
			Do("send BottomMenuUi HandleClickBottomMenuUiMissionBtEvent", "wait 1", "tap AreaInfoUi", "wait 1", "tap StageInfoUi(Clone)", "wait 1",
				"send MissionListItemUi(Clone)#2 HandleClickEnterMissionBt", "wait 1", "send MissionModeSelectPopUpUi(Clone) HandleClickConfirmBtEvent", "wait 4",
				"tap _RaidNoticeUiCtrl", "wait 3");
			Assert.Equal("Ryu", Label("MissionRaidListPopUpUi(Clone)/_raidContentsUiPl/NewAnchor/RaidContentsUi(Clone)/_finderNameLb"));
			int energy = session.Us.player.battleEnergy;
			Do("send MissionRaidListPopUpUi(Clone)/_raidContentsUiPl/NewAnchor/RaidContentsUi(Clone) HandleClickEnterRaidBt", "wait 8");
			Assert.Equal(energy - 1, session.Us.player.battleEnergy);
			Assert.Equal("Victory", Fight()._ResultLb.text);
			Do("tap RaidBattleResultUi(Clone)", "wait 6");
			Assert.NotNull(Play.Shown<MissionUiCtrl>());
		}
	}

	// past the beginner's boost (whose odds hold no danger; level 2 at 30 exp ends it), the Rail Yard's spins draw three dangers:
	// the rail battle is fought back to the mission without battle energy, and the room it opened is the player's own in the mission's raid list
	[Fact]
	public void TheRailBattleMetInAMissionOpensTheFindersRoom()
	{
		using (GameSession session = new GameSession(setUp: us => { Deck(us); us.player.exp = 30; }))
		{
			int energy = session.Us.player.battleEnergy;
			RideTheRails();
			Assert.Equal("Victory", Fight()._ResultLb.text);
			Do("tap RaidBattleResultUi(Clone)", "wait 6", "tap _RaidNoticeUiCtrl", "wait 3");
			Assert.Equal(energy, session.Us.player.battleEnergy);
			Assert.Equal("Tester", Label("MissionRaidListPopUpUi(Clone)/_raidContentsUiPl/NewAnchor/RaidContentsUi(Clone)#2/_finderNameLb"));
		}
	}

	// Mission -> Downtown -> Rail Yard -> Ride the Rails, one spin, its reels stopped one by one
	static void RideTheRails()
	{
		Do("send BottomMenuUi HandleClickBottomMenuUiMissionBtEvent", "wait 1", "tap AreaInfoUi", "wait 1", "tap StageInfoUi(Clone)#3", "wait 1",
			"tap MissionListItemUi(Clone)/_enterMissionBtGo", "wait 1", "send MissionModeSelectPopUpUi(Clone) HandleClickConfirmBtEvent", "wait 8",
			"tap _spinBtCtrl", "wait 1.5", "tap _stopSingleReelBtCtrl", "wait 1.5", "tap _stopSingleReelBtCtrl", "wait 1.5", "tap _stopSingleReelBtCtrl", "wait 8");
	}

	// leaving from the slot machine's menu checks out a loss: the boss keeps its guts, the player stays a raider of the open room
	[Fact]
	public void RetreatLeavesTheBossUnhurtAndTheRoomJoined()
	{
		using (GameSession session = new GameSession(setUp: Deck))
		{
			Do("tap _homeNotificationUiCtrl/_notificationIconList_3", "wait 3", "send RaidContentsUi(Clone) HandleClickEnterRaidBt", "wait 1",
				"send BattleModeSelectPopUpUi(Clone) HandleClickConfirmBtEvent", "wait 8", "tap _SlotMachMenuBtCtrl", "wait 1",
				"tap _smMenuUiCtrl", "wait 1", "tap _confirmAndCancelBtCtrl/_btCtrlList_0", "wait 6");
			Assert.Equal("66%", Label("RaidContentsUi(Clone)/_heroGutsLb"));
			Assert.Equal("Joined", Label("RaidContentsUi(Clone)/_StatusLb"));
		}
	}

	[Fact]
	public void RankingBoardAndTheRoomsRaidersShowWhoHitTheBoss()
	{
		using (new GameSession(setUp: us => RivalHits(50)))
		{
			Do("tap _homeNotificationUiCtrl/_notificationIconList_3", "wait 3", "send RaidSceneUi(Clone) HandleClickRaidRankingBt", "wait 3");
			RankingContentsUiCtrl[] rows = Play.Shown<RaidRankingUiCtrl>().GetComponentsInChildren<RankingContentsUiCtrl>();
			Assert.Equal(new[] { "1. Ryu", "2. rival" }, rows.Select(r => r._RankingLb.text));
			Do("send RaidRankingUi(Clone) HandleClickBackBtEvent", "wait 3", "send RaidContentsUi(Clone) HandleClickRaidEnemyThumbUi", "wait 3");
			RaiderContentsUiCtrl[] raiders = Play.Shown<RaiderSceneUiCtrl>().GetComponentsInChildren<RaiderContentsUiCtrl>();
			Assert.Equal(new[] { "Total damage 100", "Total damage 50" }, raiders.Select(r => r._AccDamageLb.text));
			Do("send RaiderSceneUi(Clone) HandleClickBackBt", "wait 3");
			Assert.NotNull(Play.Shown<RaidSceneUiCtrl>());
		}
	}

	// the boss falls to another raider while the player looks at the lobby: the room is closed, no energy is spent
	[Fact]
	public void AClosedRoomRefusesToBeEntered()
	{
		using (GameSession session = new GameSession())
		{
			Do("tap _homeNotificationUiCtrl/_notificationIconList_3", "wait 3");
			RivalHits(1000);
			int energy = session.Us.player.battleEnergy;
			Do("send RaidContentsUi(Clone) HandleClickEnterRaidBt", "wait 1", "send BattleModeSelectPopUpUi(Clone) HandleClickConfirmBtEvent", "wait 3");
			Assert.Equal(energy, session.Us.player.battleEnergy);
			Assert.Equal("This raid has already closed.", Label("MsgPopUpUi/_msgLb"));
		}
	}
}
