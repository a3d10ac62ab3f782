using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

// The battle missions of Mission's event tab: rounds of tactics battles, the paid continue, the reward spin and its paid second reward.
public class BattleMissionTests
{
	// a player at home with three cards in the deck and that much EC, at the stage's battle mission (3: Guard Gauntlet, 4: Fortress Assault)
	static GameSession Enter(int stage, int ec)
	{
		GameSession session = new GameSession("Dungeon", us =>
		{
			us.player.ec = ec;
			us.player.equippedItems.AddRange(new long[] { -1, -1, -1, -1 });
			for (long no = 1; no <= 3; no++)
			{
				us.kaizinCards.Add(new Entity.KaizinCard { itemNo = no, itemId = 10000000 + (int)no, lv = 1, socks = new List<Entity.PartsSock>(), sups = new List<long>() });
				us.cardDeckPool.decks[0].cards.Add(no);
				us.player.equippedItems.Add(no);
			}
		});
		Run("send BottomMenuUi HandleClickBottomMenuUiMissionBtEvent", "wait 2", "tap _menuCheckBoxList_1", "wait 2");
		UICamera.Tap(StandInPlayer.Roots.SelectMany(r => r.GetComponentsInChildren<EventStageInfoUiCtrl>()).First(s => s._areaNameLb.text == (stage == 3 ? "Hideout Raids" : "Assaults")).gameObject);
		Run("wait 2", "send BattleMissionContentsUi HandleClickEnterMissionBt", "wait 1", "send BattleModeSelectPopUpUi HandleClickConfirmBtEvent", "wait 5");
		return session;
	}

	static void Run(params string[] lines)
	{
		foreach (string line in lines)
			Host.Command(line);
	}

	// spins the tactics slot machine, stopping its reels, until a popup of that type shows
	static T Spin<T>() where T : Component
	{
		for (int turn = 0; turn < 20 && Play.Shown<T>() == null; turn++)
			Run("tap _spinBtCtrl", "wait 1", "tap _stopReelBtPl/NewAnchor/StopReelBtUi(Clone)", "wait 1", "tap _stopReelBtPl/NewAnchor/StopReelBtUi(Clone)#2", "wait 1",
				"tap _stopReelBtPl/NewAnchor/StopReelBtUi(Clone)#3", "wait 5");
		return Play.Shown<T>();
	}

	// what the player holds of each reward the server can give
	static long[] Held(Entity.UnifiedStatus us)
	{
		return new long[] { us.player.money, us.player.gachaTicket, us.kaizinCards.Count };
	}

	// the reward the mission's spin shows
	static Entity.RewardQuantity Shown()
	{
		List<Entity.RewardQuantity> rewards;
		ClCvCommonInterface.Instance._clCtrl.GetBattleMissionRewardList(out rewards);
		return rewards.Single();
	}

	// the money the coins the battle's result shows bring (Guard Gauntlet's exchange rate: 10 a coin)
	static long CoinMoney()
	{
		return 10 * Play.Shown<AcdBattleResultUi>().moneyLb.GetComponent<SfxDigitBoard>().number;
	}

	// the player holds what was held, each reward and the coins' money, no more and no less
	static void Given(long[] before, long coinMoney, Entity.UnifiedStatus us, params Entity.RewardQuantity[] rewards)
	{
		before[0] += coinMoney;
		foreach (Entity.RewardQuantity r in rewards)
			before[r.type == CommonDefine.RewardType.Money ? 0 : r.type == CommonDefine.RewardType.GachaTicket ? 1 : 2] += r.cnt;
		Assert.Equal(before, Held(us));
	}

	// Guard Gauntlet: both rounds won, the reward spun, the second reward declined; the server gives the drawn reward and counts the clear.
	[Fact]
	public void BattleMissionWonAndItsRewardTaken()
	{
		using (GameSession session = Enter(3, 0))
		{
			long[] before = Held(session.Us);
			BattleMissionRewardAgainPopUpUiCtrl again = Spin<BattleMissionRewardAgainPopUpUiCtrl>();
			Assert.Equal("Get the reward again for 3 EC?", again._AgainLb.text);
			Entity.RewardQuantity reward = Shown();
			Run("tap BattleMissionRewardAgainPopUpUi(Clone)/_btCtrl/_btCtrlList_1", "wait 3");
			long coinMoney = CoinMoney();
			Run("tap AcdBattleResultUi(Clone)", "wait 1", "tap AcdBattleResultUi(Clone)", "wait 4");
			Assert.NotNull(Play.Shown<MissionSelectUiCtrl>());
			Assert.Equal("Clears 1 / 2", Play.Shown<BattleMissionContentsUiCtrl>()._ReqRepeatCountLb.text);
			Given(before, coinMoney, session.Us, reward);
			Assert.Null(session.Us.missionRoom);
		}
	}

	// The second reward costs 3 EC and is given beside the first.
	[Fact]
	public void RewardAgainTakesEcAndGivesASecondReward()
	{
		using (GameSession session = Enter(3, 10))
		{
			long[] before = Held(session.Us);
			Spin<BattleMissionRewardAgainPopUpUiCtrl>();
			Entity.RewardQuantity first = Shown();
			Run("tap BattleMissionRewardAgainPopUpUi(Clone)/_btCtrl/_btCtrlList_0", "wait 2");
			Assert.NotNull(Spin<RewardConfirmUiCtrl>());
			Entity.RewardQuantity second = Shown();
			Assert.Equal(7, session.Us.player.ec);
			Run("tap RewardConfirmUi(Clone)/_confirmBt", "wait 3");
			long coinMoney = CoinMoney();
			Run("tap AcdBattleResultUi(Clone)", "wait 1", "tap AcdBattleResultUi(Clone)", "wait 4");
			Given(before, coinMoney, session.Us, first, second);
		}
	}

	// Fortress Assault's warden beats the deck: a continue takes 5 EC and restores the guts; without the EC the mission fails, uncleared.
	[Fact]
	public void LossOffersAContinueForEc()
	{
		using (GameSession session = Enter(4, 5))
		{
			MsgPopUpUiCtrl offer = Spin<MsgPopUpUiCtrl>();
			Assert.Equal("Continue the battle mission for 5 EC?", offer._msgLb.text);
			Run("tap MsgPopUpUi(Clone)/_confirmAndCancelBtCtrl/_btCtrlList_0", "wait 3");
			Assert.Equal(0, session.Us.player.ec);
			Assert.Null(Play.Shown<MsgPopUpUiCtrl>());
			Spin<MsgPopUpUiCtrl>();
			Run("tap MsgPopUpUi(Clone)/_confirmAndCancelBtCtrl/_btCtrlList_0", "wait 2");
			Assert.Equal("Not enough EC.", Play.Shown<MsgPopUpUiCtrl>()._msgLb.text);
			for (int i = 0; i < 4 && Play.Shown<MissionSelectUiCtrl>() == null; i++)
				Run("tap MsgPopUpUi(Clone)/_confirmBtCtrl/_btCtrlList_0", "tap MsgPopUpUi(Clone)", "tap SfxPopUpUi(Clone)", "wait 3");
			Assert.NotNull(Play.Shown<MissionSelectUiCtrl>());
			Assert.Equal("Clears 0 / 2", Play.Shown<BattleMissionContentsUiCtrl>()._ReqRepeatCountLb.text);
			Assert.Null(session.Us.missionRoom);
		}
	}
}
