using System.Linq;
using UnityEngine;
using Xunit;

public class MissionPlayTests
{
	// A mission played to its end: the spins' patterns move the conquest on, the cleared mission settles
	// through missionRoom/end and the player is back at the stage's missions with the takings.
	[Fact]
	public void AMissionIsPlayedToItsSettlement()
	{
		using (GameSession session = new GameSession(setUp: RaidJobsTests.Deck))
		{
			long money = session.Us.player.money;
			Enter();
			for (int i = 0; i < 20 && Play.Shown<MissionAcquiredItemCalUiCtrl>() == null; i++)
				Spin();
			MissionAcquiredItemCalUiCtrl cal = Play.Shown<MissionAcquiredItemCalUiCtrl>();
			Assert.NotNull(cal);
			UICamera.Tap(cal.gameObject);
			UICamera.Tap(cal.gameObject);
			Host.Wait(2f);
			UICamera.Tap(Play.Shown<MsgPopUpUiCtrl>().gameObject);
			Host.Wait(3f);
			Assert.NotNull(Play.Shown<MissionSelectUiCtrl>());
			Assert.Null(session.Us.missionRoom);
			Assert.Equal(1, session.Us.missionAreaHeads[0].stages[0].missions.Find(m => m.id == 1101001).repeat);
			Assert.True(session.Us.player.money > money);
		}
	}

	// In final mode a beginner's spins pay no coins: the coins run out, the mission fails, and giving up
	// closes the room through missionRoom/cancel without the takings.
	[Fact]
	public void RunningOutOfCoinsFailsTheMission()
	{
		using (GameSession session = new GameSession(setUp: FeverCleared))
		{
			long money = session.Us.player.money;
			Enter();
			Assert.Equal("Final", Play.Shown<ConquestMachNewUiCtrl>()._missionLvLb.text);
			MissionFailUiCtrl fail = SpinToFail();
			StandInPlayer.SendMessage(fail.gameObject, "HandleClickCancelBtEvent", null);
			Host.Wait(4f);
			Assert.NotNull(Play.Shown<MissionSelectUiCtrl>());
			Assert.Null(session.Us.missionRoom);
			Assert.Equal(money, session.Us.player.money);
		}
	}

	// Resurrection takes the mission's energy again and gives the coins back: the spins go on.
	[Fact]
	public void ResurrectionBuysTheCoinsBackWithEnergy()
	{
		using (GameSession session = new GameSession(setUp: FeverCleared))
		{
			Enter();
			int energy = session.Us.player.energy;
			StandInPlayer.SendMessage(SpinToFail().gameObject, "HandleClickRecoverFromEnergyBtEvent", null);
			Host.Wait(2f);
			Assert.Equal(energy - 3, session.Us.player.energy);
			Assert.Null(Play.Shown<MissionFailUiCtrl>());
			Spin();
			Assert.Equal(SmUiState_Index.SPIN_READY, Play.Shown<ConquestMachNewUiCtrl>().GetState());
		}
	}

	// Leaving from the slot machine's menu, once confirmed, closes the room without the takings.
	[Fact]
	public void LeavingEarlyClosesTheRoom()
	{
		using (GameSession session = new GameSession(setUp: RaidJobsTests.Deck))
		{
			Enter();
			Spin();
			UICamera.Tap(Play.Shown<SmUi_MenuBtCtrl>().gameObject);
			UICamera.Tap(Play.Shown<SmMenuUi_ExitBtCtrl>().gameObject);
			Host.Wait(1f);
			Host.Command("tap _confirmAndCancelBtCtrl/_btCtrlList_0");
			Host.Wait(4f);
			Assert.NotNull(Play.Shown<MissionSelectUiCtrl>());
			Assert.Null(session.Us.missionRoom);
			Assert.Equal(0, session.Us.missionAreaHeads[0].stages[0].missions.Find(m => m.id == 1101001).repeat);
		}
	}

	// A two-burst meets another of the server's players; asking them to be friends sends the request.
	[Fact]
	public void APlayerMetInAMissionIsAskedToBeAFriend()
	{
		using (new GameSession(setUp: FeverCleared))
		{
			Enter();
			for (int i = 0; i < 8 && Play.Shown<EncounterOtherPlayerUiCtrl>() == null; i++)
				Spin(false);
			EncounterOtherPlayerUiCtrl met = Play.Shown<EncounterOtherPlayerUiCtrl>();
			Assert.Equal("Ryu", met._nameLb.text);
			StandInPlayer.SendMessage(met.gameObject, "HandleClickReqFriendBtEvent", null);
			Host.Wait(2f);
			Assert.Equal(CapDbMgr.GetCap("request_friend"), Play.Shown<MsgPopUpUiCtrl>()._msgLb.text);
		}
	}

	static MissionFailUiCtrl SpinToFail()
	{
		for (int i = 0; i < 30 && Play.Shown<MissionFailUiCtrl>() == null; i++)
			Spin();
		Assert.NotNull(Play.Shown<MissionFailUiCtrl>());
		return Play.Shown<MissionFailUiCtrl>();
	}

	// a new player (with the beginners' odds at level 1) who has cleared the mission's normal and fever modes, with a lone card
	// that loses the street fights the reels land (a won fight pays coins, and these tests run the coins out)
	static void FeverCleared(Entity.UnifiedStatus us)
	{
		AcdBattleTests.LoneCard(us);
		Entity.Mission mission = new Entity.Mission { id = 1101001, lv = 1, repeat = 2, cards = new System.Collections.Generic.List<int> { 0 } };
		Entity.MissionStage stage = new Entity.MissionStage { id = 1101000, cards = new System.Collections.Generic.List<int>(), missions = new System.Collections.Generic.List<Entity.Mission> { mission } };
		us.missionAreaHeads.Add(new Entity.MissionArea { id = 1100000, heroes = new System.Collections.Generic.List<int>(), stages = new System.Collections.Generic.List<Entity.MissionStage> { stage } });
	}

	static void Enter()
	{
		MissionJobsTests.OpenStage();
		StandInPlayer.Roots.SelectMany(r => r.GetComponentsInChildren<MissionListItemUiCtrl>()).First(i => i._missionNameLb.text == "Shake Down the Shops").HandleClickEnterMissionBt();
		Host.Wait(1f);
		Play.Shown<MissionModeSelectPopUpUiCtrl>().HandleClickConfirmBtEvent();
		Host.Wait(4f);
	}

	// one spin, its reels stopped one by one, a street fight or rail battle it brings fought out, then a tap on each card the spin brought; a player met is passed by
	static void Spin(bool passBy = true)
	{
		PassBy(passBy);
		UICamera.Tap(Play.Shown<SmUi_SpinBtCtrl>().gameObject);
		for (int reel = 0; reel < 3; reel++)
		{
			Host.Wait(1.5f);
			UICamera.Tap(Play.Shown<StopSingleReelBtCtrl>().gameObject);
		}
		Host.Wait(4f);
		if (Play.Shown<AcdBattleUiCtrl>() != null)
			AcdBattleTests.FightToResult();
		if (Play.Shown<RaidBattleUiCtrl>() != null)
		{
			Assert.NotNull(RaidJobsTests.Fight());
			Host.Command("tap RaidBattleResultUi(Clone)");
			Host.Wait(6f);
		}
		for (PopUpUiCtrl card; (card = (PopUpUiCtrl)Play.Shown<KaizinCardRewardUiCtrl>() ?? Play.Shown<PartsCardRewardUiCtrl>()) != null; Host.Wait(1f))
			UICamera.Tap(card.gameObject);
		PassBy(passBy);
	}

	static void PassBy(bool passBy)
	{
		if (passBy && Play.Shown<EncounterOtherPlayerUiCtrl>() != null)
		{
			StandInPlayer.SendMessage(Play.Shown<EncounterOtherPlayerUiCtrl>().gameObject, "HandleClickIgnoreBtEvent", null);
			Host.Wait(1f);
		}
	}
}
