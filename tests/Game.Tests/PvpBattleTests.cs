using System.Linq;
using UnityEngine;
using Xunit;

// PvP battles played through the tactics slot machine to their result, as a player at home with a deck and a DNA piece
// strikes the server's own players (Ryu holds the next piece) or enters the ranking battle; a won battle shows the running
// collection event's points first.
public class PvpBattleTests
{
	static void Run(params string[] lines)
	{
		foreach (string line in lines)
			Host.Command(line);
	}

	// the player at home, then into the battle that way
	static GameSession Enter(System.Action way)
	{
		GameSession session = new GameSession("striker", us =>
		{
			PvpJobsTests.Give(us, 0);
			us.cardDeckPool.activeDeck = us.cardDeckPool.decks.Count - 1;
		});
		way();
		return session;
	}

	// the strike page's first target for the piece after the player's (Ryu), confirmed, the battle begun
	static void StrikeRyu()
	{
		Run("send BottomMenuUi HandleClickBottomMenuUiStrikeBtEvent", "wait 3", "tap _DnaCodeContentsUiPsList_1/DnaCodeContentsUi", "wait 1",
			"send _DnaCodeInfoUiCtrl HandleClickStrikeBt", "wait 3", "send StrikeTargetUi HandleClickStrikeBt", "wait 2", "send StrikeConfirmUi HandleClickConfirmBt", "wait 1",
			"send BattleModeSelectPopUpUi HandleClickConfirmBtEvent", "wait 3");
	}

	static void EnterRanking()
	{
		Run("send BottomMenuUi HandleClickBottomMenuUiStrikeBtEvent", "wait 3", "tap PvpSceneUi/_menuCheckBoxList_1", "wait 3",
			"send RankingMyPageUi HandleClickEnterBattleBtEvent", "wait 1", "send BattleModeSelectPopUpUi HandleClickConfirmBtEvent", "wait 3");
	}

	// spins and stops the three reels, turn after turn, until that shows (the collection event's points tapped away on the way)
	static T PlayTo<T>() where T : Component
	{
		for (int i = 0; i < 120 && Play.Shown<T>() == null; i++)
		{
			if (Play.Shown<CollectionEventRewardUiCtrl>() != null)
				Run("tap CollectionEventRewardUi(Clone)", "wait 1");
			TacticsMachUiCtrl tm = Play.Shown<TacticsMachUiCtrl>();
			if (tm != null && tm.GetState() == SmUiState_Index.SPIN_READY)
			{
				Run("tap _spinBtCtrl", "wait 1");
				foreach (string n in new[] { "", "#2", "#3" })
					Run("tap _stopReelBtPl/NewAnchor/StopReelBtUi(Clone)" + n, "wait 0.3");
			}
			Host.Wait(0.5f);
		}
		return Play.Shown<T>();
	}

	// the menu's exit, confirmed: the battle is given up
	static PvpBattleResultUi Retreat()
	{
		Host.Wait(5f);
		Run("tap _SlotMachMenuBtCtrl", "tap _smMenuUiCtrl", "wait 1", "tap _confirmAndCancelBtCtrl/_btCtrlList_0", "wait 4");
		return Play.Shown<PvpBattleResultUi>();
	}

	// taps the result until it closes (the first tap may only finish its counting up)
	static void CloseResult()
	{
		for (int i = 0; i < 5 && Play.Shown<PvpBattleResultUi>() != null; i++)
			Run("tap " + Play.Shown<PvpBattleResultUi>().name, "wait 1");
		Host.Wait(3f);
	}

	static string Label(string path)
	{
		return Host.Find(path).GetComponent<UILabel>().text;
	}

	[Fact]
	public void StrikeWonTakesRyusPiece()
	{
		using (GameSession session = Enter(StrikeRyu))
		{
			Assert.Equal("10", PlayTo<CollectionEventRewardUiCtrl>()._CountLb.text);   // the collection event (the server's raid event) runs
			Assert.NotNull(PlayTo<PvpBattleResultUi>());
			CloseResult();
			Assert.NotNull(Play.Shown<DnaPvpPageUiCtrl>());
			Assert.Equal("Strike succeeded", Label("StrikeBattleResultPopUpUi(Clone)/_titleLb"));
			Assert.Equal(1, session.Us.dnaSets[0].pieces[1].pieceCnt);
			Assert.Equal(1, session.Us.player.strikeAtkWins);
		}
	}

	[Fact]
	public void RankingWonEarnsPointsTowardsTheNextStep()
	{
		using (GameSession session = Enter(EnterRanking))
		{
			PvpRankingBattleResultUiCtrl result = PlayTo<PvpRankingBattleResultUiCtrl>();
			Assert.Equal(20, result._NextRewardRankingPtSdb.number);
			CloseResult();
			Assert.Equal("10 pt", Play.Shown<RankingMyPageUiCtrl>()._pvpRankingPtLb.text);
		}
	}

	// a retreat is the loss: back at the strike page the piece stays with Ryu; the ranking gives no points
	[Fact]
	public void StrikeGivenUpIsLostAndTakesNothing()
	{
		using (GameSession session = Enter(StrikeRyu))
		{
			Assert.NotNull(Retreat());
			CloseResult();
			Assert.NotNull(Play.Shown<DnaPvpPageUiCtrl>());
			Assert.Null(Play.Shown<StrikeBattleResultUiCtrl>());
			Assert.Equal(0, session.Us.dnaSets[0].pieces[1].pieceCnt);
			Assert.Equal(1, session.Us.player.strikeAtkLoses);
		}
	}

	[Fact]
	public void RankingGivenUpEarnsNoPoints()
	{
		using (GameSession session = Enter(EnterRanking))
		{
			PvpRankingBattleResultUiCtrl result = Retreat() as PvpRankingBattleResultUiCtrl;
			Assert.Equal(0, result._CurRankingPtSdb.number);
			CloseResult();
			Assert.Equal("0 pt", Play.Shown<RankingMyPageUiCtrl>()._pvpRankingPtLb.text);
		}
	}
}
