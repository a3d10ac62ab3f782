// Stands in for the game server's card lab: enhance, evolve, extend level, skill enhance, socket training and equip, card album rewards.
using System;
using System.Collections.Generic;
using JsonFx.Json;

public static partial class GameServer
{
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
		Entity.UnifiedChanged uc = LabChanged(account, -evo.cost, baseCard);
		if (useItem && !LabUseItems(account, evo.reqNormId, evo.reqNormCnt, uc))
		{
			account.player.money += evo.cost;
			return Error(ErrorDefine.CONDITION_NOT_MATCH, "item", ref status);
		}
		baseCard.itemId = evo.targetCardId;
		AlbumSee(account.us.cardAlbum, baseCard.itemId);
		uc.cardAlbum = AlbumOf(new List<Entity.KaizinCard> { baseCard });
		LabSetLv(baseCard);
		LabRemove(account, mats, uc);
		foreach (Entity.PartsCard part in parts)
		{
			account.us.partsCards.Remove(part);
			uc.removedItems.Add(part.itemNo);
		}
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
		if (baseCard.extLv >= LabCardRecord(baseCard.itemId).maxExtLv)
		{
			return Error(ErrorDefine.CONDITION_NOT_MATCH, "extLv", ref status);
		}
		baseCard.extLv++;
		LabSetLv(baseCard);
		Entity.UnifiedChanged uc = LabChanged(account, 0, baseCard);
		LabRemove(account, mats, uc);
		return JsonWriter.Serialize(uc);
	}

	// the card's skill one level up, paid with the skill's items
	static string LabEnhanceSkill(Account account, string body, ref int status)
	{
		Entity.EnhanceSkillParam p = JsonReader.Deserialize<Entity.EnhanceSkillParam>(body);
		Entity.KaizinCard baseCard = LabCard(account, p.baseCard);
		if (baseCard == null)
		{
			return Error(ErrorDefine.ELEMENT_NOT_FOUND, "card", ref status);
		}
		int skillId = LabCardRecord(baseCard.itemId).skillDbId;
		List<KaizinSkillDbRecord> skills = Load<KaizinSkillDbRecord>("KaizinSkillDb" + skillId);
		if (baseCard.skillLv + 1 >= skills.Count || baseCard.skillLv + 1 >= skills[0].maxLv)
		{
			return Error(ErrorDefine.CONDITION_NOT_MATCH, "skillLv", ref status);
		}
		Entity.EnhanceSkillResult result = new Entity.EnhanceSkillResult();
		result.uc = LabChanged(account, 0, baseCard);
		KaizinSkillDbRecord skill = skills[baseCard.skillLv];
		if (!LabUseItems(account, skill.reqNormId, skill.reqNormCnt, result.uc))
		{
			return Error(ErrorDefine.CONDITION_NOT_MATCH, "item", ref status);
		}
		baseCard.skillLv++;
		result.successType = 1;
		return JsonWriter.Serialize(result);
	}

	// socket training: the parts cards fed give their training exp to the socket, up to the card's cap
	static string LabTrainSocket(Account account, string body, ref int status)
	{
		Entity.TrainSocketParam p = JsonReader.Deserialize<Entity.TrainSocketParam>(body);
		Entity.KaizinCard baseCard = LabCard(account, p.baseCard);
		List<Entity.PartsCard> parts = (p.matCards ?? new List<long>()).ConvertAll(no => account.us.partsCards.Find(c => c.itemNo == no));
		if (baseCard == null || p.slot < 1 || p.slot > 3 || parts.Count == 0 || parts.Contains(null) || parts.Exists(c => account.player.equippedItems.Contains(c.itemNo)))
		{
			return Error(ErrorDefine.CONDITION_NOT_MATCH, "parts", ref status);
		}
		Entity.PartsSock sock = LabSock(baseCard, p.slot);
		int max = Load<EquipPartsDataDb>("EquipPartsDb").Find(e => e.id == LabCardRecord(baseCard.itemId).equipPartsDbId).maxTrainingExp;
		Entity.UnifiedChanged uc = LabChanged(account, 0, baseCard);
		foreach (Entity.PartsCard part in parts)
		{
			sock.exp = Math.Min(max, sock.exp + LabPartsRecord(part.itemId).trainingExp);
			account.us.partsCards.Remove(part);
			uc.removedItems.Add(part.itemNo);
		}
		return JsonWriter.Serialize(uc);
	}

	// a parts card goes into the socket and leaves the inventory
	static string LabEquipSocket(Account account, string body, ref int status)
	{
		Entity.EquipSocketParam p = JsonReader.Deserialize<Entity.EquipSocketParam>(body);
		Entity.KaizinCard baseCard = LabCard(account, p.baseCard);
		Entity.PartsCard part = account.us.partsCards.Find(c => c.itemNo == p.partsCard);
		if (baseCard == null || part == null || p.slot < 1 || p.slot > 3 || account.player.equippedItems.Contains(part.itemNo))
		{
			return Error(ErrorDefine.CONDITION_NOT_MATCH, "parts", ref status);
		}
		LabSock(baseCard, p.slot).id = part.itemId;
		Entity.UnifiedChanged uc = LabChanged(account, 0, baseCard);
		account.us.partsCards.Remove(part);
		uc.removedItems.Add(part.itemNo);
		return JsonWriter.Serialize(uc);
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
		while (card.socks.Count < slot)
		{
			card.socks.Add(new Entity.PartsSock());
		}
		return card.socks[slot - 1];
	}

	static PartsCardRecord LabPartsRecord(int id)
	{
		return Load<PartsCardRecord>("PartsCardDb" + (id / 1000000 * 1000000 + id % 100000)).Find(r => r.id == id);
	}

	// takes count of the normal item; false when the player has fewer
	static bool LabUseItems(Account account, int itemId, int count, Entity.UnifiedChanged uc)
	{
		List<int> stacks = account.us.normalItems;
		if (itemId < 0 || itemId >= stacks.Count || stacks[itemId] < count)
		{
			return false;
		}
		stacks[itemId] -= count;
		Entity.ItemStackChanged changed = new Entity.ItemStackChanged();
		changed.itemId = itemId;
		changed.delta = -count;
		changed.now = stacks[itemId];
		uc.normalItemStacks = new List<Entity.ItemStackChanged> { changed };
		return true;
	}

	static Entity.KaizinCard LabCard(Account account, long itemNo)
	{
		return account.us.kaizinCards.Find(c => c.itemNo == itemNo);
	}

	// the cards named, each once, none the base, none equipped or locked; null if one is not so
	static List<Entity.KaizinCard> LabMaterials(Account account, long baseNo, List<long> itemNos)
	{
		List<Entity.KaizinCard> mats = new List<Entity.KaizinCard>();
		foreach (long no in itemNos ?? new List<long>())
		{
			Entity.KaizinCard mat = LabCard(account, no);
			if (mat == null || no == baseNo || mats.Contains(mat) || mat.lockType != 0 || account.player.equippedItems.Contains(no))
			{
				return null;
			}
			mats.Add(mat);
		}
		return mats;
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

	static void LabRemove(Account account, List<Entity.KaizinCard> cards, Entity.UnifiedChanged uc)
	{
		foreach (Entity.KaizinCard card in cards)
		{
			account.us.kaizinCards.Remove(card);
			uc.removedItems.Add(card.itemNo);
		}
	}
}
