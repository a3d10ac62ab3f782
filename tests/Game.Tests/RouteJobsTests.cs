using System.Linq;
using UnityEngine;
using Xunit;

// A new player's way to what each job needs: the welcome gifts, the events and players the server holds, the card album.
public class RouteJobsTests
{
	static void Run(params string[] lines)
	{
		foreach (string line in lines)
			Host.Command(line);
	}

	static string Label(string path)
	{
		return Host.Find(path).GetComponent<UILabel>().text;
	}

	// taps the shown row of that card
	static void TapCard<T>(int id) where T : KaizinCardLongTouchUiCtrl
	{
		UICamera.Tap(StandInPlayer.Roots.SelectMany(r => r.GetComponentsInChildren<T>()).First(c => c.gameObject.activeInHierarchy && c._kaizinCardItemUiCtrl._kaizinCardDataCv._id == id).gameObject);
		Host.Wait(1f);
	}

	const string AcceptAll = "send PresentUi HandleClickAllAcceptBtCb";
	const string OpenGifts = "tap _homeNotificationUiCtrl/_notificationIconList_0";
	const string AcceptOne = "send PresentContentsUi ClickAcceptBtCb";

	// The welcome gifts pay for an inventory extension in EC and fill the equip slots: a part, the second costume and base.
	[Fact]
	public void WelcomeGiftsExtendTheInventoryAndEquip()
	{
		using (GameSession session = new GameSession("Newbie"))
		{
			Run(OpenGifts, "wait 2", AcceptAll, "wait 2", "send BottomMenuUi HandleClickBottomMenuUiMenuBtEvent", "send MenuPopUpUi HandleClickInventoryBt", "wait 2",
				"send InventoryKaizinCardUi HandleClickInvenExtesionBt", "wait 1", "tap InvenExtensionUi/_buyEcBt", "wait 3",
				"tap _TabBtCtrlList_1", "wait 1", "tap NewAnchor/InventoryPartsCardThumbUi", "wait 1", "tap PartsCardSimpleInfoUi/_btCtrlList_0", "wait 2",
				"tap _TabBtCtrlList_2", "wait 1", "tap InventoryCostumeThumbUi(Clone)#2", "wait 1", "tap CostumeSimpleInfoUi/_btCtrlList_0", "wait 2",
				"tap _TabBtCtrlList_3", "wait 1", "tap InventoryAgitThumbUi(Clone)#2", "wait 1", "tap AgitSimpleInfoUi/_btCtrlList_0", "wait 2");
			Entity.UnifiedStatus us = session.Us;
			Assert.Equal(new[] { 55, 90 }, new[] { us.kaizinInvenSize, us.player.ec });
			Assert.Contains(us.player.equippedItems[(int)PartsCategory.Weapon], us.partsCards.Select(p => p.itemNo));
			Assert.Equal(new[] { 4, 2 }, new[] { us.player.costumeId, us.player.agitId });
		}
	}

	// The event the server holds opens the event gacha for the welcome tickets and the invite page; the welcome EC buys in the item shop.
	[Fact]
	public void WelcomeTicketsAndEcSpentInTheServersEvents()
	{
		using (GameSession session = new GameSession("Newbie"))
		{
			Run(OpenGifts, "wait 2", AcceptAll, "wait 2", "send BottomMenuUi HandleClickBottomMenuUiGachaBtEvent", "wait 2", "tap _menuCheckBoxList_2", "wait 2",
				"send EventGachaUi HandleClickGachaBt", "wait 1", "tap _btCtrlList_2", "wait 2");
			Entity.UnifiedStatus us = session.Us;
			Assert.Equal(new[] { 2, 15 }, new[] { us.player.eventGachaTicket, us.kaizinCards.Count });
			Run("send BottomMenuUi HandleClickBottomMenuUiHomeBtEvent", "wait 2", "send HomeUi HandleClickShopBt", "wait 2",
				"tap _shopItemContentsUiPl/NewAnchor/ShopItemContentsUi/_buyBtCtrl", "wait 1", "tap _confirmAndCancelBtCtrl/_btCtrlList_0", "wait 2");
			Assert.Equal(new[] { 90, 3 }, new[] { us.player.ec, us.normalItems[0] });
			Run("tap MsgPopUpUi", "send BottomMenuUi HandleClickBottomMenuUiMenuBtEvent", "wait 1", "send MenuPopUpUi HandleInviteFriendBt", "wait 2");
			Assert.Equal("Friends invited: 0", Label("InviteSceneUi/_invitedFriendCountLb"));
		}
	}

	// Ten welcome cards fed in two enhances bring an eleventh to its top level: evolve's button shows; the last copy extends it
	// instead, which opens a supporter slot for the welcome SuperRare card.
	[Fact]
	public void WelcomeCardsReachTheTopLevelAndTakeTheSuperRareSupporter()
	{
		string[] pickFive = { "tap _emptyMaterialKaizinCardUi", "wait 2", "tap MaterialKaizinCardItemUi", "tap MaterialKaizinCardItemUi#2", "tap MaterialKaizinCardItemUi#3",
			"tap MaterialKaizinCardItemUi#4", "tap MaterialKaizinCardItemUi#5", "wait 1", "send MaterialKaizinCardSelectUi HandleClickEndSelectBt", "wait 2",
			"send KaizinCardEnhanceUi HandleClickEnhanceBt", "wait 2", "send KaizinCardEnhanceUi HandleSfxSkipBt", "wait 2" };
		using (GameSession session = new GameSession("Newbie"))
		{
			Run(OpenGifts, "wait 2", AcceptOne, "wait 2", "tap MsgPopUpUi", AcceptOne, "wait 2", "tap MsgPopUpUi", "send BottomMenuUi HandleClickBottomMenuUiKaizinLabBtEvent", "wait 2",
				"tap _baseKaizinCardUiCtrl", "wait 2", "tap BaseKaizinCardItemUi", "wait 1", "tap _btCtrlList_0", "wait 2");
			Run(pickFive);
			Run(pickFive);
			Assert.Equal("5/5", Label("_enhanceResultInfoUi/_enhancedLvLb"));
			Run("tap _menuCheckBoxList_1", "send _kaizinCardEnhanceMenuUiCtrl HandleClickBtEvent", "wait 2", "tap _baseCardUiCtrl", "wait 2",
				"tap EvolveBaseCardThumbUi", "wait 2", "tap _btCtrlList_0", "wait 2");
			Assert.True(Play.Shown<KaizinCardEvolveUiCtrl>()._evolveBt.gameObject.activeSelf);
			Run("send BottomMenuUi HandleClickBottomMenuUiHomeBtEvent", "wait 2", "send BottomMenuUi HandleClickBottomMenuUiKaizinLabBtEvent", "wait 2",
				"tap _menuCheckBoxList_2", "send _kaizinCardEnhanceMenuUiCtrl HandleClickBtEvent", "wait 2", "tap _baseCardUiCtrl", "wait 2",
				"tap ExtendLvBaseCardThumbUi", "wait 1", "tap _btCtrlList_0", "wait 2", "send KaizinCardExtendLvUi HandleClickExtendLvBt", "wait 2",
				"send KaizinCardExtendLvUi HandleSfxSkipBt", "wait 2", "send BottomMenuUi HandleClickBottomMenuUiHomeBtEvent", "wait 2", OpenGifts, "wait 2", AcceptOne, "wait 2",
				"tap MsgPopUpUi", "send BottomMenuUi HandleClickBottomMenuUiMenuBtEvent", "send MenuPopUpUi HandleClickInventoryBt", "wait 2",
				"tap NewAnchor/InventoryKaizinCardThumbUi(Clone)#2", "wait 1", "send KaizinCardDetailInfoUi(Clone) HandleClickSupporterBt", "wait 2",
				"send _SupporterTypeFilterUiCtrl/_SelectedSortMethodUiPs/SelectedSortMethodUi(Clone) HandleClickSortMethodSelectBt", "wait 1", "tap ButtonContentsUi(Clone)#3", "wait 1",
				"tap SupporterCandidateUi", "wait 2", "send SupporterSceneUi HandleClickConfirmBt", "wait 1", "tap MsgPopUpUi(Clone)/_confirmAndCancelBtCtrl/_btCtrlList_0", "wait 2");
			Entity.KaizinCard pup = session.Us.kaizinCards.Single(c => c.itemId == 10000001);
			Assert.Equal(new[] { 1, (int)SupporterType.Skill }, new[] { pup.extLv, pup.supType });
			Assert.Equal(new[] { session.Us.kaizinCards.Single(c => c.itemId == 10000003).itemNo }, pup.sups);
		}
	}

	// The album from the menu: the row of the welcome card pays its reward once; the row missing cards offers none.
	[Fact]
	public void AlbumRowOfTheWelcomeCardPaysOnce()
	{
		using (GameSession session = new GameSession("Newbie"))
		{
			Run(OpenGifts, "wait 2", AcceptOne, "wait 2", "tap MsgPopUpUi", AcceptOne, "wait 2", "tap MsgPopUpUi",
				"send BottomMenuUi HandleClickBottomMenuUiMenuBtEvent", "wait 1", "tap _CollectionBt", "wait 2", "tap _TabBtCtrlList_0", "wait 3");
			CollectionListItemUiCtrl[] rows = StandInPlayer.Roots.SelectMany(r => r.GetComponentsInChildren<CollectionListItemUiCtrl>()).ToArray();
			Assert.Equal(new[] { true, false }, rows.Select(r => r._receiveRewardBt.activeSelf));
			Run("tap _receiveRewardBt", "wait 2");
			Assert.Equal("1000", Label("CollectionRewardConfirmUi/_rewardCountLb"));
			Run("tap _confirmBt", "wait 3");
			Assert.False(rows[0]._receiveRewardBt.activeSelf);
			Assert.Equal(5000, session.Us.player.money);
			Assert.Equal(new[] { 1 }, session.Us.cardAlbum.rewards);
		}
	}

	// The welcome cards of three groups make a deck the editor takes; a welcome DNA piece opens the strike, whose opponents are
	// the server's own players holding the missing piece, three cards each; the battle begins.
	[Fact]
	public void WelcomeDeckStrikesTheServersPlayers()
	{
		using (GameSession session = new GameSession("Newbie"))
		{
			Run(OpenGifts, "wait 2", AcceptAll, "wait 2", "send BottomMenuUi HandleClickBottomMenuUiMenuBtEvent", "send MenuPopUpUi HandleClickDeckBt", "wait 2",
				"send DeckContentsUi HandleClickEditDeckBt", "wait 3");
			foreach (int id in new[] { 10000001, 10000002, 10000003 })
				TapCard<UnequippedKaizinCardItemUiCtrl>(id);
			Run("send _EditDeckUiCtrl HandleClickConfirmBt", "wait 3");
			Entity.UnifiedStatus us = session.Us;
			Assert.Equal(new[] { 10000001, 10000002, 10000003 }, us.cardDeckPool.decks[0].cards.Where(no => no > 0).Select(no => us.kaizinCards.Single(c => c.itemNo == no).itemId).OrderBy(id => id));
			Run("send BottomMenuUi HandleClickBottomMenuUiHomeBtEvent", "wait 2", "send BottomMenuUi HandleClickBottomMenuUiStrikeBtEvent", "wait 3",
				"tap _DnaCodeContentsUiPsList_1/DnaCodeContentsUi", "wait 1", "send _DnaCodeInfoUiCtrl HandleClickStrikeBt", "wait 3");
			StrikeTargetUiCtrl target = Play.Shown<StrikeTargetUiCtrl>();
			Assert.Equal("Ryu", target._nameLb.GetComponent<UILabel>().text);
			Assert.Equal(3, target.GetComponentsInChildren<KaizinCardThumbUiCtrl>().Count(t => t.gameObject.activeInHierarchy));
			int energy = us.player.battleEnergy;
			Run("send StrikeTargetUi HandleClickStrikeBt", "wait 2", "send StrikeConfirmUi HandleClickConfirmBt", "wait 1", "send BattleModeSelectPopUpUi HandleClickConfirmBtEvent", "wait 3");
			Assert.Equal(energy - 1, us.player.battleEnergy);
			Assert.NotNull(Play.Shown<PvpBattleUiCtrl>());
		}
	}
}
