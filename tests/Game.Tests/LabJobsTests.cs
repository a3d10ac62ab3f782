using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

// The card lab, from home: enhance, evolve, extend level, skill enhance, socket training and equip, supporters, the card album.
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

	// a card with the cal of its first level table's top level
	static Entity.KaizinCard Top(long no, int id)
	{
		Entity.KaizinCard card = Card(no, id);
		card.cal = 1000;
		card.lv = 5;
		return card;
	}

	static Entity.PartsCard Part(long no)
	{
		return new Entity.PartsCard { itemNo = no, itemId = 20000001 };
	}

	// a card whose first socket is trained to the top
	static Entity.KaizinCard Trained(long no, int id)
	{
		Entity.KaizinCard card = Card(no, id);
		card.socks = new List<Entity.PartsSock> { new Entity.PartsSock { exp = 200 } };
		return card;
	}

	// a DNA set holding count pieces of the code parts 20000001 ask for
	static Entity.DnaSet Dna(int count)
	{
		List<Entity.DnaPiece> pieces = Enumerable.Range(0, 7).Select(i => new Entity.DnaPiece()).ToList();
		pieces[0].pieceCnt = count;
		return new Entity.DnaSet { compItemId = 10000002, pieces = pieces };
	}

	internal static void Run(params string[] lines)
	{
		foreach (string line in lines)
		{
			Host.Command(line);
		}
	}

	// taps the n-th shown object of that name, as a row of a list
	internal static void TapRow(string name, int n)
	{
		UICamera.Tap(StandInPlayer.Roots.SelectMany(r => r.GetComponentsInChildren<Transform>()).Where(t => t.name == name + "(Clone)" && t.gameObject.activeInHierarchy).ElementAt(n).gameObject);
		Host.Wait(1f);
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

	// Extend level from the lab's extend tab: the base at its top level takes its copy (not the locked one) and the price the screen shows; its level cap rises.
	[Fact]
	public void ExtendLevelRaisesTheCapWithACopy()
	{
		Entity.UnifiedStatus us;
		using (GameSession session = new GameSession("Lab", s => { s.kaizinCards.AddRange(new[] { Top(1, 10000001), Card(2, 10000001), Card(3, 10000002), Card(4, 10000001) }); SaveMgr.SaveLockKaizinCardList(new List<long> { 2 }); }))
		{
			us = session.Us;
			Run("send BottomMenuUi HandleClickBottomMenuUiKaizinLabBtEvent", "wait 2", "tap _menuCheckBoxList_2", "send _kaizinCardEnhanceMenuUiCtrl HandleClickBtEvent", "wait 2",
				"tap _baseCardUiCtrl", "wait 2", "tap ExtendLvBaseCardThumbUi", "wait 1", "tap _btCtrlList_0", "wait 2");
			Assert.Equal("500", Play.Shown<KaizinCardExtendLvUiCtrl>()._reqMoneyLb.text);
			Run("send KaizinCardExtendLvUi HandleClickExtendLvBt", "wait 2", "send KaizinCardExtendLvUi HandleSfxSkipBt", "wait 2");
			Assert.Equal("500", Play.Shown<TopMenuUiCtrl>()._moneyLb.GetComponent<UILabel>().text);
		}
		Assert.Equal(new long[] { 1, 2, 3 }, us.kaizinCards.Select(c => c.itemNo));
		Assert.Equal(1, us.kaizinCards[0].extLv);
		Assert.Equal(500, us.player.money);
	}

	// A base below its top level shows why and no extend button.
	[Fact]
	public void ExtendLevelWaitsForTheTopLevel()
	{
		using (new GameSession("Lab", s => s.kaizinCards.AddRange(new[] { Card(1, 10000001), Card(2, 10000001) })))
		{
			Run("send BottomMenuUi HandleClickBottomMenuUiKaizinLabBtEvent", "wait 2", "tap _menuCheckBoxList_2", "send _kaizinCardEnhanceMenuUiCtrl HandleClickBtEvent", "wait 2",
				"tap _baseCardUiCtrl", "wait 2", "tap ExtendLvBaseCardThumbUi", "wait 1", "tap _btCtrlList_0", "wait 2");
			KaizinCardExtendLvUiCtrl extend = Play.Shown<KaizinCardExtendLvUiCtrl>();
			Assert.Equal(CapDbMgr.GetCap("not_enough_lv"), extend._warningLb.text);
			Assert.False(extend._extendMaxLvBt.gameObject.activeSelf);
		}
	}

	// Skill enhance from the lab's skill tab: the skill goes one level up for the price shown, the stat protector ticked is used.
	[Fact]
	public void SkillEnhanceRaisesTheSkill()
	{
		Entity.UnifiedStatus us;
		using (GameSession session = new GameSession("Lab", s => { s.kaizinCards.Add(Card(1, 10000003)); s.normalItems[2] = 1; }))
		{
			us = session.Us;
			Run("send BottomMenuUi HandleClickBottomMenuUiKaizinLabBtEvent", "wait 2", "tap _menuCheckBoxList_3", "send _kaizinCardEnhanceMenuUiCtrl HandleClickBtEvent", "wait 2",
				"tap _baseCardUiCtrl", "wait 2", "tap ExtendLvBaseCardThumbUi", "wait 1", "tap _btCtrlList_0", "wait 2", "tap _useStatProtectorBt", "wait 1",
				"send KaizinSkillEnhanceUi HandleClickEnhanceBt", "wait 2");
			KaizinSkillEnhanceUiCtrl skill = Play.Shown<KaizinSkillEnhanceUiCtrl>();
			Assert.Equal("2/2", skill._resultUi._resultLvLb.text);
			Assert.False(skill._enhanceBt.gameObject.activeSelf);
		}
		Assert.Equal(1, us.kaizinCards[0].skillLv);
		Assert.Equal(800, us.player.money);
		Assert.Equal(0, us.normalItems[2]);
	}

	// Socket training from the card's detail: two parts fed to the first socket for their sell prices fill it to the top.
	[Fact]
	public void TrainingFillsTheSocketWithParts()
	{
		Entity.UnifiedStatus us;
		using (GameSession session = new GameSession("Lab", s => { s.kaizinCards.Add(Card(1, 10000001)); s.partsCards.AddRange(new[] { Part(11), Part(12) }); }))
		{
			us = session.Us;
			Run("send BottomMenuUi HandleClickBottomMenuUiMenuBtEvent", "send MenuPopUpUi HandleClickInventoryBt", "wait 2", "tap NewAnchor/InventoryKaizinCardThumbUi(Clone)", "wait 1",
				"send KaizinCardDetailInfoUi(Clone) HandleClickTrainingBt", "wait 2", "send KaizinCardTrainingUi HandleClickEmptyMaterialPartsCardUi", "wait 2");
			TapRow("MaterialPartsCardStatThumbUi", 0);
			TapRow("MaterialPartsCardStatThumbUi", 1);
			Run("send MaterialPartsCardSelectUi HandleClickEndSelectBt", "wait 2");
			Assert.Equal("100", Play.Shown<KaizinCardTrainingUiCtrl>()._reqMoneyLb.text);
			Run("send KaizinCardTrainingUi HandleClickTrainingBt", "wait 2");
			Assert.Equal("100.0%", Play.Shown<KaizinCardTrainingUiCtrl>()._equipPartsSlotUiCtrls[0]._trainingPercentLb.text);
		}
		Assert.Empty(us.partsCards);
		Assert.Equal(200, us.kaizinCards[0].socks[0].exp);
		Assert.Equal(900, us.player.money);
	}

	// Equip parts from the card's detail: a part goes into the trained socket for its sell price, with a DNA code for a better stat.
	[Fact]
	public void EquipPutsAPartIntoTheTrainedSocket()
	{
		Entity.UnifiedStatus us;
		using (GameSession session = new GameSession("Lab", s => { s.kaizinCards.Add(Trained(1, 10000001)); s.partsCards.AddRange(new[] { Part(11), Part(12) }); s.dnaSets.Add(Dna(1)); }))
		{
			us = session.Us;
			Run("send BottomMenuUi HandleClickBottomMenuUiMenuBtEvent", "send MenuPopUpUi HandleClickInventoryBt", "wait 2", "tap NewAnchor/InventoryKaizinCardThumbUi(Clone)", "wait 1",
				"send KaizinCardDetailInfoUi(Clone) HandleClickEquipPartsBt", "wait 2", "send KaizinCardEquipPartsUi HandleClickSelectPartsBt", "wait 2",
				"tap PartsCardStatThumbUi", "wait 1", "tap _btCtrlList_0", "wait 2", "tap _useDnaBt", "send KaizinCardEquipPartsUi HandleClickEquipPartsBt", "wait 2");
			Assert.Equal("950", Play.Shown<TopMenuUiCtrl>()._moneyLb.GetComponent<UILabel>().text);
		}
		Assert.Equal(new long[] { 12 }, us.partsCards.Select(c => c.itemNo));
		Assert.Equal(20000001, us.kaizinCards[0].socks[0].id);
		Assert.Equal(6, us.kaizinCards[0].socks[0].amt);
		Assert.Equal(0, us.dnaSets[0].pieces[0].pieceCnt);
	}

	// Supporter setup from the card's detail: the skill type, a SuperRare card from the candidates, confirmed; it is locked to the base for the price.
	[Fact]
	public void SupporterSetupLocksTheSupporter()
	{
		Entity.UnifiedStatus us;
		Entity.KaizinCard extended = Top(1, 10000001);
		extended.extLv = 1;
		using (GameSession session = new GameSession("Lab", s => s.kaizinCards.AddRange(new[] { extended, Card(2, 10000003), Card(3, 10000002) })))
		{
			us = session.Us;
			Run("send BottomMenuUi HandleClickBottomMenuUiMenuBtEvent", "send MenuPopUpUi HandleClickInventoryBt", "wait 2", "tap NewAnchor/InventoryKaizinCardThumbUi(Clone)", "wait 1",
				"send KaizinCardDetailInfoUi(Clone) HandleClickSupporterBt", "wait 2", "send _SupporterTypeFilterUiCtrl/_SelectedSortMethodUiPs/SelectedSortMethodUi(Clone) HandleClickSortMethodSelectBt", "wait 1");
			TapRow("ButtonContentsUi", (int)SupporterType.Skill);
			Assert.Single(Play.Shown<SupporterSceneUiCtrl>().GetComponentsInChildren<UnequippedKaizinCardItemUiCtrl>().Where(c => c.gameObject.activeInHierarchy));
			Run("tap SupporterCandidateUi", "wait 2", "send SupporterSceneUi HandleClickConfirmBt", "wait 1", "tap MsgPopUpUi(Clone)/_confirmAndCancelBtCtrl/_btCtrlList_0", "wait 2");
			Assert.NotNull(Play.Shown<InventoryKaizinCardUiCtrl>());
		}
		Assert.Equal((int)SupporterType.Skill, us.kaizinCards[0].supType);
		Assert.Equal(new long[] { 2 }, us.kaizinCards[0].sups);
		Assert.Equal((int)KaizinCardLockType.Supporter, us.kaizinCards[1].lockType);
		Assert.Equal(900, us.player.money);
	}
}
