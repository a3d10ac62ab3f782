/*
 * Drives the gacha, shop, bank and invite screens with Host commands, then checks the asset bar's
 * and shop's labels against the server-side status the session exposes. Most tests seed the
 * player's status through the session's setup callback, so each trace starts from known EC,
 * tickets or points. StorePurchase goes around the UI and feeds the store plugin's messages
 * straight to the AndroidToUnity object. Status reads the server's private _players table by
 * reflection. The last test runs without a session: it saves the account, starts GameServer itself
 * and stops it in a finally block.
 */
using Xunit;

// The gacha and shop jobs: paid box gacha, conspiracy gacha, item shop, EC purchase through the store.
public class ShopJobsTests
{
	/// <summary>
	/// Path prefix shared by the top asset bar's labels (tickets, EC, card count).
	/// </summary>
	const string Bar = "_UserAssetInfoBar/UserAssetInfoBarUi/";

	/// <summary>
	/// Commands run strictly in order; the "wait" entries give each tap's server round trip time to
	/// finish before the next tap.
	/// </summary>
	static void Do(params string[] commands)
	{
		foreach (string command in commands)
			Host.Command(command);
	}

	static string Label(string path)
	{
		return Host.Find(path).GetComponent<UILabel>().text;
	}

	// the store plugin's part: the item details, then a finished purchase of product 0
	static void StorePurchase(string order)
	{
		// The item details go first, then CheckPurchase carries the order string as purchaseData,
		// so a caller can send the same order twice.
		UnityEngine.StandInPlayer.SendMessage(Host.Find("AndroidToUnity"), "GetItemDetail", "[{\"_title\":\"EC\",\"_desc\":\"\",\"_price\":\"$1\",\"_index\":0}]");
		UnityEngine.StandInPlayer.SendMessage(Host.Find("AndroidToUnity"), "CheckPurchase", "{\"itemType\":\"inapp\",\"signature\":\"s\",\"purchaseData\":\"" + order + "\",\"productId\":\"ec_100\"}");
		// One second lets the server's answer to the purchase reach the UI before the caller reads
		// any label.
		Host.Wait(1f);
	}

	// A held ticket pays the single draw; the 11-card draw is paid with EC.
	[Fact]
	public void PremiumGachaDrawsOneOrElevenCardsForEc()
	{
		// Trace: the single draw takes the one ticket (1 to 0) and leaves EC at 200 with 1 card;
		// the 11-card draw then takes 110 EC (200 to 90) and adds 11 cards, 12 of 50.
		using (GameSession session = new GameSession("Gacha", us => { us.player.ec = 200; us.player.gachaTicket = 1; }))
		{
			Do("send BottomMenuUi HandleClickBottomMenuUiGachaBtEvent", "wait 2", "tap _premiumBtSp", "wait 1", "tap _btCtrlList_2", "wait 2");
			Assert.Equal("0", Label(Bar + "_TicketNumberLb"));
			Assert.Equal("200", Label(Bar + "_EcNumberLb"));
			Assert.Equal("1/50", Label(Bar + "_KaizinCountLb"));
			Do("tap _serialPremiumBtSp", "wait 1", "tap _btCtrlList_2", "wait 2");
			Assert.Equal("90", Label(Bar + "_EcNumberLb"));
			Assert.Equal("12/50", Label(Bar + "_KaizinCountLb"));
			Assert.Equal(12, session.Us.kaizinCards.Count);
			Assert.Equal(11, Play.Shown<SerialPremiumVerifyUiCtrl>().GetComponentsInChildren<KaizinCardFullMiniUiCtrl>().Length);
		}
	}

	// Too little EC for the draw: the popup's buy button opens the shop's bank page.
	[Fact]
	public void GachaWithoutEnoughEcOffersTheBank()
	{
		// No setup, so the player holds no EC, as the bank's "0" label confirms.
		using (new GameSession("Poor"))
		{
			Do("send BottomMenuUi HandleClickBottomMenuUiGachaBtEvent", "wait 2", "tap _premiumBtSp", "wait 1", "tap _btCtrlList_2", "wait 1",
				"tap _confirmAndCancelBtCtrl/_btCtrlList_0", "wait 2");
			Assert.NotNull(Play.Shown<ShopEmpireBankUiCtrl>());
			Assert.Equal("0", Label("ShopSceneUi/_ecLb"));
		}
	}

	// The box holds 35 cards (GachaDb): once they are drawn the next draw is refused, and a reset fills it again.
	[Fact]
	public void EmptiedBoxRefusesDrawsUntilReset()
	{
		// 400 EC covers three 11-card draws at 110 EC each (330 EC, 33 cards); the three single
		// draws then take the box's last 2 cards, and the third is refused.
		using (GameSession session = new GameSession("Boxer", us => us.player.ec = 400))
		{
			Do("send BottomMenuUi HandleClickBottomMenuUiGachaBtEvent", "wait 2");
			for (int i = 0; i < 3; i++)
				Do("tap _serialPremiumBtSp", "wait 1", "tap _btCtrlList_2", "wait 2");
			for (int i = 0; i < 3; i++)
				Do("tap _premiumBtSp", "wait 1", "tap _btCtrlList_2", "wait 2");
			// 33 + 2 = 35 cards, the full box; the refusal popup comes from the third single draw.
			Assert.Equal(35, session.Us.kaizinCards.Count);
			Assert.Equal(CapDbMgr.GetCap("gacha_box_shortage"), Play.Shown<MsgPopUpUiCtrl>()._msgLb.text);
			Do("tap MsgPopUpUi", "wait 1", "tap _premiumBtSp", "wait 1", "tap _btCtrlList_1", "wait 1", "tap _confirmAndCancelBtCtrl/_btCtrlList_0", "wait 2");
			Assert.Equal(CapDbMgr.GetCap("gacha_box_reset_success"), Play.Shown<MsgPopUpUiCtrl>()._msgLb.text);
			Do("tap MsgPopUpUi", "wait 1", "tap _premiumBtSp", "wait 1");
			Assert.Equal("30/30", Label("_boxCountLbList_0"));
		}
	}

	// The event gacha opens while the event of the player's event tickets runs; a draw spends one ticket.
	[Fact]
	public void EventGachaDrawsForAnEventTicket()
	{
		// The event's number 7 matches the player's eventGachaEventNo, which ties the two event
		// tickets to a running event.
		Entity.LiveEventScrap gachaEvent = new Entity.LiveEventScrap();
		gachaEvent.eventNo = 7;
		using (GameSession session = new GameSession("Eventer", us => { us.events.Add(gachaEvent); us.player.eventGachaEventNo = 7; us.player.eventGachaTicket = 2; }))
		{
			Do("send BottomMenuUi HandleClickBottomMenuUiGachaBtEvent", "wait 2", "tap _menuCheckBoxList_2", "wait 2",
				"send EventGachaUi HandleClickGachaBt", "wait 1", "tap _btCtrlList_2", "wait 2");
			Assert.Equal("1", Label(Bar + "_TicketNumberLb"));
			Assert.Equal(1, session.Us.player.eventGachaTicket);
			Assert.Single(session.Us.kaizinCards);
		}
	}

	[Fact]
	public void ConspiracyGachaSpendsAHundredPointsACard()
	{
		// Trace: a single draw takes 250 to 150; the serial draw with 150 points buys only one
		// more card for 100, leaving 50 and 2 cards in all.
		using (GameSession session = new GameSession("Plotter", us => us.player.cspPnt = 250))
		{
			Do("send BottomMenuUi HandleClickBottomMenuUiGachaBtEvent", "wait 2", "tap _menuCheckBoxList_3", "wait 2",
				"tap _conspiracyGachaLb", "wait 1", "tap _confirmAndCancelBtCtrl/_btCtrlList_0", "wait 2");
			Assert.Equal(150, session.Us.player.cspPnt);
			Do("tap _serialConspiracyGachaLb", "wait 1", "tap _confirmAndCancelBtCtrl/_btCtrlList_0", "wait 2");
			Assert.Equal(50, session.Us.player.cspPnt);
			Assert.Equal(2, session.Us.kaizinCards.Count);
		}
	}

	[Fact]
	public void ShopSellsAnItemForEc()
	{
		// One item costs 10 EC here: 100 to 90, and the first normal item's count goes from 0 to
		// 1.
		using (GameSession session = new GameSession("Buyer", us => us.player.ec = 100))
		{
			Do("send HomeUi HandleClickShopBt", "wait 2", "tap _shopItemContentsUiPl/NewAnchor/ShopItemContentsUi/_buyBtCtrl", "wait 1",
				"tap _confirmAndCancelBtCtrl/_btCtrlList_0", "wait 2");
			Assert.Equal("90", Label("ShopSceneUi/_ecLb"));
			Assert.Equal("1", Label("_shopItemContentsUiPl/NewAnchor/ShopItemContentsUi/_curItemCountLb"));
			Assert.Equal(1, session.Us.normalItems[0]);
		}
	}

	// The bank's buy asks the store; the server credits the EC only for a purchase the store charged.
	[Fact]
	public void EcPurchaseCreditsOnlyWhenPaid()
	{
		// With no setup, EC starts at 0, so any credit shows directly on the shop's label.
		using (new GameSession("Payer"))
		{
			// The details are sent before the bank page opens, in the same form StorePurchase
			// uses.
			UnityEngine.StandInPlayer.SendMessage(Host.Find("AndroidToUnity"), "GetItemDetail", "[{\"_title\":\"EC\",\"_desc\":\"\",\"_price\":\"$1\",\"_index\":0}]");
			Do("send HomeUi HandleClickShopBt", "wait 2", "tap _menuCheckBoxList_1", "wait 2", "tap _buyBtCtrl", "wait 1", "tap _confirmAndCancelBtCtrl/_btCtrlList_0", "wait 1");
			StorePurchase("unpaid-order");
			Assert.Equal("0", Label("ShopSceneUi/_ecLb"));
			Assert.Equal(CapDbMgr.GetCap("billing_error_not_charge_android"), Play.Shown<MsgPopUpUiCtrl>()._msgLb.text);
			// StorePaid is static server state, so the finally block resets it; otherwise it would
			// carry into later tests.
			GameServer.StorePaid = true;
			try
			{
				StorePurchase("paid-order");
				// The same paid order is sent twice, and the label reads 100, not 200: it is
				// credited once.
				StorePurchase("paid-order");
			}
			finally
			{
				GameServer.StorePaid = false;
			}
			Assert.Equal("100", Label("ShopSceneUi/_ecLb"));
		}
	}

	/// <summary>
	/// Walks the server's private static player table and reads each entry's public us field; it
	/// returns the first status whose player has that name, or null when none matches or an entry
	/// has no status yet.
	/// </summary>
	static Entity.UnifiedStatus Status(string name)
	{
		foreach (object account in ((System.Collections.IDictionary)typeof(GameServer).GetField("_players", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static).GetValue(null)).Values)
		{
			Entity.UnifiedStatus us = (Entity.UnifiedStatus)account.GetType().GetField("us").GetValue(account);
			if (us != null && us.player.name == name)
				return us;
		}
		return null;
	}

	// While an invite event runs, the menu's invite opens the page with the player's code and friends invited.
	[Fact]
	public void InvitePageShowsTheCodeDuringAnInviteEvent()
	{
		Entity.LiveEventScrap invite = new Entity.LiveEventScrap();
		invite.eventType = EventType.invite;
		invite.resId = 4001;
		// The event began an hour ago (3,600,000 ms) and runs two hours (7,200,000 ms), so the
		// current time falls inside its window.
		invite.beginTime = System.DateTimeOffset.UtcNow.ToUnixTimeMilliseconds() - 3600000;
		invite.endTime = invite.beginTime + 7200000;
		using (GameSession session = new GameSession("Inviter", us => { us.events.Add(invite); us.numInvite = 2; }))
		{
			Do("send BottomMenuUi HandleClickBottomMenuUiMenuBtEvent", "wait 1", "send MenuPopUpUi HandleInviteFriendBt", "wait 2");
			Assert.Equal(ClientViewFunc.encodePlayerId(session.Us.player.id), Label("InviteSceneUi/_inviteCodeLb"));
			Assert.Equal("Friends invited: 2", Label("InviteSceneUi/_invitedFriendCountLb"));
		}
	}

	// A new player enters a friend's code at character select; the friend is credited with the invite. Confirming the
	// empty input first asks the server, whose answer tells the player to enter a code.
	[Fact]
	public void NewPlayerEntersAFriendsInviteCode()
	{
		// The saved account type and id make the booted client log in as "invitee", an account
		// created below without a player, which leads to character select.
		Play.Reset();
		SaveMgr.SaveAccountType(0);
		SaveMgr.SaveAccountId("invitee");
		GameServer.Start(Play.Port);
		try
		{
			Play.Post("/front/createAccount", "{\"accountId\":\"friend\",\"idType\":0}");
			Play.Post("/front/createPlayer", "{\"accountId\":\"friend\",\"idType\":0,\"playerName\":\"Friend\",\"kaizinType\":1}");
			Play.Post("/front/createAccount", "{\"accountId\":\"invitee\",\"idType\":0}");
			Play.Boot();
			UICamera.Tap(Play.Shown<TitleSceneUiCtrl>().gameObject);
			Host.Wait(3f);
			Play.Shown<CharSelectSceneUiCtrl>().HandleClickSelectCharBt(1);
			CharConfirmUiCtrl confirm = Play.Shown<CharConfirmUiCtrl>();
			UICamera.Tap(confirm._inviteBtGo);
			Host.Wait(1f);
			// Confirming the still-empty input asks the server, whose answer fills the notice
			// label.
			Play.Shown<InviteCodeInputUiCtrl>().HandleClickConfirmBtEvent();
			Host.Wait(1f);
			Assert.Equal("Enter an invite code.", Play.Shown<InviteCodeInputUiCtrl>()._noticeLb.text);
			// Forty backspaces clear whatever the field holds before the friend's encoded id is
			// typed.
			UICamera.Type(Play.Shown<InviteCodeInputUiCtrl>()._codeIn.gameObject, new string('\b', 40) + ClientViewFunc.encodePlayerId(Status("Friend").player.id));
			Play.Shown<InviteCodeInputUiCtrl>().HandleClickConfirmBtEvent();
			Host.Wait(1f);
			Assert.NotNull(Play.Shown<InviteCodeInputConfirmUiCtrl>());
			// The name goes into the confirm popup kept from earlier, which the invite popups sit
			// on top of.
			UICamera.Type(confirm._playerNameIn, "Newbie");
			confirm.HandleClickCharConfirmUiConfirmBt();
			Host.Wait(2f);
			// The friend's invite count goes from 0 to 1, and the new player exists under the
			// typed name.
			Assert.Equal(1, Status("Friend").numInvite);
			Assert.NotNull(Status("Newbie"));
		}
		finally
		{
			// Stopping here ends the server this test started, even when an assertion fails.
			GameServer.Stop();
		}
	}
}
