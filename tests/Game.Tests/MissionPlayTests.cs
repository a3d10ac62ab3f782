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
		using (GameSession session = new GameSession(setUp: Beginner))
		{
			long money = session.Us.player.money;
			Enter(0);
			for (int i = 0; i < 12 && Play.Shown<MissionAcquiredItemCalUiCtrl>() == null; i++)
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

	// the server's beginner buff: a level 1 player plays the beginners' odds
	static void Beginner(Entity.UnifiedStatus us)
	{
		us.beginnerBuffLv = 5;
	}

	static void Enter(int mode)
	{
		StandInPlayer.SendMessage(Play.Shown<BottomMenuUiCtrl>().gameObject, "HandleClickBottomMenuUiMissionBtEvent", null);
		Host.Wait(1f);
		UICamera.Tap(Play.Shown<AreaInfoUiCtrl>().gameObject);
		Host.Wait(1f);
		UICamera.Tap(Play.Shown<StageInfoUiCtrl>().gameObject);
		Host.Wait(1f);
		StandInPlayer.Roots.SelectMany(r => r.GetComponentsInChildren<MissionListItemUiCtrl>()).First(i => i._missionNameLb.text == "Shake Down the Shops").HandleClickEnterMissionBt();
		Host.Wait(1f);
		Play.Shown<MissionModeSelectPopUpUiCtrl>().HandleClickConfirmBtEvent();
		Host.Wait(4f);
	}

	// one spin left to stop by itself, then a tap on each card the spin brought
	static void Spin()
	{
		UICamera.Tap(Play.Shown<SmUi_SpinBtCtrl>().gameObject);
		for (int reel = 0; reel < 3; reel++)
		{
			Host.Wait(1.5f);
			UICamera.Tap(Play.Shown<StopSingleReelBtCtrl>().gameObject);
		}
		Host.Wait(4f);
		for (PopUpUiCtrl card; (card = (PopUpUiCtrl)Play.Shown<KaizinCardRewardUiCtrl>() ?? Play.Shown<PartsCardRewardUiCtrl>()) != null; Host.Wait(1f))
			UICamera.Tap(card.gameObject);
	}
}
