using System.Linq;
using UnityEngine;
using Xunit;

// The battle missions of Mission's event tab: rounds of tactics battles, the paid continue, the reward spin and its paid second reward.
public class BattleMissionTests
{
	// a player holding three cards in the deck and ec EC, at the mission's list of that stage (3: battle, 4: assault)
	static GameSession Open(int stage, int ec = 0)
	{
		GameSession session = new GameSession("Dungeon", us =>
		{
			us.player.ec = ec;
			us.player.equippedItems.AddRange(new long[] { -1, -1, -1, -1 });
			for (long no = 1; no <= 3; no++)
			{
				us.kaizinCards.Add(new Entity.KaizinCard { itemNo = no, itemId = 10000000 + (int)no, lv = 1, socks = new System.Collections.Generic.List<Entity.PartsSock>(), sups = new System.Collections.Generic.List<long>() });
				us.cardDeckPool.decks[0].cards.Add(no);
				us.player.equippedItems.Add(no);
			}
		});
		Run("send BottomMenuUi HandleClickBottomMenuUiMissionBtEvent", "wait 2", "tap _menuCheckBoxList_1", "wait 2");
		UICamera.Tap(StandInPlayer.Roots.SelectMany(r => r.GetComponentsInChildren<EventStageInfoUiCtrl>()).First(s => s._areaNameLb.text == CapDbMgr.GetCap("stage_name_910" + stage + "000")).gameObject);
		Host.Wait(2f);
		return session;
	}

	static void Run(params string[] lines)
	{
		foreach (string line in lines)
			Host.Command(line);
	}

	[Fact]
	public void Explore()
	{
		System.IO.StreamWriter log = new System.IO.StreamWriter("/tmp/explore.log") { AutoFlush = true };
		System.Console.SetOut(log);
		System.Console.SetError(log);
		using (GameSession session = Open(3, 10))
		{
			Run("send BattleMissionContentsUi HandleClickEnterMissionBt", "wait 1", "send BattleModeSelectPopUpUi HandleClickConfirmBtEvent", "wait 5");
			for (int i = 0; i < 12; i++)
			{
				System.Console.WriteLine("==== turn " + i + " state " + Play.Shown<TacticsMachUiCtrl>()?.GetState() + " round " + ClCvCommonInterface.Instance._clCtrl.GetCurRoundIndex());
				foreach (UILabel lb in StandInPlayer.Roots.SelectMany(r => r.GetComponentsInChildren<UILabel>()).Where(x => x.gameObject.activeInHierarchy && (x.name == "_GutsLb" || x.name == "_msgLb"))) System.Console.WriteLine("  " + lb.name + " " + lb.text);
				TacticsMachUiCtrl tm = Play.Shown<TacticsMachUiCtrl>();
				if (tm != null) System.Console.WriteLine("  reels " + string.Join(",", tm._reelUiList.Select(r => r.GetComponent<ReelUiCtrl>()._isPlayingAni + "/" + r.GetComponent<ReelUiCtrl>()._isAvailable + "/" + typeof(ReelUiStateManager).GetField("_currentState", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(r.GetComponent<ReelUiCtrl>()._stateMgr) + "/" + r.GetComponent<UIReel>().goalCellIndex + "/" + r.GetComponent<UIReel>().GetCellIndex() + "/" + string.Join(":", new[] { "m_stage", "m_initialSpeed", "m_localTime", "m_stageToggleTime" }.Select(n => typeof(UIReel).GetField(n, System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(r.GetComponent<UIReel>()))))) + " stops " + string.Join(",", StandInPlayer.Roots.SelectMany(r => r.GetComponentsInChildren<StopReelBtCtrl>()).Select(b => b.gameObject.activeInHierarchy)) + " res " + (tm._tacticsMachResultCvData == null ? "null" : tm._tacticsMachResultCvData._slotPatternId.ToString()));
				BattleMissionScene sc = ClCvCommonInterface.Instance._clCtrl._clientLogic.GetScene(SceneId.BattleMissionScene) as BattleMissionScene;
				System.Console.WriteLine("  scene " + sc._battleMissionState + " " + sc._rewardTmSlotPattern + " rewards " + sc._battleMissionRewardList.Count + " ui " + Play.Shown<BattleMissionSceneUiCtrl>()?._battleMissionState + " handler " + (ClCvEventMgr.HandleReqTmResultDataCvEvent?.Target?.GetType().Name));
				foreach (PopUpUiCtrl p in StandInPlayer.Roots.SelectMany(r => r.GetComponentsInChildren<PopUpUiCtrl>()).Where(x => x.gameObject.activeInHierarchy)) System.Console.WriteLine("  popup " + p.GetType().Name);
				Run("tap _spinBtCtrl", "wait 1", "tap _stopReelBtPl/NewAnchor/StopReelBtUi(Clone)", "wait 1", "tap _stopReelBtPl/NewAnchor/StopReelBtUi(Clone)#2", "wait 1", "tap _stopReelBtPl/NewAnchor/StopReelBtUi(Clone)#3", "wait 4");
			}
			System.IO.File.WriteAllText("/tmp/explore.txt", Host.Show());
		}
	}
}
