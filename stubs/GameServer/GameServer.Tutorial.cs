// Stands in for the game server's tutorials: the scene-event keys each player has cleared, and the rewards of TutorialRewardDb they pay.
using System;
using System.Collections.Generic;
using JsonFx.Json;

public static partial class GameServer
{
	// the TutorialRewardDb rows each player has checked out
	static readonly Dictionary<long, HashSet<int>> _tutorialCheckouts = new Dictionary<long, HashSet<int>>();

	// tutorial/{key}/complete2: the first clear of a key keeps it and pays the rewards named for it; a clear again pays nothing
	static string TutorialComplete(Account account, string key)
	{
		Entity.CompleteTutorialResult result = new Entity.CompleteTutorialResult();
		result.uc = new Entity.UnifiedChanged();
		result.rewardIds = new List<int>();
		if (!account.us.tutorials.Contains(key))
		{
			account.us.tutorials.Add(key);
			foreach (TutorialRewardDbData reward in Load<TutorialRewardDbData>("TutorialRewardDb").FindAll(r => r.sceneEventKey == key))
			{
				GiveReward(account, Reward(reward.rewardType, reward.rewardId, reward.rewardCnt), result.uc);
				result.rewardIds.Add(reward.id);
			}
		}
		return JsonWriter.Serialize(result);
	}

	// checkoutTutorial/{id}: the premium gacha's tutorial draw, that row's reward for one premium ticket (as useGachaTicket), paid once to each player
	static string TutorialCheckout(Account account, int rewardId, ref int status)
	{
		TutorialRewardDbData reward = Load<TutorialRewardDbData>("TutorialRewardDb").Find(r => r.id == rewardId);
		if (reward == null)
		{
			return Error(ErrorDefine.ELEMENT_NOT_FOUND, "tutorial reward " + rewardId, ref status);
		}
		if (account.player.gachaTicket < 1)
		{
			return Error(ErrorDefine.NOT_ENOUGH_GACHA_TICKET, "tutorial reward " + rewardId, ref status);
		}
		HashSet<int> paid;
		if (!_tutorialCheckouts.TryGetValue(account.playerId, out paid))
		{
			_tutorialCheckouts[account.playerId] = paid = new HashSet<int>();
		}
		Entity.PlayGachaResult result = new Entity.PlayGachaResult();
		result.uc = new Entity.UnifiedChanged();
		if (paid.Add(rewardId))
		{
			GiveReward(account, Reward(reward.rewardType, reward.rewardId, reward.rewardCnt), result.uc);
			SpendGachaTicket(account.player, 1, result.uc);
		}
		result.boxStats = GachaBox(account, 1);
		return JsonWriter.Serialize(result);
	}

	// the DNA PvP page's tutorial opponent, Akuratsu (player 1): a player the server keeps, made as a new player is, holding the piece asked for
	static void TutorialAkuratsu(int compItemId, int pieceNo)
	{
		Account akuratsu;
		if (!_players.TryGetValue(CommonDefine.Tutorial.AKRATSU_PLAYER_ID, out akuratsu))
		{
			Entity.CreateAccountParam param = new Entity.CreateAccountParam();
			param.accountId = "akuratsu";
			CreateAccount(param);
			akuratsu = _accounts[param.idType + ":" + param.accountId];
			_players.Remove(akuratsu.playerId);
			_players.Add(akuratsu.playerId = CommonDefine.Tutorial.AKRATSU_PLAYER_ID, akuratsu);
			CreatePlayer(new Entity.CreatePlayerParam { accountId = param.accountId, playerName = "Akuratsu", kaizinType = Load<LeaderRecord>("LeaderDb")[0].kaizinTypeId });
		}
		Entity.DnaSet set = akuratsu.us.dnaSets.Find(s => s.compItemId == compItemId);
		if (set == null)
		{
			akuratsu.us.dnaSets.Add(set = new Entity.DnaSet { compItemId = compItemId, pieces = new List<Entity.DnaPiece>() });
			for (int i = 0; i < 7; i++)
			{
				set.pieces.Add(new Entity.DnaPiece());
			}
		}
		set.pieces[pieceNo].pieceCnt = Math.Max(set.pieces[pieceNo].pieceCnt, 1);
	}
}
