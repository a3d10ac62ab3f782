// Stands in for the game server's card lab: enhance, evolve, extend level, skill enhance, socket training and equip, card album rewards.
using System;
using System.Collections.Generic;
using JsonFx.Json;

public static partial class GameServer
{
	// the normal item the lab's screens offer as the stat protector
	const int StatProtector = 2;

	static string LabEnhance(Account account, string body, ref int status)
	{
		Entity.EnhanceItemParam p = JsonReader.Deserialize<Entity.EnhanceItemParam>(body);
		Entity.KaizinCard baseCard = LabCard(account, p.baseCard);
		List<Entity.KaizinCard> mats = LabMaterials(account, p.baseCard, p.matCards);
		if (baseCard == null || mats == null || mats.Count == 0)
		{
			return Error(ErrorDefine.ELEMENT_NOT_FOUND, "card", ref status);
		}
		List<int> moneyPerLv = Load<LevelKaizinRecord>("LevelKaizinDb").Find(r => r.infoType == 1).lvUpCalList;
		long cost = moneyPerLv[baseCard.lv - 1];
		int cal = baseCard.cal;
		foreach (Entity.KaizinCard mat in mats)
		{
			cost += moneyPerLv[mat.lv - 1];
			cal += LabCardRecord(mat.itemId).initCal + mat.cal;
		}
		if (account.player.money < cost)
		{
			return Error(ErrorDefine.NOT_ENOUGH_MONEY, "money", ref status);
		}
		LevelKaizinRecord levels = LabLevels(baseCard);
		baseCard.cal = Math.Min(cal, levels.lvUpCalList[levels.maxLv - 2]);
		LabSetLv(baseCard);
		Entity.UnifiedChanged uc = LabChanged(account, -cost, baseCard);
		LabRemove(account, mats, uc);
		return JsonWriter.Serialize(uc);
	}

	static string LabEvolve(Account account, string body, ref int status)
	{
		Entity.EvolveItemParam2 p = JsonReader.Deserialize<Entity.EvolveItemParam2>(body);
		Entity.KaizinCard baseCard = LabCard(account, p.baseCard);
		KaizinCardRecord record = baseCard == null ? null : LabCardRecord(baseCard.itemId);
		EvolutionDbData evo = record == null ? null : Load<EvolutionDbData>("EvolutionDb").Find(e => e.id == record.evolId);
		if (evo == null)
		{
			return Error(ErrorDefine.ELEMENT_NOT_FOUND, "evolution", ref status);
		}
		if (!LabAtTopLv(baseCard))
		{
			return Error(ErrorDefine.CONDITION_NOT_MATCH, "lv", ref status);
		}
		if (account.player.money < evo.cost)
		{
			return Error(ErrorDefine.NOT_ENOUGH_MONEY, "money", ref status);
		}
		List<Entity.KaizinCard> mats = new List<Entity.KaizinCard>();
		List<Entity.PartsCard> parts = new List<Entity.PartsCard>();
		int[] matIds = { evo.matId1, evo.matId2, evo.matId3 };
		int[] matCnts = { evo.matCnt1, evo.matCnt2, evo.matCnt3 };
		List<long>[] matNos = { p.mat1Cards ?? new List<long>(), p.mat2Cards ?? new List<long>(), p.mat3Cards ?? new List<long>() };
		bool useItem = false;
		for (int i = 0; i < 3; i++)
		{
			int matId = matIds[i] == -1 ? baseCard.itemId : matIds[i];
			if (i > 0 && matNos[i].Count == 1 && matNos[i][0] == evo.reqNormId)
			{
				useItem = true;
				continue;
			}
			if (matCnts[i] > 0 && matNos[i].Count != matCnts[i])
			{
				return Error(ErrorDefine.CONDITION_NOT_MATCH, "materials", ref status);
			}
			foreach (long no in matNos[i])
			{
				Entity.KaizinCard mat = LabCard(account, no);
				Entity.PartsCard part = account.us.partsCards.Find(c => c.itemNo == no);
				if (mat != null && mat.itemId == matId && no != p.baseCard && !mats.Contains(mat) && mat.lockType == 0 && !account.player.equippedItems.Contains(no))
				{
					mats.Add(mat);
				}
				else if (part != null && part.itemId == matId && !parts.Contains(part) && !account.player.equippedItems.Contains(no))
				{
					parts.Add(part);
				}
				else
				{
					return Error(ErrorDefine.CONDITION_NOT_MATCH, "materials", ref status);
				}
			}
		}
		if (useItem && !LabHasItems(account, evo.reqNormId, evo.reqNormCnt))
		{
			return Error(ErrorDefine.CONDITION_NOT_MATCH, "item", ref status);
		}
		Entity.UnifiedChanged uc = LabChanged(account, -evo.cost, baseCard);
		LabUseItems(account, evo.reqNormId, useItem ? evo.reqNormCnt : 0, uc);
		baseCard.itemId = evo.targetCardId;
		AlbumSee(account.us.cardAlbum, baseCard.itemId);
		uc.cardAlbum = AlbumOf(new List<Entity.KaizinCard> { baseCard });
		LabSetLv(baseCard);
		LabRemove(account, mats, uc);
		LabRemoveParts(account, parts, uc);
		return JsonWriter.Serialize(uc);
	}

	// one more level step from a copy of the same card
	static string LabExtendLevel(Account account, string body, ref int status)
	{
		Entity.EnhanceItemParam p = JsonReader.Deserialize<Entity.EnhanceItemParam>(body);
		Entity.KaizinCard baseCard = LabCard(account, p.baseCard);
		List<Entity.KaizinCard> mats = LabMaterials(account, p.baseCard, p.matCards);
		if (baseCard == null || mats == null || mats.Count != 1 || mats[0].itemId != baseCard.itemId)
		{
			return Error(ErrorDefine.CONDITION_NOT_MATCH, "materials", ref status);
		}
		KaizinCardRecord record = LabCardRecord(baseCard.itemId);
		if (baseCard.extLv >= record.maxExtLv || !LabAtTopLv(baseCard))
		{
			return Error(ErrorDefine.CONDITION_NOT_MATCH, "extLv", ref status);
		}
		long cost = (long)record.sellPrice * account.us.cardExtLvCostMul;
		if (account.player.money < cost)
		{
			return Error(ErrorDefine.NOT_ENOUGH_MONEY, "money", ref status);
		}
		baseCard.extLv++;
		LabSetLv(baseCard);
		Entity.UnifiedChanged uc = LabChanged(account, -cost, baseCard);
		LabRemove(account, mats, uc);
		return JsonWriter.Serialize(uc);
	}

	// the card's skill one level up, paid with the skill's items and the money the client shows; a stat protector is used when asked for
	static string LabEnhanceSkill(Account account, string body, ref int status)
	{
		Entity.EnhanceSkillParam p = JsonReader.Deserialize<Entity.EnhanceSkillParam>(body);
		Entity.KaizinCard baseCard = LabCard(account, p.baseCard);
		if (baseCard == null)
		{
			return Error(ErrorDefine.ELEMENT_NOT_FOUND, "card", ref status);
		}
		KaizinCardRecord record = LabCardRecord(baseCard.itemId);
		List<KaizinSkillDbRecord> skills = Load<KaizinSkillDbRecord>("KaizinSkillDb" + record.skillDbId);
		if (baseCard.skillLv + 1 >= skills.Count || baseCard.skillLv + 1 >= skills[0].maxLv)
		{
			return Error(ErrorDefine.CONDITION_NOT_MATCH, "skillLv", ref status);
		}
		long cost = record.sellPrice * account.us.cardSkillUpCostMul;
		cost -= (int)Math.Floor(cost * LabSupportRatio(baseCard, SupporterType.Skill));
		if (account.player.money < cost)
		{
			return Error(ErrorDefine.NOT_ENOUGH_MONEY, "money", ref status);
		}
		KaizinSkillDbRecord skill = skills[baseCard.skillLv];
		if (!LabHasItems(account, skill.reqNormId, skill.reqNormCnt) || !LabHasItems(account, StatProtector, p.useMemoryItem ? 1 : 0))
		{
			return Error(ErrorDefine.CONDITION_NOT_MATCH, "item", ref status);
		}
		Entity.EnhanceSkillResult result = new Entity.EnhanceSkillResult();
		result.uc = LabChanged(account, -cost, baseCard);
		LabUseItems(account, skill.reqNormId, skill.reqNormCnt, result.uc);
		LabUseItems(account, StatProtector, p.useMemoryItem ? 1 : 0, result.uc);
		baseCard.skillLv++;
		result.successType = 1;
		return JsonWriter.Serialize(result);
	}

	// socket training: the parts cards of the socket's category, paid with their sell prices and training energy, give
	// their training exp (and the training supporters' share) to the socket, up to the card's cap
	static string LabTrainSocket(Account account, string body, ref int status)
	{
		Entity.TrainSocketParam p = JsonReader.Deserialize<Entity.TrainSocketParam>(body);
		Entity.KaizinCard baseCard = LabCard(account, p.baseCard);
		List<Entity.PartsCard> parts = (p.matCards ?? new List<long>()).ConvertAll(no => account.us.partsCards.Find(c => c.itemNo == no));
		EquipPartsDataDb sockets = baseCard == null ? null : LabSockets(baseCard);
		if (sockets == null || p.slot < 0 || p.slot > 2 || parts.Count == 0 || parts.Contains(null) || parts.Exists(c => !LabFits(account, c, sockets, p.slot)))
		{
			return Error(ErrorDefine.CONDITION_NOT_MATCH, "parts", ref status);
		}
		Entity.PartsSock sock = LabSock(baseCard, p.slot);
		if (sock.exp >= sockets.maxTrainingExp)
		{
			return Error(ErrorDefine.CONDITION_NOT_MATCH, "socket", ref status);
		}
		List<PartsCardRecord> records = parts.ConvertAll(c => InvenParts(c.itemId));
		long cost = 0;
		int energy = 0;
		int exp = 0;
		records.ForEach(r => { cost += r.sellPrice; energy += r.trainingEnergy; exp += r.trainingExp; });
		string refused = LabPay(account, cost, energy, ref status);
		if (refused != null)
		{
			return refused;
		}
		exp += (int)Math.Floor(exp * LabSupportRatio(baseCard, SupporterType.Train));
		sock.exp = Math.Min(sockets.maxTrainingExp, sock.exp + exp);
		Entity.UnifiedChanged uc = LabChanged(account, -cost, baseCard);
		LabEnergy(account, energy, uc);
		LabRemoveParts(account, parts, uc);
		return JsonWriter.Serialize(uc);
	}

	// a parts card of the socket's category goes into a fully trained socket and leaves the inventory, paid with its sell
	// price and the socket's energy; its stat there is a third of the part's for each of none, a DNA code and a stat protector used
	static string LabEquipSocket(Account account, string body, ref int status)
	{
		Entity.EquipSocketParam p = JsonReader.Deserialize<Entity.EquipSocketParam>(body);
		Entity.KaizinCard baseCard = LabCard(account, p.baseCard);
		Entity.PartsCard part = account.us.partsCards.Find(c => c.itemNo == p.partsCard);
		EquipPartsDataDb sockets = baseCard == null ? null : LabSockets(baseCard);
		if (sockets == null || part == null || p.slot < 0 || p.slot > 2 || !LabFits(account, part, sockets, p.slot))
		{
			return Error(ErrorDefine.CONDITION_NOT_MATCH, "parts", ref status);
		}
		Entity.PartsSock sock = LabSock(baseCard, p.slot);
		PartsCardRecord record = InvenParts(part.itemId);
		Entity.DnaPiece dna = p.useDnaCode ? LabDnaPiece(account, record.reqDnaCodeId) : null;
		if (sock.exp < sockets.maxTrainingExp || (p.useDnaCode && (dna == null || dna.pieceCnt < 1)) || !LabHasItems(account, StatProtector, p.useMemoryItem ? 1 : 0))
		{
			return Error(ErrorDefine.CONDITION_NOT_MATCH, "socket", ref status);
		}
		string refused = LabPay(account, record.sellPrice, sockets.equipEnergy, ref status);
		if (refused != null)
		{
			return refused;
		}
		int[] stats = { record.offensePower, record.defensePower, record.tacticalPoint };
		sock.id = part.itemId;
		sock.amt = stats[record.partsCategory] * (1 + (p.useDnaCode ? 1 : 0) + (p.useMemoryItem ? 1 : 0)) / 3;
		Entity.UnifiedChanged uc = LabChanged(account, -record.sellPrice, baseCard);
		LabEnergy(account, sockets.equipEnergy, uc);
		LabUseItems(account, StatProtector, p.useMemoryItem ? 1 : 0, uc);
		if (dna != null)
		{
			Entity.DnaSet set = account.us.dnaSets.Find(d => d.pieces.Contains(dna));
			Entity.DnaPieceCntChanged changed = new Entity.DnaPieceCntChanged();
			changed.compItemId = set.compItemId;
			changed.pieceNo = set.pieces.IndexOf(dna);
			changed.deltaCnt = -1;
			changed.finalCnt = --dna.pieceCnt;
			uc.dnaPieces = new List<Entity.DnaPieceCntChanged> { changed };
		}
		LabRemoveParts(account, new List<Entity.PartsCard> { part }, uc);
		return JsonWriter.Serialize(uc);
	}

	static EquipPartsDataDb LabSockets(Entity.KaizinCard card)
	{
		return Load<EquipPartsDataDb>("EquipPartsDb").Find(e => e.id == LabCardRecord(card.itemId).equipPartsDbId);
	}

	// the part is the socket's category and not equipped to the leader
	static bool LabFits(Account account, Entity.PartsCard part, EquipPartsDataDb sockets, int slot)
	{
		int[] categories = { sockets.slot1Category, sockets.slot2Category, sockets.slot3Category };
		return InvenParts(part.itemId).partsCategory == categories[slot] && !account.player.equippedItems.Contains(part.itemNo);
	}

	// the DNA piece of that code the player holds, or null
	static Entity.DnaPiece LabDnaPiece(Account account, int dnaCodeId)
	{
		foreach (DnaSetDbData setDb in Load<DnaSetDbData>("DnaSetDb"))
		{
			int pieceNo = setDb.dnaCodeDbIdList.IndexOf(dnaCodeId);
			Entity.DnaSet set = pieceNo < 0 ? null : account.us.dnaSets.Find(d => d.compItemId == setDb.itemDbId);
			if (set != null)
			{
				return set.pieces[pieceNo];
			}
		}
		return null;
	}

	// the refusal when the player has less money or energy than asked, else null
	static string LabPay(Account account, long money, int energy, ref int status)
	{
		if (account.player.money < money)
		{
			return Error(ErrorDefine.NOT_ENOUGH_MONEY, "money", ref status);
		}
		return account.player.energy < energy ? Error(ErrorDefine.NOT_ENOUGH_ENERGY, "energy", ref status) : null;
	}

	static void LabEnergy(Account account, int energy, Entity.UnifiedChanged uc)
	{
		account.player.energy -= energy;
		uc.energy = new Entity.TimedIntChanged { delta = -energy, now = account.player.energy, refTime = account.player.energyRefTime };
	}

	// the ratio the card's supporters of that type give, as the client works it out
	static float LabSupportRatio(Entity.KaizinCard card, SupporterType type)
	{
		if (card.supType != (int)type)
		{
			return 0f;
		}
		int count = (card.sups ?? new List<long>()).FindAll(no => no > 0).Count;
		SupporterRecord record = Load<SupporterRecord>("SupporterDb").Find(r => r.id == card.supType);
		return record.effectValue * count + new SupporterDbData(record).GetAdditionalValueByAdditionalEffect(count);
	}

	// cardAlbum/collections/{id}/getRewards: once, when every card of the collection was seen; pays its TutorialRewardDb reward
	static string LabAlbumReward(Account account, string path, ref int status)
	{
		string[] parts = path.Split('/');
		int id;
		CollectionDbData row = parts.Length == 4 && int.TryParse(parts[2], out id) ? Load<CollectionDbData>("CollectionDb").Find(c => c.id == id) : null;
		Entity.CardAlbum album = account.us.cardAlbum;
		List<int> seen = new List<int>();
		foreach (int[] cards in album.cards ?? new int[0][])
		{
			for (int i = 0; i < 6; i++)
			{
				if ((cards[1] & (1 << i)) != 0)
				{
					seen.Add(cards[0] + i);
				}
			}
		}
		List<int> rewards = new List<int>(album.rewards ?? new int[0]);
		if (row == null || rewards.Contains(row.id) || !Array.TrueForAll(new[] { row.kaizinCard1, row.kaizinCard2, row.kaizinCard3, row.kaizinCard4, row.kaizinCard5 }, c => c <= 0 || seen.Contains(c)))
		{
			return Error(ErrorDefine.CONDITION_NOT_MATCH, "collection", ref status);
		}
		rewards.Add(row.id);
		album.rewards = rewards.ToArray();
		Entity.UnifiedChanged uc = LabChanged(account, 0, null);
		uc.cardAlbum = new Entity.CardAlbum();
		uc.cardAlbum.rewards = new[] { row.id };
		TutorialRewardDbData reward = Load<TutorialRewardDbData>("TutorialRewardDb").Find(r => r.id == row.rewardId);
		GiveReward(account, Reward(reward.rewardType, reward.rewardId, reward.rewardCnt), uc);
		return JsonWriter.Serialize(uc);
	}

	static Entity.PartsSock LabSock(Entity.KaizinCard card, int slot)
	{
		if (card.socks == null)
		{
			card.socks = new List<Entity.PartsSock>();
		}
		while (card.socks.Count <= slot)
		{
			card.socks.Add(new Entity.PartsSock());
		}
		return card.socks[slot];
	}

	static bool LabHasItems(Account account, int itemId, int count)
	{
		return count == 0 || (itemId >= 0 && itemId < account.us.normalItems.Count && account.us.normalItems[itemId] >= count);
	}

	// takes count of the normal item, which the player has
	static void LabUseItems(Account account, int itemId, int count, Entity.UnifiedChanged uc)
	{
		if (count > 0)
		{
			uc.normalItemStacks = uc.normalItemStacks ?? new List<Entity.ItemStackChanged>();
			uc.normalItemStacks.Add(InvenAddItem(account, itemId, -count));
		}
	}

	static Entity.KaizinCard LabCard(Account account, long itemNo)
	{
		return account.us.kaizinCards.Find(c => c.itemNo == itemNo);
	}

	// the cards named, each once, none the base, none equipped, in a deck, locked or with supporters; null if one is not so
	static List<Entity.KaizinCard> LabMaterials(Account account, long baseNo, List<long> itemNos)
	{
		List<Entity.KaizinCard> mats = new List<Entity.KaizinCard>();
		foreach (long no in itemNos ?? new List<long>())
		{
			Entity.KaizinCard mat = LabCard(account, no);
			if (mat == null || no == baseNo || mats.Contains(mat) || mat.lockType != 0 || mat.supType != 0 || account.player.equippedItems.Contains(no) || account.us.cardDeckPool.decks.Exists(d => d.cards.Contains(no)))
			{
				return null;
			}
			mats.Add(mat);
		}
		return mats;
	}

	// the card has the cal of its top level, as the client checks before it shows evolve or extend
	static bool LabAtTopLv(Entity.KaizinCard card)
	{
		LevelKaizinRecord levels = LabLevels(card);
		return card.cal >= levels.lvUpCalList[levels.maxLv - 2];
	}

	static KaizinCardRecord LabCardRecord(int id)
	{
		return Load<KaizinCardRecord>("KaizinCardDb" + (id / 10 * 10)).Find(r => r.id == id);
	}

	static LevelKaizinRecord LabLevels(Entity.KaizinCard card)
	{
		int id = LabCardRecord(card.itemId).levelKaizinDbId + card.extLv;
		return Load<LevelKaizinRecord>("LevelKaizinDb").Find(r => r.infoType == 0 && r.id == id);
	}

	// level from the accumulated cal, as the client reads it; attack and guts grow with it
	static void LabSetLv(Entity.KaizinCard card)
	{
		List<int> calList = LabLevels(card).lvUpCalList;
		card.lv = 1 + calList.FindAll(c => card.cal >= c).Count;
		card.lv = Math.Min(card.lv, calList.Count);
		KaizinCardRecord r = LabCardRecord(card.itemId);
		card.atk = r.initAtk + r.atkIncAmt * (card.lv - 1);
		card.guts = r.initGuts + r.gutsIncAmt * (card.lv - 1);
	}

	static Entity.UnifiedChanged LabChanged(Account account, long money, Entity.KaizinCard modified)
	{
		Entity.UnifiedChanged uc = new Entity.UnifiedChanged();
		account.player.money += money;
		uc.money = new Entity.LongChanged();
		uc.money.delta = money;
		uc.money.now = account.player.money;
		uc.modifiedItems = new Entity.UnifiedItems();
		uc.modifiedItems.kaizinCards = new List<Entity.KaizinCard>();
		if (modified != null)
		{
			uc.modifiedItems.kaizinCards.Add(modified);
		}
		uc.removedItems = new List<long>();
		return uc;
	}

	static void LabRemoveParts(Account account, List<Entity.PartsCard> parts, Entity.UnifiedChanged uc)
	{
		foreach (Entity.PartsCard part in parts)
		{
			account.us.partsCards.Remove(part);
			uc.removedItems.Add(part.itemNo);
		}
	}

	static void LabRemove(Account account, List<Entity.KaizinCard> cards, Entity.UnifiedChanged uc)
	{
		foreach (Entity.KaizinCard card in cards)
		{
			account.us.kaizinCards.Remove(card);
			uc.removedItems.Add(card.itemNo);
		}
	}
}
