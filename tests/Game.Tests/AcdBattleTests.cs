using Xunit;

// The accident battle: Street Brawl's danger pattern brings out the Street Thug, fought on the tactics slot machine.
public class AcdBattleTests
{
	// a new player past the beginner's boost (whose odds hold no danger): the welcome gifts taken, the recommended deck saved
	static GameSession Start()
	{
		GameSession session = new GameSession("Brawler", us => us.player.exp = 30);
		Do("tap _homeNotificationUiCtrl/_notificationIconList_0", "send PresentUi HandleClickAllAcceptBtCb", "send BottomMenuUi HandleClickBottomMenuUiMenuBtEvent",
			"send MenuPopUpUi HandleClickDeckBt", "send DeckContentsUi HandleClickEditDeckBt", "send _EditDeckUiCtrl HandleClickRecommendDeckBt", "send _EditDeckUiCtrl HandleClickConfirmBt");
		return session;
	}

	static void Do(params string[] commands)
	{
		foreach (string command in commands)
		{
			Host.Command(command);
			Host.Wait(2f);
		}
	}

	// a player met on the way is passed by
	static void PassBy()
	{
		if (Play.Shown<EncounterOtherPlayerUiCtrl>() != null)
			Do("send EncounterOtherLeaderUi(Clone) HandleClickIgnoreBtEvent");
	}

	// Mission -> Downtown -> Boss's Den -> Street Brawl, one spin, then turns on the tactics machine until the result, closed
	static void BrawlToResult()
	{
		Do("send BottomMenuUi HandleClickBottomMenuUiMissionBtEvent", "tap AreaInfoUi", "tap StageInfoUi(Clone)#2",
			"tap MissionListItemUi(Clone)/_enterMissionBtGo", "send MissionModeSelectPopUpUi HandleClickConfirmBtEvent", "wait 2");
		// the reels now and then stop off the danger drawn: spin again
		for (int spin = 0; spin < 5 && Host.Find("AcdBattleUi(Clone)/_missionNameLb") == null; spin++)
		{
			PassBy();
			Host.Command("tap _spinBtCtrl");
			for (int reel = 0; reel < 3; reel++)
			{
				Host.Wait(1.5f);
				Host.Command("tap _stopSingleReelBtCtrl");
			}
			Host.Wait(4f);
			PassBy();
			Host.Wait(4f);
		}
		Assert.Equal("Street Brawl", Host.Find("AcdBattleUi(Clone)/_missionNameLb").GetComponent<UILabel>().text);
		for (int turn = 0; turn < 12 && Play.Shown<AcdBattleResultUi>() == null; turn++)
		{
			if (Play.Shown<KaizinCardRewardUiCtrl>() != null)
			{
				Do("tap KaizinCardRewardUi(Clone)");    // the card the win brought
				continue;
			}
			Do("tap _spinBtCtrl", "tap StopReelBtUi(Clone)", "tap StopReelBtUi(Clone)#2", "tap StopReelBtUi(Clone)#3", "wait 4");
		}
		Assert.NotNull(Play.Shown<AcdBattleResultUi>());
		Do("tap AcdBattleResultUi(Clone)", "tap AcdBattleResultUi(Clone)");
		Assert.NotNull(Play.Shown<ConquestMachNewUiCtrl>());
	}

	// The Street Thug beaten: miscBattle/end pays the mission's conspiracy points, the win brings the mission a Pup,
	// and the spins go on in the room.
	[Fact]
	public void TheDangerPatternBringsAnAccidentBattleToItsReward()
	{
		using (GameSession session = Start())
		{
			BrawlToResult();
			Assert.Equal(5, session.Us.player.cspPnt);
			Assert.Equal("1", Host.Find("_AcquiredKaizinCardCountLb").GetComponent<UILabel>().text);
			Assert.NotNull(session.Us.missionRoom);
		}
	}
}
