using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

// Battles inside a mission room: the boss of the Boss's Den stage.
public class BattleJobsTests
{
	// a player with a deck of that many cards of that kind and level, as the deck screen would have left it, at the boss:
	// Mission -> Downtown -> Boss's Den -> Face the Boss
	static GameSession AtTheBoss(int cards, int itemId, int cal, int lastItemId = 0)
	{
		GameSession session = new GameSession("Fighter", us =>
		{
			Entity.CardDeck deck = new Entity.CardDeck { name = "1", cards = new List<long>() };
			us.player.equippedItems.AddRange(new long[] { -1, -1, -1, -1 });
			for (long no = 1; no <= cards; no++)
			{
				us.kaizinCards.Add(new Entity.KaizinCard { itemNo = no, itemId = (no == cards && lastItemId != 0) ? lastItemId : itemId, lv = 1, cal = cal, socks = new List<Entity.PartsSock>(), sups = new List<long>() });
				deck.cards.Add(no);
				us.player.equippedItems.Add(no);
			}
			us.cardDeckPool.decks[0].cards = deck.cards;
		});
		Host.Command("send BottomMenuUi HandleClickBottomMenuUiMissionBtEvent");
		Host.Wait(1f);
		Host.Command("tap AreaInfoUi");
		Host.Wait(1f);
		Host.Command("tap StageInfoUi(Clone)#2");
		Host.Wait(1f);
		Host.Command("tap MissionListItemUi(Clone)#2/_enterMissionBtGo");
		Host.Wait(8f);
		return session;
	}

	// spins the tactics slot machine, stopping its reels, until the battle's result pops up
	static AcdBattleResultUi Fight()
	{
		for (int turn = 0; turn < 12 && Play.Shown<AcdBattleResultUi>() == null; turn++)
		{
			Host.Command("tap _spinBtCtrl");
			Host.Wait(1f);
			Host.Command("tap _stopReelBtPl/NewAnchor/StopReelBtUi(Clone)");
			Host.Wait(0.5f);
			Host.Command("tap _stopReelBtPl/NewAnchor/StopReelBtUi(Clone)#2");
			Host.Wait(0.5f);
			Host.Command("tap _stopReelBtPl/NewAnchor/StopReelBtUi(Clone)#3");
			Host.Wait(8f);
		}
		return Play.Shown<AcdBattleResultUi>();
	}

	static void CloseResult()
	{
		Host.Command("tap AcdBattleResultUi(Clone)");
		Host.Wait(1f);
		Host.Command("tap AcdBattleResultUi(Clone)");
		Host.Wait(3f);
	}

	// The boss beaten: the stage's hero is cleared and the boss mission pays its exp, clear money and conspiracy points.
	[Fact]
	public void BossBattleFromTheStageToItsResult()
	{
		using (GameSession session = AtTheBoss(3, 10000003, 1000))
		{
			Assert.Equal("Iron Boss", Host.Find("_bossNameLb").GetComponent<UILabel>().text);
			long money = session.Us.player.money;
			Assert.NotNull(Fight());
			CloseResult();
			Assert.NotNull(Play.Shown<MissionSelectUiCtrl>());
			Assert.Equal((int)HeroClearState.Cleared, session.Us.missionAreaHeads[0].heroes[1]);
			Assert.Equal(money + 200, session.Us.player.money);
			Assert.Equal(10, session.Us.player.cspPnt);
			Assert.Null(session.Us.missionRoom);
		}
		// two cards of the player's type (1) and one of type 2: the type buff raises the two only
		using (GameSession session = AtTheBoss(3, 10000001, 1000, 10000003))
		{
			BattleUiData ui = (BattleUiData)typeof(BattleUiCtrl).GetField("_battleUiData", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(Play.Shown<BossBattleUiCtrl>());
			foreach (BattleKaizinCardCvData card in ui._userBattleKaizinCardDeckData._battleKaizinCardCvDataList)
				Assert.Equal(card._battlekaizinCardData._id == 10000001, card._battlekaizinCardData._attackPower > card._battlekaizinCardData.GetAttackPower());
		}
	}

	// A lone card falls to the boss: the room is cancelled, the hero stays and no money is paid; the 5 energy (level 1's) the boss mission took from the full energy stay spent.
	// Now and then the tactics slot draws provokes, whose evades and counters let the lone card beat the boss; such a fight is played again.
	[Fact]
	public void BossBattleLostCancelsTheRoom()
	{
		for (int fight = 1; ; fight++)
		{
			using (GameSession session = AtTheBoss(1, 10000001, 0))
			{
				long money = session.Us.player.money;
				Assert.NotNull(Fight());
				CloseResult();
				Assert.NotNull(Play.Shown<MissionSelectUiCtrl>());
				if (fight < 5 && session.Us.missionAreaHeads[0].heroes[1] == (int)HeroClearState.Cleared)
				{
					continue;
				}
				Assert.Equal((int)HeroClearState.Hidden, session.Us.missionAreaHeads[0].heroes[1]);
				Assert.Equal(money, session.Us.player.money);
				Assert.Equal(session.Us.player.maxEnergy - 5, session.Us.player.energy);
				Assert.Equal(10, session.Us.player.cspPnt);
				Assert.Null(session.Us.missionRoom);
				return;
			}
		}
	}

	// Leaving the boss from the slot machine's menu counts as a defeat: the room is cancelled, no battle end is paid.
	[Fact]
	public void RetreatFromTheBossCancelsTheRoom()
	{
		using (GameSession session = AtTheBoss(3, 10000003, 1000))
		{
			Host.Command("tap _SlotMachMenuBtCtrl");
			Host.Wait(1f);
			Host.Command("tap _smMenuUiCtrl");
			Host.Wait(1f);
			Host.Command("tap _confirmAndCancelBtCtrl/_btCtrlList_0");
			Host.Wait(3f);
			Assert.NotNull(Play.Shown<MissionSelectUiCtrl>());
			Assert.Equal((int)HeroClearState.Hidden, session.Us.missionAreaHeads[0].heroes[1]);
			Assert.Equal(0, session.Us.player.cspPnt);
			Assert.Null(session.Us.missionRoom);
		}
	}
}
