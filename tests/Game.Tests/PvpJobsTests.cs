using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using Xunit;

// PvP from home's bottom Strike: the DNA strike picks a player holding the piece; the ranking tab shows the open season.
public class PvpJobsTests
{
	// the striker at home holding piece mine of DNA set 1 (card 10000002), a rival holding piece theirs
	static void Start(int mine, int theirs)
	{
		Play.Reset();
		SaveMgr.SaveAccountType(0);
		SaveMgr.SaveAccountId("striker");
		GameServer.Start(Play.Port);
		foreach (string name in new[] { "striker", "rival" })
		{
			Play.Post("/front/createAccount", "{\"accountId\":\"" + name + "\",\"idType\":0}");
			Play.Post("/front/createPlayer", "{\"accountId\":\"" + name + "\",\"idType\":0,\"playerName\":\"" + name + "\",\"kaizinType\":1}");
		}
		Give("striker", mine);
		Give("rival", theirs);
		Play.Boot();
		UICamera.Tap(Play.Shown<TitleSceneUiCtrl>().gameObject);
		Host.Wait(4f);
		Host.Command("send BottomMenuUi HandleClickBottomMenuUiStrikeBtEvent");
		Host.Wait(3f);
	}

	// as a mission would have left it: one piece in the server's state of that player
	static void Give(string accountId, int pieceNo)
	{
		IDictionary players = (IDictionary)typeof(GameServer).GetField("_players", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
		foreach (object account in players.Values)
		{
			if ((string)account.GetType().GetField("accountId").GetValue(account) == accountId)
			{
				Entity.DnaSet set = new Entity.DnaSet { compItemId = 10000002, pieces = new List<Entity.DnaPiece>() };
				for (int i = 0; i < 7; i++) set.pieces.Add(new Entity.DnaPiece { pieceCnt = i == pieceNo ? 1 : 0 });
				((Entity.UnifiedStatus)account.GetType().GetField("us").GetValue(account)).dnaSets.Add(set);
			}
		}
	}

	[Theory]
	[InlineData(1, true)]
	[InlineData(2, false)]
	public void StrikeFindsOnlyPlayersHoldingThePiece(int rivalPiece, bool found)
	{
		try
		{
			Start(0, rivalPiece);
			Assert.NotNull(Play.Shown<DnaInfoPageUiCtrl>());
			UICamera.Tap(Host.Find("_DnaCodeContentsUiPsList_1/DnaCodeContentsUi"));
			Host.Wait(1f);
			Host.Command("send _DnaCodeInfoUiCtrl HandleClickStrikeBt");
			Host.Wait(3f);
			Assert.NotNull(Play.Shown<DnaPvpPageUiCtrl>());
			StrikeTargetUiCtrl target = Play.Shown<StrikeTargetUiCtrl>();
			Assert.Equal(found, target != null);
			if (found)
			{
				target.HandleClickStrikeBt();
				Host.Wait(2f);
				StrikeConfirmUiCtrl confirm = Play.Shown<StrikeConfirmUiCtrl>();
				Assert.Equal("rival", confirm._leaderName.GetComponent<UILabel>().text);
			}
		}
		finally
		{
			GameServer.Stop();
		}
	}

	[Fact]
	public void RankingTabShowsTheOpenSeasonAndItsBoard()
	{
		try
		{
			Start(0, 1);
			UICamera.Tap(Host.Find("PvpSceneUi/_menuCheckBoxList_1"));
			Host.Wait(3f);
			RankingMyPageUiCtrl page = Play.Shown<RankingMyPageUiCtrl>();
			Assert.Equal("striker", page._playerNameLb.text);
			Assert.True(page._enterBattleBt.activeSelf);
			Host.Command("send RankingMyPageUi HandleClickRankingListPageBtEvent");
			Host.Wait(3f);
			Assert.NotNull(Play.Shown<RankingListPageUiCtrl>());
		}
		finally
		{
			GameServer.Stop();
		}
	}
}
