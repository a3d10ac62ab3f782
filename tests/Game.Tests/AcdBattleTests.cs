using System.Collections.Generic;
using Xunit;

// The accident battle: Street Brawl's danger pattern brings out the Street Thug, fought on the tactics slot machine.
public class AcdBattleTests
{
	// a new player past the beginner's boost (whose odds hold no danger), with the first deck the server gives
	static GameSession Start()
	{
		return new GameSession("Brawler", us => us.player.exp = 30, true);
	}

	// a new player past the beginner's boost with a lone card
	static GameSession StartAlone()
	{
		return new GameSession("Loner", us => { us.player.exp = 30; LoneCard(us); });
	}

	// a deck of one plain card in the server's data (the deck screen asks for three, and a new player's three beat the Thug):
	// the SuperRare, the weakest
	internal static void LoneCard(Entity.UnifiedStatus us)
	{
		us.kaizinCards.Add(new Entity.KaizinCard { itemNo = 1, itemId = 10000003, lv = 1, socks = new List<Entity.PartsSock>(), sups = new List<long>() });
		us.cardDeckPool.decks[0].cards = new List<long> { 1 };
		us.player.equippedItems.AddRange(new long[] { -1, -1, -1, -1, 1 });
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

	// Mission -> Downtown -> Boss's Den -> Street Brawl, spun until the battle opens, fought to its result: the coins it showed
	static long BrawlToResult()
	{
		Do("send BottomMenuUi HandleClickBottomMenuUiMissionBtEvent", "tap AreaInfoUi", "tap StageInfoUi(Clone)#2",
			"tap MissionListItemUi(Clone)/_enterMissionBtGo", "send MissionModeSelectPopUpUi HandleClickConfirmBtEvent", "wait 2");
		// the reels now and then line up a better pattern beside the danger drawn: spin again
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
		return FightToResult();
	}

	// turns on the tactics machine until the result, closed back to the mission's slot machine: the coins it showed
	internal static long FightToResult()
	{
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
		long coins = Play.Shown<AcdBattleResultUi>().moneyLb.GetComponent<SfxDigitBoard>().number;
		Do("tap AcdBattleResultUi(Clone)", "tap AcdBattleResultUi(Clone)");
		Assert.NotNull(Play.Shown<ConquestMachNewUiCtrl>());
		return coins;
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

	// A lone card falls to the Street Thug: the result takes the two dangers' penalty, a tenth of the coins the mission
	// held (rounded up), and brings no card; miscBattle/end still pays the conspiracy points; the spins go on.
	[Fact]
	public void ALoneCardLosesTheAccidentBattleAndItsCoins()
	{
		using (GameSession session = StartAlone())
		{
			long lost = -BrawlToResult();
			MissionUiCtrl mission = Play.Shown<MissionUiCtrl>();
			Assert.Equal((long)System.Math.Ceiling((mission._acquiredCoinBoard.number + lost) / 10.0), lost);
			Assert.Equal("Lost! " + lost + " coins lost.", mission._BattleResultMsgUiCtrl._specialActionNameLb.text);
			Assert.Equal("0", Host.Find("_AcquiredKaizinCardCountLb").GetComponent<UILabel>().text);
			Assert.Equal(5, session.Us.player.cspPnt);
			Assert.NotNull(session.Us.missionRoom);
		}
	}
}
