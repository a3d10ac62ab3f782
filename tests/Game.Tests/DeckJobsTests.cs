using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

// The deck screens from Menu > Deck: edit, copy, rename, delete.
public class DeckJobsTests
{
	static Entity.KaizinCard Card(long no, int id)
	{
		return new Entity.KaizinCard { itemNo = no, itemId = id, lv = 1 };
	}

	// a player with two cards of group 1 and one each of groups 2 and 3, the first deck holding those decks' cards (none if null)
	static GameSession Decks(params long[][] decks)
	{
		GameSession session = new GameSession("Deck", s =>
		{
			s.kaizinCards.AddRange(new[] { Card(1, 10000001), Card(2, 10000001), Card(3, 10000002), Card(4, 10000003) });
			s.cardDeckPool.decks = decks.Select((cards, i) => new Entity.CardDeck { name = i == 0 ? "" : "Deck" + i, cards = cards.ToList() }).ToList();
		});
		LabJobsTests.Run("send BottomMenuUi HandleClickBottomMenuUiMenuBtEvent", "send MenuPopUpUi HandleClickDeckBt", "wait 2");
		return session;
	}

	// taps the spare card of that number in the deck editor
	static void Pick(long no)
	{
		UICamera.Tap(StandInPlayer.Roots.SelectMany(r => r.GetComponentsInChildren<UnequippedKaizinCardItemUiCtrl>())
			.First(c => c.gameObject.activeInHierarchy && c.GetComponentInChildren<KaizinCardInfoThumbUiCtrl>()._kaizinCardDataCv._no == no).gameObject);
		Host.Wait(1f);
	}

	// the message shown, closed by a touch
	static string Message()
	{
		string msg = Play.Shown<MsgPopUpUiCtrl>()._msgLb.text;
		LabJobsTests.Run("tap MsgPopUpUi", "wait 1");
		return msg;
	}

	// the deck row's button, as its tap sends it
	static void Row(int deck, string button)
	{
		StandInPlayer.SendMessage(StandInPlayer.Roots.SelectMany(r => r.GetComponentsInChildren<DeckContentsUiCtrl>()).Where(c => c.gameObject.activeInHierarchy).ElementAt(deck).gameObject, button, null);
		Host.Wait(2f);
	}

	// Editing the default deck: a second card of one group and a card past the cost limit are refused; three cards of three groups are saved.
	[Fact]
	public void EditingSavesADeckOfThreeGroups()
	{
		Entity.UnifiedStatus us;
		using (GameSession session = Decks(new long[0]))
		{
			us = session.Us;
			Row(0, "HandleClickEditDeckBt");
			Pick(1);
			Pick(2);
			Assert.Equal(CapDbMgr.GetCap("exist_equal_cards"), Message());
			Pick(3);
			Pick(4);
			Pick(2);
			Assert.Equal(CapDbMgr.GetCap("need_more_cost", 3), Message());
			LabJobsTests.Run("send _EditDeckUiCtrl HandleClickConfirmBt", "wait 3");
			Assert.Equal("11/11", Play.Shown<DeckContentsUiCtrl>()._CostLb.text);
		}
		Assert.Equal(new long[] { 1, 3, 4 }, us.cardDeckPool.decks[0].cards.Where(no => no != -1));
	}

	// A deck copied under a new name, renamed in the editor, then deleted; each change reaches the server.
	[Fact]
	public void CopyRenameAndDeleteADeck()
	{
		using (GameSession session = Decks(new long[] { 1, 3, 4 }))
		{
			Row(0, "HandleClickCopyDeckBt");
			LabJobsTests.Run("type _DeckIn Second", "send DeckPopUpUi HandleClickConfirmBt", "wait 2");
			Assert.Equal(new[] { "", "Second" }, session.Us.cardDeckPool.decks.Select(d => d.name));
			Assert.Equal(new long[] { 1, 3, 4 }, session.Us.cardDeckPool.decks[1].cards);
			Row(1, "HandleClickEditDeckBt");
			LabJobsTests.Run("send _EditDeckUiCtrl HandleClickChangeDeckNameBt", "wait 1", "type _DeckIn Renamed", "send DeckPopUpUi HandleClickConfirmBt", "wait 2");
			Assert.Equal("Renamed", session.Us.cardDeckPool.decks[1].name);
			LabJobsTests.Run("send _EditDeckUiCtrl HandleClickCancelBt", "wait 2");
			Row(1, "HandleClickDeleteDeckBt");
			LabJobsTests.Run("tap MsgPopUpUi(Clone)/_confirmAndCancelBtCtrl/_btCtrlList_0", "wait 2");
			Assert.Single(session.Us.cardDeckPool.decks);
			Assert.Single(Play.Shown<DeckListUiCtrl>().GetComponentsInChildren<DeckContentsUiCtrl>().Where(c => c.gameObject.activeInHierarchy));
		}
	}

	// The deck screens refuse an empty leader slot, deleting the default deck and a sixth deck.
	[Fact]
	public void DecksKeepTheirRules()
	{
		using (GameSession session = Decks(new long[0], new long[] { 1, 3, 4 }, new long[0], new long[0], new long[0]))
		{
			Row(0, "HandleClickDeleteDeckBt");
			Assert.Equal(CapDbMgr.GetCap("main_deck_can_not_deleted"), Message());
			Row(1, "HandleClickCopyDeckBt");
			Assert.Equal(CapDbMgr.GetCap("over_saved_deck_count"), Message());
			Row(0, "HandleClickEditDeckBt");
			Pick(1);
			LabJobsTests.Run("send _EditDeckUiCtrl HandleClickConfirmBt", "wait 1");
			Assert.Equal(CapDbMgr.GetCap("setting_leader_deck"), Message());
			Assert.Empty(session.Us.cardDeckPool.decks[0].cards);
		}
	}
}
