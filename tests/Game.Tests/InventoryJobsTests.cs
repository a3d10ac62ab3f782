using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

// The inventory opened from the menu: cards, parts, costumes, bases, items; equip; supporters; decks.
public class InventoryJobsTests
{
	static Entity.KaizinCard Card(long no, int id)
	{
		Entity.KaizinCard card = new Entity.KaizinCard();
		card.itemNo = no;
		card.itemId = id;
		card.lv = 1;
		card.socks = new List<Entity.PartsSock>();
		card.sups = new List<long>();
		return card;
	}

	// at home with that status, then Menu > Inventory and the tab
	static GameSession Inventory(Action<Entity.UnifiedStatus> setUp, int tab = 0)
	{
		GameSession session = new GameSession("inv", setUp);
		Run("send BottomMenuUi HandleClickBottomMenuUiMenuBtEvent", "send MenuPopUpUi HandleClickInventoryBt", "wait 2", tab > 0 ? "tap _TabBtCtrlList_" + tab : "", "wait 1");
		return session;
	}

	static void Run(params string[] lines)
	{
		foreach (string line in lines)
		{
			Host.Command(line);
		}
	}

	static string Label(string path)
	{
		return Host.Find(path).GetComponent<UILabel>().text;
	}

	// taps the thumb (the slot's owner) showing what pick matches
	static void TapThumb<T>(Func<T, bool> pick) where T : Component
	{
		T shown = StandInPlayer.Roots.SelectMany(r => r.GetComponentsInChildren<T>()).First(c => c.gameObject.activeInHierarchy && pick(c));
		UICamera.Tap(shown.transform.parent.parent.gameObject);
		Host.Wait(1f);
	}

	const string ConfirmMsg = "tap MsgPopUpUi(Clone)/_confirmAndCancelBtCtrl/_btCtrlList_0";

	// Sell mode picks the cards of the chosen rarity but never a locked one; the server pays each card's price.
	[Fact]
	public void SellingCardsKeepsTheLockedOne()
	{
		using (GameSession s = Inventory(us => us.kaizinCards.AddRange(new[] { Card(1, 10000001), Card(2, 10000001), Card(3, 10000002) })))
		{
			long locked = Host.Find("NewAnchor/InventoryKaizinCardThumbUi(Clone)").GetComponent<InventoryKaizinCardThumbUiCtrl>()._kaizinCardItemUiCtrl._kaizinCardDataCv._no;
			Run("tap NewAnchor/InventoryKaizinCardThumbUi(Clone)", "wait 1", "tap KaizinCardDetailInfoUi(Clone)/_btCtrlList_0", "wait 1",
				"send InventoryKaizinCardUi(Clone) HandleClickSellModeBtEvent", "wait 1", "tap _SelectRarityBtCtrlList_1",
				"send SelectCardRarityTypePopUpUi(Clone) HandleClickOkBtEvent", "wait 2",
				"send InventoryKaizinCardUi(Clone) HandleClickConfirmBtEvent", "wait 1", ConfirmMsg, "wait 2");
			Assert.Equal(new[] { locked }, s.Us.kaizinCards.Select(c => c.itemNo));
			Assert.Equal(1200, s.Us.player.money);
			Assert.Equal("1/50", Label("InventoryKaizinCardUi(Clone)/_countLb"));
			Assert.Equal("1200", Label("TopMenuUi(Clone)/_moneyLb"));
		}
	}

	// The sort popup's 11 choices: "Highest rarity first" shows on the sort button and puts the SuperRare card first.
	[Fact]
	public void SortingCardsByRarityPutsTheSuperRareFirst()
	{
		using (Inventory(us => us.kaizinCards.AddRange(new[] { Card(1, 10000001), Card(2, 10000003) })))
		{
			Run("send _sortUiCtrl/_SelectedSortMethodUiPs/SelectedSortMethodUi(Clone) HandleClickSortMethodSelectBt", "wait 1", "tap ButtonContentsUi(Clone)#5", "wait 1");
			Assert.Equal("Highest rarity first", Label("_sortUiCtrl/_SelectedSortMethodUiPs/SelectedSortMethodUi(Clone)/_selectedSortMethodLb"));
			Assert.Equal(10000003, Host.Find("NewAnchor/InventoryKaizinCardThumbUi(Clone)").GetComponent<InventoryKaizinCardThumbUiCtrl>()._kaizinCardItemUiCtrl._kaizinCardDataCv._id);
		}
	}

	// Breaking cards down removes them for one spirit stone each.
	[Fact]
	public void BreakingCardsDownGivesSpiritStones()
	{
		using (GameSession s = Inventory(us => us.kaizinCards.AddRange(new[] { Card(1, 10000001), Card(2, 10000002) })))
		{
			Run("send InventoryKaizinCardUi(Clone) HandleClickBreakDownModeBtEvent", "wait 1", "tap _SelectRarityBtCtrlList_1",
				"send SelectCardRarityTypePopUpUi(Clone) HandleClickOkBtEvent", "wait 2",
				"send InventoryKaizinCardUi(Clone) HandleClickConfirmBtEvent", "wait 1", ConfirmMsg, "wait 2");
			Assert.Empty(s.Us.kaizinCards);
			Assert.Equal(2, s.Us.normalItems[(int)NormalItemId.SpiritStone]);
			Assert.NotNull(Play.Shown<BreakDownResultPopUpUiCtrl>());
			Assert.Equal("0/50", Label("InventoryKaizinCardUi(Clone)/_countLb"));
		}
	}

	// A full potion from the item tab refills the energy and is used up.
	[Fact]
	public void UsingAPotionRefillsEnergy()
	{
		using (GameSession s = Inventory(us => { us.normalItems[1] = 2; us.player.energy = 5; }, 4))
		{
			Run("tap NewAnchor/InventoryNormalItemThumbUi(Clone)", "wait 1", "tap NormalItemSimpleInfoUi(Clone)/_btCtrlList_1", "wait 2");
			Assert.Equal(1, s.Us.normalItems[1]);
			Assert.Equal(s.Us.player.maxEnergy, s.Us.player.energy);
			Assert.Equal(s.Us.player.maxEnergy + "/" + s.Us.player.maxEnergy, Label("TopMenuUi(Clone)/_energyLb"));
		}
	}

	// The card inventory grows by the offered slots for the offered money.
	[Fact]
	public void ExpandingTheInventoryCostsMoney()
	{
		using (GameSession s = Inventory(us => us.player.money = 6000))
		{
			Run("send InventoryKaizinCardUi(Clone) HandleClickInvenExtesionBt", "wait 1", "tap InvenExtensionUi(Clone)/_buyMoneyBt", "wait 3");
			Assert.Equal(55, s.Us.kaizinInvenSize);
			Assert.Equal(1000, s.Us.player.money);
			Assert.Equal("0/55", Label("InventoryKaizinCardUi(Clone)/_countLb"));
		}
	}

	// A weapon equips into the weapon slot.
	[Fact]
	public void EquippingAPartFillsItsSlot()
	{
		using (GameSession s = Inventory(us => us.partsCards.Add(new Entity.PartsCard { itemNo = 4, itemId = 1 }), 1))
		{
			Run("tap NewAnchor/InventoryPartsCardThumbUi(Clone)", "wait 1", "tap PartsCardSimpleInfoUi(Clone)/_btCtrlList_0", "wait 2");
			Assert.Equal(4, s.Us.player.equippedItems[(int)PartsCategory.Weapon]);
		}
	}

	// Equipping another owned costume changes the player's costume.
	[Fact]
	public void EquippingACostume()
	{
		using (GameSession s = Inventory(us => us.costumes.Add(new Entity.Costume { id = 4, lv = 1 }), 2))
		{
			TapThumb<CostumeThumbUiCtrl>(c => c._costumeDataCv._id == 4);
			Run("tap CostumeSimpleInfoUi(Clone)/_btCtrlList_0", "wait 2");
			Assert.Equal(4, s.Us.player.costumeId);
		}
	}

	// Using another deck from the deck list makes it the active one and equips its cards.
	[Fact]
	public void UsingADeckEquipsItsCards()
	{
		using (GameSession s = new GameSession("inv", us => { us.kaizinCards.AddRange(new[] { Card(1, 10000001), Card(2, 10000002), Card(3, 10000003) }); us.cardDeckPool.decks[0].cards.AddRange(new long[] { 2, 1, 3 }); us.cardDeckPool.decks.Add(new Entity.CardDeck { name = "", cards = new List<long> { 1, 2, 3 } }); }))
		{
			Run("send BottomMenuUi HandleClickBottomMenuUiMenuBtEvent", "send MenuPopUpUi HandleClickDeckBt", "wait 2");
			StandInPlayer.Roots.SelectMany(r => r.GetComponentsInChildren<DeckContentsUiCtrl>()).ElementAt(1).HandleClickUseDeckBt();
			Host.Wait(2f);
			Assert.Equal(1, s.Us.cardDeckPool.activeDeck);
			Assert.Equal(1, s.Us.player.equippedItems[CommonDefine.EquipmentSlotType.Kaizin0]);
		}
	}

	// Equipping another owned base changes the player's base.
	[Fact]
	public void EquippingABase()
	{
		using (GameSession s = Inventory(us => us.agits.Add(2), 3))
		{
			TapThumb<AgitThumbUiCtrl>(a => a._agitDataCv._id == 2);
			Run("tap AgitSimpleInfoUi(Clone)/_btCtrlList_0", "wait 2");
			Assert.Equal(2, s.Us.player.agitId);
		}
	}
}
