// Stands in for the game server's PvP: DNA strike battles (steal a piece, traps, set completion) and the ranking battle event with its world board.
using System;
using System.Collections.Generic;
using JsonFx.Json;

public static partial class GameServer
{
	class PvpRank
	{
		public int pnt;
		public int wins;
		public int loses;
		public int straight;
	}

	// the battle each player has begun and not ended yet: its opponent (and for a strike, the piece)
	static readonly Dictionary<long, Entity.BeginStrikeBattleParam> _pvpBattles = new Dictionary<long, Entity.BeginStrikeBattleParam>();
	static readonly Dictionary<long, PvpRank> _pvpRanks = new Dictionary<long, PvpRank>();
	static readonly Dictionary<long, int> _collectionPnts = new Dictionary<long, int>();
	const int PvpBattleEnergyCost = 1;
	const int CollectionPntPerWin = 10;
	const int PvpRankStepPnt = 20;   // every 20 season points a step: its reward goes to the gift box
	const int PvpRankWinPnt = 10;
	const int PvpRankBoardPage = 20;

	// the server's own players, made as a new player is (no one knows their password), met as PvP opponents:
	// each has three cards in its deck and equipped, and holds pieces of the DNA set a new player starts (the first, a gift)
	static void PvpResidents()
	{
		string[] names = { "Ryu", "Mika" };
		for (int r = 0; r < names.Length; r++)
		{
			Entity.CreateAccountParam create = new Entity.CreateAccountParam();
			create.idType = CommonDefine.AccountIdType.NORM;
			create.accountId = names[r];
			create.passwd = Guid.NewGuid().ToString("N");
			CreateAccount(create);
			Entity.CreatePlayerParam param = new Entity.CreatePlayerParam();
			param.idType = create.idType;
			param.accountId = param.playerName = names[r];
			param.kaizinType = r + 1;
			CreatePlayer(param);
			Account a = _accounts[create.idType + ":" + create.accountId];
			Entity.DnaSet set = PvpDnaSet(a, Load<DnaSetDbData>("DnaSetDb")[0].itemDbId);
			for (int piece = 1 + 3 * r; piece < 4 + 3 * r; piece++)
			{
				set.pieces[piece].pieceCnt = 1;
			}
		}
	}

	// a player's first deck, in the deck and equipped: three cards of the three groups, costing the first level's 11 (3 + 5 + 3)
	static void FirstDeck(Account a)
	{
		foreach (int itemId in new[] { 10000001, 10000002, 10000003 })
		{
			long no = NewKaizinCard(a, itemId).itemNo;
			a.us.cardDeckPool.decks[0].cards.Add(no);
			InvenEquipped(a)[CommonDefine.EquipmentSlotType.Kaizin0 + a.us.cardDeckPool.decks[0].cards.Count - 1] = no;
		}
	}

	static string PvpBattlePlayerAnswer(string path)
	{
		Account target;
		_players.TryGetValue(long.Parse(path.Substring("/battlePlayers/".Length)), out target);
		return JsonWriter.Serialize(target == null || target.player == null ? null : PvpBattlePlayer(target));
	}

	static Entity.BattlePlayer PvpBattlePlayer(Account a)
	{
		Entity.BattlePlayer p = new Entity.BattlePlayer();
		p.name = a.player.name;
		p.playerId = a.playerId;
		p.kaizinType = a.player.kaizinType;
		p.lv = a.player.lv;
		p.ofsPower = a.player.ofsPower;
		p.dfsPower = a.player.dfsPower;
		p.costumeId = a.player.costumeId;
		p.agitId = a.player.agitId;
		p.friendCnt = a.us.friends.Count;
		p.countryCode = a.player.countryCode;
		p.kaizinCards = a.us.kaizinCards.FindAll(c => a.player.equippedItems.Contains(c.itemNo));
		p.partsCards = a.us.partsCards.FindAll(c => a.player.equippedItems.Contains(c.itemNo));
		return p;
	}

	static Entity.DnaPiece PvpPiece(Account a, int compItemId, int pieceNo)
	{
		Entity.DnaSet set = a.us.dnaSets.Find(s => s.compItemId == compItemId);
		return set == null ? null : set.pieces[pieceNo];
	}

	// other players holding the piece, up to the count asked for
	static List<Entity.SimpleBattlePlayer> PvpFindDnaPlayers(Account account, Entity.FindDnaPlayersParam param)
	{
		List<Entity.SimpleBattlePlayer> found = new List<Entity.SimpleBattlePlayer>();
		if (param.tutorial)
		{
			TutorialAkuratsu(param.compItemId, param.pieceNo);
		}
		foreach (Account a in _players.Values)
		{
			Entity.DnaPiece piece = (a == account || a.player == null || (param.tutorial && a.playerId != CommonDefine.Tutorial.AKRATSU_PLAYER_ID)) ? null : PvpPiece(a, param.compItemId, param.pieceNo);
			if (piece == null || piece.pieceCnt <= 0 || found.Count >= param.count)
			{
				continue;
			}
			Entity.BattlePlayer p = PvpBattlePlayer(a);
			Entity.SimpleBattlePlayer s = new Entity.SimpleBattlePlayer();
			s.name = p.name;
			s.playerId = p.playerId;
			s.kaizinType = p.kaizinType;
			s.lv = p.lv;
			s.costumeId = p.costumeId;
			s.agitId = p.agitId;
			s.friendCnt = p.friendCnt;
			s.countryCode = p.countryCode;
			s.leaderCards = p.kaizinCards.ConvertAll(c => c.itemId);
			found.Add(s);
		}
		return found;
	}

	// a battle begins: the deck sent is kept, one battle energy is spent and turned into exp
	static Entity.UnifiedChanged PvpBegin(Account account, Entity.CardDeckPool pool, long[] itemNos)
	{
		account.us.cardDeckPool = pool;
		account.player.equippedItems = new List<long>(itemNos);
		account.player.battleEnergy -= PvpBattleEnergyCost;
		account.player.battleEnergyRefTime = Now();
		account.player.exp += PvpBattleEnergyCost * account.us.expPerBE;
		Entity.UnifiedChanged uc = new Entity.UnifiedChanged();
		uc.battleEnergy = new Entity.TimedIntChanged();
		uc.battleEnergy.delta = -PvpBattleEnergyCost;
		uc.battleEnergy.now = account.player.battleEnergy;
		uc.battleEnergy.refTime = account.player.battleEnergyRefTime;
		uc.exp = Changed(PvpBattleEnergyCost * account.us.expPerBE, account.player.exp);
		return uc;
	}

	static string PvpBeginStrike(Account account, string body, ref int status)
	{
		Entity.BeginStrikeBattleParam param = JsonReader.Deserialize<Entity.BeginStrikeBattleParam>(body);
		Account oppy;
		Entity.DnaPiece piece = _players.TryGetValue(param.oppyPlayerId, out oppy) && oppy.player != null ? PvpPiece(oppy, param.cardId, param.pieceNo) : null;
		if (piece == null || piece.pieceCnt <= 0)
		{
			return Error(ErrorDefine.DNA_PIECE_NOT_FOUND, "piece", ref status);
		}
		if (account.player.battleEnergy < PvpBattleEnergyCost)
		{
			return Error(ErrorDefine.NOT_ENOUGH_ENERGY, "battle energy", ref status);
		}
		Entity.BeginStrikeBattleResult result = new Entity.BeginStrikeBattleResult();
		result.uc = PvpBegin(account, param.cardDeckPool, param.itemNos);
		result.helpers = new List<Entity.BattlePlayer>();
		// a trap set on the piece catches the striker: the battle is lost before it starts
		result.entrapped = piece.trapCnt > 0;
		if (result.entrapped)
		{
			piece.trapCnt--;
			account.player.strikeAtkLoses++;
			oppy.player.strikeDfsWins++;
		}
		else
		{
			_pvpBattles[account.playerId] = param;
		}
		return JsonWriter.Serialize(result);
	}

	// a won strike takes one piece from the opponent; a set of seven then becomes its card
	static string PvpEndStrike(Account account, string body, ref int status)
	{
		Entity.EndStrikeBattleParam param = JsonReader.Deserialize<Entity.EndStrikeBattleParam>(body);
		Entity.BeginStrikeBattleParam begun;
		if (!_pvpBattles.TryGetValue(account.playerId, out begun) || begun.oppyPlayerId != param.oppyPlayerId || begun.cardId != param.cardId || begun.pieceNo != param.pieceNo)
		{
			return Error(ErrorDefine.INVALID_REQUEST_PARAM, "no such strike", ref status);
		}
		_pvpBattles.Remove(account.playerId);
		Account oppy = _players[param.oppyPlayerId];
		Entity.EndStrikeBattleResult result = new Entity.EndStrikeBattleResult();
		result.winType = param.winType;
		result.uc = new Entity.UnifiedChanged();
		bool won = param.winType == (int)WinType.Outsit;
		PvpCount(account, oppy, won);
		result.uc.itemCollectionPnt = CollectionPoints(account, won ? CollectionPntPerWin : 0);
		account.player.money += param.coinCnt;
		result.uc.money = new Entity.LongChanged();
		result.uc.money.delta = param.coinCnt;
		result.uc.money.now = account.player.money;
		Entity.DnaPiece lost = PvpPiece(oppy, param.cardId, param.pieceNo);
		if (!won || lost.pieceCnt <= 0)
		{
			return JsonWriter.Serialize(result);
		}
		lost.pieceCnt--;
		Entity.DnaSet set = PvpDnaSet(account, param.cardId);
		set.pieces[param.pieceNo].pieceCnt++;
		result.uc.dnaPieces = new List<Entity.DnaPieceCntChanged> { PvpPieceChanged(set, param.pieceNo, 1) };
		if (set.pieces.TrueForAll(p => p.pieceCnt > 0))
		{
			result.uc.dnaPieces.Clear();
			for (int i = 0; i < 7; i++)
			{
				set.pieces[i].pieceCnt--;
				result.uc.dnaPieces.Add(PvpPieceChanged(set, i, -1));
			}
			result.uc.createdItems = new Entity.UnifiedItems();
			result.uc.createdItems.kaizinCards = new List<Entity.KaizinCard> { NewKaizinCard(account, param.cardId) };
		}
		return JsonWriter.Serialize(result);
	}

	// the player's set of that card, made empty (seven pieces) when the player has none yet
	static Entity.DnaSet PvpDnaSet(Account account, int compItemId)
	{
		Entity.DnaSet set = account.us.dnaSets.Find(s => s.compItemId == compItemId);
		if (set == null)
		{
			set = new Entity.DnaSet();
			set.compItemId = compItemId;
			set.pieces = new List<Entity.DnaPiece>();
			for (int i = 0; i < 7; i++)
			{
				set.pieces.Add(new Entity.DnaPiece());
			}
			account.us.dnaSets.Add(set);
		}
		return set;
	}

	static Entity.DnaPieceCntChanged PvpPieceChanged(Entity.DnaSet set, int pieceNo, int delta)
	{
		Entity.DnaPieceCntChanged changed = new Entity.DnaPieceCntChanged();
		changed.compItemId = set.compItemId;
		changed.pieceNo = pieceNo;
		changed.deltaCnt = delta;
		changed.finalCnt = set.pieces[pieceNo].pieceCnt;
		return changed;
	}

	static void PvpCount(Account account, Account oppy, bool won)
	{
		if (won)
		{
			account.player.strikeAtkWins++;
			oppy.player.strikeDfsLoses++;
		}
		else
		{
			account.player.strikeAtkLoses++;
			oppy.player.strikeDfsWins++;
		}
	}

	static PvpRank PvpRankOf(long playerId)
	{
		PvpRank rank;
		if (!_pvpRanks.TryGetValue(playerId, out rank))
		{
			rank = _pvpRanks[playerId] = new PvpRank();
		}
		return rank;
	}

	// the ranking battle season: the first LiveEventAssetDb record, open this UTC week (Monday to Monday)
	static Entity.LiveEventStatus PvpRankingStatus(Account account)
	{
		Entity.LiveEventStatus status = new Entity.LiveEventStatus();
		List<LiveEventRecord> events = Load<LiveEventRecord>("LiveEventAssetDb");
		DateTime today = DateTime.UtcNow.Date;
		DateTime begin = today.AddDays(-(((int)today.DayOfWeek + 6) % 7));
		status.openState = (int)(events.Count > 0 ? Entity.EventOpenState.Opened : Entity.EventOpenState.NotOpen);
		status.eventResId = events.Count > 0 ? events[0].id : 0;
		status.beginTime = new DateTimeOffset(begin).ToUnixTimeMilliseconds();
		status.endTime = new DateTimeOffset(begin.AddDays(7)).ToUnixTimeMilliseconds();
		status.rewardsDescWebUri = string.Empty;
		status.rankingStatus = new Entity.MyRankingStatus();
		status.rankingStatus.subEventCaption = string.Empty;
		PvpRank rank = PvpRankOf(account.playerId);
		int played = rank.wins + rank.loses;
		status.rankingStatus.worldRanking = status.rankingStatus.groupRanking = played == 0 ? -1 : PvpBoard().FindIndex(a => a == account);
		status.rankingStatus.winRate = played == 0 ? 0f : (float)rank.wins / played;
		status.rankingStatus.score = rank.pnt;
		return status;
	}

	// players who have fought in the season, best points first
	static List<Account> PvpBoard()
	{
		List<Account> board = new List<Account>();
		foreach (Account a in _players.Values)
		{
			PvpRank rank;
			if (a.player != null && _pvpRanks.TryGetValue(a.playerId, out rank) && rank.wins + rank.loses > 0)
			{
				board.Add(a);
			}
		}
		board.Sort((x, y) => _pvpRanks[y.playerId].pnt != _pvpRanks[x.playerId].pnt ? _pvpRanks[y.playerId].pnt.CompareTo(_pvpRanks[x.playerId].pnt) : x.playerId.CompareTo(y.playerId));
		return board;
	}

	static List<Entity.RankingBoardItem> PvpRankingBoard(Entity.GetRankingBoardParam param)
	{
		return RankingBoard(PvpBoard(), PvpRankBoardPage, param, a => _pvpRanks[a.playerId].pnt);
	}

	// a page of a board ranked best first: near the player, above or below a rank
	static List<Entity.RankingBoardItem> RankingBoard(List<Account> board, int page, Entity.GetRankingBoardParam param, Func<Account, int> score)
	{
		int first = 0;
		switch ((Entity.RankingBoardQueryType)param.queryType)
		{
			case Entity.RankingBoardQueryType.NearPlayer:
				first = Math.Max(0, board.FindIndex(a => a.playerId == param.queryParam) - page / 2);
				break;
			case Entity.RankingBoardQueryType.UpperList:
				first = Math.Max(0, param.queryParam - page + 1);
				break;
			case Entity.RankingBoardQueryType.LowerList:
				first = param.queryParam;
				break;
		}
		List<Entity.RankingBoardItem> items = new List<Entity.RankingBoardItem>();
		for (int i = first; i < board.Count && i < first + page; i++)
		{
			Entity.RankingBoardItem item = new Entity.RankingBoardItem();
			item.playerId = board[i].playerId;
			item.agitId = board[i].player.agitId;
			item.costumeId = board[i].player.costumeId;
			item.kaizinType = board[i].player.kaizinType;
			item.lv = board[i].player.lv;
			item.name = board[i].player.name;
			item.countryCode = board[i].player.countryCode;
			item.ranking = i;
			item.vranking = i + 1;
			item.score = score(board[i]);
			items.Add(item);
		}
		return items;
	}

	// the server picks the opponent: the other player nearest in points; none gives no oppy
	static string PvpBeginRanking(Account account, string body, ref int status)
	{
		if (PvpRankingStatus(account).openState != (int)Entity.EventOpenState.Opened)
		{
			return Error(ErrorDefine.EVENT_FINISHED_OR_NO_EXISTS, "ranking battle", ref status);
		}
		Entity.BeginRankingBattleParam param = JsonReader.Deserialize<Entity.BeginRankingBattleParam>(body);
		int pnt = PvpRankOf(account.playerId).pnt;
		Account oppy = null;
		foreach (Account a in _players.Values)
		{
			if (a != account && a.player != null && (oppy == null || Math.Abs(PvpRankOf(a.playerId).pnt - pnt) < Math.Abs(PvpRankOf(oppy.playerId).pnt - pnt)))
			{
				oppy = a;
			}
		}
		Entity.BeginRankingBattleResult result = new Entity.BeginRankingBattleResult();
		if (oppy == null)
		{
			return JsonWriter.Serialize(result);
		}
		if (account.player.battleEnergy < PvpBattleEnergyCost)
		{
			return Error(ErrorDefine.NOT_ENOUGH_ENERGY, "battle energy", ref status);
		}
		result.oppy = PvpBattlePlayer(oppy);
		result.oppyType = Entity.PvpBattleOpponentType.User;
		result.uc = PvpBegin(account, param.cardDeckPool, param.itemNos);
		result.helpers = new List<Entity.BattlePlayer>();
		Entity.BeginStrikeBattleParam begun = new Entity.BeginStrikeBattleParam();
		begun.oppyPlayerId = oppy.playerId;
		_pvpBattles[account.playerId] = begun;
		return JsonWriter.Serialize(result);
	}

	// a win earns points and extends the streak; a loss or retreat ends the streak
	static string PvpEndRanking(Account account, string body, ref int status)
	{
		Entity.EndRankingBattleParam param = JsonReader.Deserialize<Entity.EndRankingBattleParam>(body);
		Entity.BeginStrikeBattleParam begun;
		if (!_pvpBattles.TryGetValue(account.playerId, out begun) || begun.oppyPlayerId != param.oppyPlayerId)
		{
			return Error(ErrorDefine.INVALID_REQUEST_PARAM, "no such ranking battle", ref status);
		}
		_pvpBattles.Remove(account.playerId);
		bool won = param.winType == (int)WinType.Outsit;
		PvpRank rank = PvpRankOf(account.playerId);
		int delta = won ? PvpRankWinPnt : 0;
		rank.pnt += delta;
		rank.straight = won ? rank.straight + 1 : 0;
		if (won)
		{
			rank.wins++;
		}
		else
		{
			rank.loses++;
		}
		Entity.EndRankingBattleResult result = new Entity.EndRankingBattleResult();
		result.definedScores = new int[0];
		result.straightWins = rank.straight;
		result.rankPnt = rank.pnt;
		result.uc = new Entity.UnifiedChanged();
		result.uc.rankPnt = Changed(delta, rank.pnt);
		if (rank.pnt / PvpRankStepPnt > (rank.pnt - delta) / PvpRankStepPnt)
		{
			result.stepReward = PvpRankStepReward();
			AddGift(HomeOf(account), CommonDefine.GiftType.EventReward, result.stepReward);
		}
		result.nextStepRankPnt = (rank.pnt / PvpRankStepPnt + 1) * PvpRankStepPnt;
		result.nextStepRewards = new List<Entity.RewardQuantity> { PvpRankStepReward(), null, null };
		result.uc.itemCollectionPnt = CollectionPoints(account, won ? CollectionPntPerWin : 0);
		return JsonWriter.Serialize(result);
	}

	static Entity.RewardQuantity PvpRankStepReward()
	{
		return Reward(CommonDefine.RewardType.Money, 0, 1000);
	}

	// a battle's points for the collection event the player's events hold while it runs; none without one, or for no points
	static Entity.EventPntChanged CollectionPoints(Account account, int points)
	{
		long now = Now();
		Entity.LiveEventScrap running = account.us.events.Find(e => e.eventType == CommonDefine.LiveEventType.ItemCollection && e.beginTime < now && now < e.endTime);
		if (running == null || points <= 0)
		{
			return null;
		}
		int total;
		_collectionPnts.TryGetValue(account.playerId, out total);
		_collectionPnts[account.playerId] = total + points;
		Entity.EventPntChanged changed = new Entity.EventPntChanged();
		changed.eventNo = running.eventNo;
		changed.delta = points;
		changed.now = total + points;
		return changed;
	}
}
