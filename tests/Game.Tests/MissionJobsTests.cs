using System.Linq;
using UnityEngine;
using Xunit;

public class MissionJobsTests
{
	// Home -> Mission -> area -> stage: the stage's missions are listed, the hirameki one locked.
	[Fact]
	public void MissionSelectListsTheStagesMissions()
	{
		using (new GameSession())
		{
			OpenStage();
			Assert.Equal(new[] { "Secret Stash", "Shake Down the Shops" }, Items().Select(i => i._missionNameLb.text));
			Assert.True(Items()[0]._LockUiCtrl.gameObject.activeSelf);
			Assert.False(Items()[1]._LockUiCtrl.gameObject.activeSelf);
		}
	}

	// A locked hirameki mission asks for points the new player lacks; nothing is unlocked.
	[Fact]
	public void LockedHiramekiMissionNeedsPoints()
	{
		using (new GameSession())
		{
			OpenStage();
			UICamera.Tap(Items()[0].gameObject);
			Host.Wait(1f);
			Assert.Equal("You need 2 hirameki points.", Play.Shown<MsgPopUpUiCtrl>()._msgLb.text);
			Assert.True(Items()[0]._LockUiCtrl.gameObject.activeSelf);
		}
	}

	// With the points, the confirmed unlock opens the mission and the server takes the points.
	[Fact]
	public void HiramekiPointsUnlockTheMission()
	{
		using (GameSession session = new GameSession(setUp: us => us.player.hiramekiPnt = 3))
		{
			OpenStage();
			UICamera.Tap(Items()[0].gameObject);
			Host.Wait(1f);
			Host.Command("tap _confirmAndCancelBtCtrl/_btCtrlList_0");
			Host.Wait(2f);
			Assert.False(Items()[0]._LockUiCtrl.gameObject.activeSelf);
			Assert.Equal(1, session.Us.player.hiramekiPnt);
			Assert.False(session.Us.missionAreaHeads[0].stages[0].missions[0].locked);
		}
	}

	// Entering a mission in normal mode: the server opens the room and takes its energy (3 at level 1).
	[Fact]
	public void EnteringAMissionTakesItsEnergy()
	{
		using (new GameSession())
		{
			OpenStage();
			Items()[1].HandleClickEnterMissionBt();
			Host.Wait(1f);
			Play.Shown<MissionModeSelectPopUpUiCtrl>().HandleClickConfirmBtEvent();
			Host.Wait(2f);
			Assert.NotNull(Play.Shown<MissionUiCtrl>());
			Assert.Equal(18, ClCvCommonInterface.Instance._clCtrl.GetCurEnergy());
		}
	}

	internal static void OpenStage()
	{
		StandInPlayer.SendMessage(Play.Shown<BottomMenuUiCtrl>().gameObject, "HandleClickBottomMenuUiMissionBtEvent", null);
		Host.Wait(1f);
		UICamera.Tap(Play.Shown<AreaInfoUiCtrl>().gameObject);
		Host.Wait(1f);
		UICamera.Tap(Play.Shown<StageInfoUiCtrl>().gameObject);
		Host.Wait(1f);
	}

	static MissionListItemUiCtrl[] Items()
	{
		return StandInPlayer.Roots.SelectMany(r => r.GetComponentsInChildren<MissionListItemUiCtrl>()).Where(i => i.gameObject.activeInHierarchy).ToArray();
	}
}
