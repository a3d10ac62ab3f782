/*
 * Tests of the PvP entry points, each starting from a session whose setup gives the striker a DNA
 * set and a deck, creates a rival over the server's HTTP endpoints and hands the rival a piece,
 * then opens the strike screen. The theory checks that the strike's target list depends on the
 * rival's piece, and the fact walks the ranking tab and checks the battle energy charged on entry.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

// PvP from home's bottom Strike: the DNA strike picks a player holding the piece; the ranking tab shows the open season.
public class PvpJobsTests
{
	// the striker at home holding piece mine of DNA set 1 (card 10000002), a rival holding piece theirs
	static GameSession Start(int mine, int theirs)
	{
		GameSession session = new GameSession("striker", us =>
		{
			Give(us, mine);
			Play.Post("/front/createAccount", "{\"accountId\":\"rival\",\"idType\":0}");
			Play.Post("/front/createPlayer", "{\"accountId\":\"rival\",\"idType\":0,\"playerName\":\"rival\",\"kaizinType\":1}");
			// The rival's status is reached by reflection on the server's private static _players
			// table, so this must follow the two posts that create that account.
			foreach (object account in ((IDictionary)typeof(GameServer).GetField("_players", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null)).Values)
				if ((string)account.GetType().GetField("accountId").GetValue(account) == "rival") Give((Entity.UnifiedStatus)account.GetType().GetField("us").GetValue(account), theirs);
		});
		Host.Command("send BottomMenuUi HandleClickBottomMenuUiStrikeBtEvent");
		Host.Wait(3f);
		return session;
	}

	// as missions and the deck screen would have left it: one piece of the set, a deck of three cards
	internal static void Give(Entity.UnifiedStatus us, int pieceNo)
	{
		Entity.DnaSet set = new Entity.DnaSet { compItemId = 10000002, pieces = new List<Entity.DnaPiece>() };
		// Seven pieces, only pieceNo holding one: pieceNo 0 gives counts 1,0,0,0,0,0,0.
		for (int i = 0; i < 7; i++) set.pieces.Add(new Entity.DnaPiece { pieceCnt = i == pieceNo ? 1 : 0 });
		us.dnaSets.Add(set);
		Entity.CardDeck deck = new Entity.CardDeck { name = "1", cards = new List<long>() };
		// Four -1 slots come before the three card numbers, so each call adds seven entries to
		// equippedItems.
		us.player.equippedItems.AddRange(new long[] { -1, -1, -1, -1 });
		for (long no = 1; no <= 3; no++)
		{
			// Item numbers 1 to 3 are both the card keys and the deck's entries, so the deck
			// refers to these cards.
			us.kaizinCards.Add(new Entity.KaizinCard { itemNo = no, itemId = 10000003, lv = 1, socks = new List<Entity.PartsSock>(), sups = new List<long>() });
			deck.cards.Add(no);
			us.player.equippedItems.Add(no);
		}
		us.cardDeckPool.decks.Add(deck);
	}

	[Theory]
	[InlineData(1, true)]
	[InlineData(2, false)]
	public void StrikeFindsOnlyPlayersHoldingThePiece(int rivalPiece, bool found)
	{
		using (GameSession session = Start(0, rivalPiece))
		{
			Assert.NotNull(Play.Shown<DnaInfoPageUiCtrl>());
			UICamera.Tap(Host.Find("_DnaCodeContentsUiPsList_1/DnaCodeContentsUi"));
			Host.Wait(1f);
			Host.Command("send _DnaCodeInfoUiCtrl HandleClickStrikeBt");
			Host.Wait(3f);
			Assert.NotNull(Play.Shown<DnaPvpPageUiCtrl>());
			// Several targets can be shown at once, so every root is searched for an active one
			// labelled with the rival's name instead of taking the first shown.
			StrikeTargetUiCtrl target = StandInPlayer.Roots.SelectMany(r => r.GetComponentsInChildren<StrikeTargetUiCtrl>()).FirstOrDefault(t => t.gameObject.activeInHierarchy && t._nameLb.GetComponent<UILabel>().text == "rival");
			Assert.Equal(found, target != null);
			if (found)
			{
				target.HandleClickStrikeBt();
				Host.Wait(2f);
				StrikeConfirmUiCtrl confirm = Play.Shown<StrikeConfirmUiCtrl>();
				Assert.Equal("rival", confirm._leaderName.GetComponent<UILabel>().text);
				int energy = session.Us.player.battleEnergy;
				confirm.HandleClickConfirmBt();
				Host.Wait(1f);
				Play.Shown<BattleModeSelectPopUpUiCtrl>().HandleClickConfirmBtEvent();
				Host.Wait(2f);
				// Confirming the strike and its mode costs one battle energy on the server.
				Assert.Equal(energy - 1, session.Us.player.battleEnergy);
			}
		}
	}

	[Fact]
	public void RankingTabShowsTheOpenSeasonAndItsBoardAndEntersABattle()
	{
		using (GameSession session = Start(0, 1))
		{
			UICamera.Tap(Host.Find("PvpSceneUi/_menuCheckBoxList_1"));
			Host.Wait(3f);
			RankingMyPageUiCtrl page = Play.Shown<RankingMyPageUiCtrl>();
			Assert.Equal("striker", page._playerNameLb.text);
			Assert.True(page._enterBattleBt.activeSelf);
			Host.Command("send RankingMyPageUi HandleClickRankingListPageBtEvent");
			Host.Wait(3f);
			Assert.NotNull(Play.Shown<RankingListPageUiCtrl>());
			Host.Command("send RankingListPageUi HandleClickBackBtEvent");
			Host.Wait(3f);
			// the client's clock two steps and a minute past the refill time the server sends: two steps are recovered, once
			session.Us.player.battleEnergy = 1;
			// The step time is in milliseconds, as is the 60000 added to it; both are added to the
			// current Unix time.
			TimeMgr.UpdateServerDateTime(System.DateTimeOffset.UtcNow.ToUnixTimeMilliseconds() + 2 * session.Us.battleEnergyStepTime + 60000);
			int energy = session.Us.player.battleEnergy;
			Host.Command("send RankingMyPageUi HandleClickEnterBattleBtEvent");
			Host.Wait(1f);
			Play.Shown<BattleModeSelectPopUpUiCtrl>().HandleClickConfirmBtEvent();
			Host.Wait(2f);
			Assert.Equal(energy - 1, session.Us.player.battleEnergy);
			// The client started from 1, gained two steps to reach 3, and the entry's cost leaves
			// 2.
			Assert.Equal(2, ClCvCommonInterface.Instance._clCtrl.GetCurBattleEnergy());
		}
	}
}
