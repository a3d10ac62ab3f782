using Xunit;

// The card lab, from home: enhance, evolve, extend level, skill enhance, socket training and equip, the card album.
public class LabJobsTests
{
	static Entity.KaizinCard Card(long no, int id)
	{
		Entity.KaizinCard card = new Entity.KaizinCard();
		card.itemNo = no;
		card.itemId = id;
		card.lv = 1;
		return card;
	}

	// Enhance from the bottom menu: pick a base card, one material, enhance; the material is fed to the base.
	[Fact]
	public void EnhanceFeedsMaterialToBaseCard()
	{
		Entity.UnifiedStatus us;
		using (GameSession session = new GameSession("Lab", s => s.kaizinCards.AddRange(new[] { Card(1, 10000001), Card(2, 10000001), Card(3, 10000002) })))
		{
			us = session.Us;
			foreach (string line in new[] { "send BottomMenuUi HandleClickBottomMenuUiKaizinLabBtEvent", "wait 2", "tap _baseKaizinCardUiCtrl", "wait 2",
				"tap BaseKaizinCardItemUi", "wait 1", "tap _btCtrlList_0", "wait 2", "tap _emptyMaterialKaizinCardUi", "wait 2", "tap MaterialKaizinCardItemUi", "wait 1",
				"send MaterialKaizinCardSelectUi HandleClickEndSelectBt", "wait 2", "send KaizinCardEnhanceUi HandleClickEnhanceBt", "wait 2", "send KaizinCardEnhanceUi HandleSfxSkipBt", "wait 2" })
				Host.Command(line);
		}
		EnhanceResultUiCtrl result = Play.Shown<EnhanceResultUiCtrl>();
		Assert.Equal("1/5", result._sourceLvLb.text);
		Assert.Equal("2/5", result._enhancedLvLb.text);
		Assert.Equal(2, us.kaizinCards.Count);
		Assert.Equal(100, us.kaizinCards.Find(c => c.itemNo == 3).cal);
		Assert.Equal(800, us.player.money);
	}

	// Evolve from the lab's evolve tab: pick the base at its top level, its copy is found as material, evolve; the base becomes the recipe's target.
	[Fact]
	public void EvolveTurnsBaseIntoTargetCard()
	{
		Entity.UnifiedStatus us;
		Entity.KaizinCard top = Card(1, 10000001);
		top.cal = 1000;
		top.lv = 5;
		using (GameSession session = new GameSession("Lab", s => s.kaizinCards.AddRange(new[] { top, Card(2, 10000001) })))
		{
			us = session.Us;
			foreach (string line in new[] { "send BottomMenuUi HandleClickBottomMenuUiKaizinLabBtEvent", "wait 2", "tap _menuCheckBoxList_1",
				"send _kaizinCardEnhanceMenuUiCtrl HandleClickBtEvent", "wait 2", "tap _baseCardUiCtrl", "wait 2", "tap EvolveBaseCardThumbUi", "wait 2",
				"tap _btCtrlList_0", "wait 2", "send KaizinCardEvolveUi HandleClickEvolveBt", "wait 3" })
				Host.Command(line);
		}
		Assert.Equal("900", Play.Shown<TopMenuUiCtrl>()._moneyLb.GetComponent<UILabel>().text);
		Assert.Equal(10000002, Assert.Single(us.kaizinCards).itemId);
		Assert.Equal(900, us.player.money);
	}
}
