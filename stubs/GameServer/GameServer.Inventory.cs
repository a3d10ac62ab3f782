// Stands in for the game server's inventory: sell, break down, use items, expand, equip, costume and base, supporters, decks.
using System;
using System.Collections.Generic;
using JsonFx.Json;

public static partial class GameServer
{
	const int EquipSlots = 16;
	const int InvenStep = 5;
	const int InvenMax = 200;

	static string InvenSell(Account account, string body, bool breakdown, ref int status)
	{
		Entity.SellItemsParam p = JsonReader.Deserialize<Entity.SellItemsParam>(body);
		Entity.UnifiedChanged uc = LabChanged(account, 0, null);
		List<Entity.KaizinCard> cards = new List<Entity.KaizinCard>();
		List<Entity.PartsCard> partsCards = new List<Entity.PartsCard>();
		foreach (long no in p.itemNos)
		{
			Entity.KaizinCard card = LabCard(account, no);
			Entity.PartsCard parts = breakdown ? null : account.us.partsCards.Find(c => c.itemNo == no);
			if (card == null && parts == null)
			{
				return Error(ErrorDefine.ELEMENT_NOT_FOUND, "item " + no, ref status);
			}
			if (InvenEquipped(account).Contains(no) || account.us.cardDeckPool.decks.Exists(d => d.cards.Contains(no)) || (card != null && (card.lockType != 0 || card.supType != 0)))
			{
				return Error(ErrorDefine.DECKITEM_CANNOT_DELETED, "item " + no, ref status);
			}
			if (card != null)
			{
				KaizinCardRecord r = LabCardRecord(card.itemId);
				uc.money.delta += r.sellPrice + r.priceIncAmt * (card.lv - 1);
				cards.Add(card);
			}
			else
			{
				uc.money.delta += InvenParts(parts.itemId).sellPrice;
				partsCards.Add(parts);
			}
		}
		LabRemove(account, cards, uc);
		foreach (Entity.PartsCard parts in partsCards)
		{
			account.us.partsCards.Remove(parts);
			uc.removedItems.Add(parts.itemNo);
		}
		if (breakdown)
		{
			// each card broken down gives one spirit stone; nothing is paid
			uc.money.delta = 0;
			uc.normalItemStacks = new List<Entity.ItemStackChanged> { InvenAddItem(account, (int)NormalItemId.SpiritStone, cards.Count) };
		}
		account.player.money += uc.money.delta;
		uc.money.now = account.player.money;
		return JsonWriter.Serialize(uc);
	}

	// parts records are split in files by id, as the client reads them
	static PartsCardRecord InvenParts(int id)
	{
		return Load<PartsCardRecord>("PartsCardDb" + (id / 1000000 * 1000000 + id % 100000)).Find(r => r.id == id);
	}

	static Entity.ItemStackChanged InvenAddItem(Account account, int itemId, int delta)
	{
		Entity.ItemStackChanged stack = new Entity.ItemStackChanged();
		stack.itemId = itemId;
		stack.delta = delta;
		stack.now = account.us.normalItems[itemId] += delta;
		return stack;
	}

	static string InvenUseItem(Account account, string body, ref int status)
	{
		Entity.UseItemParam p = JsonReader.Deserialize<Entity.UseItemParam>(body);
		NormalItemRecord item = Load<NormalItemRecord>("NormalItemDb").Find(r => r.id == p.itemId);
		if (item == null || p.cnt < 1 || account.us.normalItems[p.itemId] < p.cnt)
		{
			return Error(ErrorDefine.ELEMENT_NOT_FOUND, "item " + p.itemId, ref status);
		}
		Entity.UnifiedChanged uc = new Entity.UnifiedChanged();
		uc.normalItemStacks = new List<Entity.ItemStackChanged> { InvenAddItem(account, p.itemId, -p.cnt) };
		Entity.Player player = account.player;
		if (item.useType == (int)ItemUseType.Potion)
		{
			uc.energy = InvenRefill(ref player.energy, player.maxEnergy, player.energyRefTime = Now());
		}
		else if (item.useType == (int)ItemUseType.BattlePotion)
		{
			uc.battleEnergy = InvenRefill(ref player.battleEnergy, player.battleCost, player.battleEnergyRefTime = Now());
		}
		return JsonWriter.Serialize(uc);
	}

	static Entity.TimedIntChanged InvenRefill(ref int value, int max, long refTime)
	{
		Entity.TimedIntChanged changed = new Entity.TimedIntChanged();
		changed.delta = max - value;
		changed.now = value = max;
		changed.refTime = refTime;
		return changed;
	}

	// the next expansion on offer: InvenStep more slots for money or EC, none past InvenMax
	static void InvenOffer(Entity.UnifiedStatus us)
	{
		bool more = us.kaizinInvenSize < InvenMax;
		us.nextKaizinInvenSize = more ? us.kaizinInvenSize + InvenStep : 0;
		us.nextKaizinInvenMoney = more ? us.kaizinInvenSize * 100 : 0;
		us.nextKaizinInvenEC = more ? 10 : 0;
	}

	static string InvenExpand(Account account, string body, ref int status)
	{
		Entity.ExpandInventoryParam p = JsonReader.Deserialize<Entity.ExpandInventoryParam>(body);
		Entity.UnifiedStatus us = account.us;
		Entity.Player player = account.player;
		if (us.nextKaizinInvenSize <= 0)
		{
			return Error(ErrorDefine.CONDITION_NOT_MATCH, "inventory", ref status);
		}
		if (p.byEC ? player.ec < us.nextKaizinInvenEC : player.money < us.nextKaizinInvenMoney)
		{
			return Error(p.byEC ? ErrorDefine.NOT_ENOUGH_EC : ErrorDefine.NOT_ENOUGH_MONEY, "inventory", ref status);
		}
		Entity.ExpandInventoryResult result = new Entity.ExpandInventoryResult();
		result.uc = LabChanged(account, p.byEC ? 0 : -us.nextKaizinInvenMoney, null);
		if (p.byEC)
		{
			result.uc.ec = new Entity.IntChanged();
			result.uc.ec.delta = -us.nextKaizinInvenEC;
			result.uc.ec.now = player.ec -= us.nextKaizinInvenEC;
		}
		result.uc.kaizinInvenSize = new Entity.IntChanged();
		result.uc.kaizinInvenSize.delta = us.nextKaizinInvenSize - us.kaizinInvenSize;
		result.uc.kaizinInvenSize.now = us.kaizinInvenSize = us.nextKaizinInvenSize;
		InvenOffer(us);
		result.nextKaizinInvenSize = us.nextKaizinInvenSize;
		result.nextKaizinInvenMoney = us.nextKaizinInvenMoney;
		result.nextKaizinInvenEC = us.nextKaizinInvenEC;
		return JsonWriter.Serialize(result);
	}

	// the 16 equip slots: 4 parts (by category) then 12 cards; -1 is empty
	static List<long> InvenEquipped(Account account)
	{
		List<long> slots = account.player.equippedItems;
		while (slots.Count < EquipSlots)
		{
			slots.Add(-1);
		}
		return slots;
	}

	static string InvenEquip(Account account, int slot, long itemNo, ref int status)
	{
		if (slot < 0 || slot >= EquipSlots)
		{
			return Error(ErrorDefine.INVALID_PARAM, "slot " + slot, ref status);
		}
		if (itemNo != -1)
		{
			Entity.PartsCard parts = account.us.partsCards.Find(c => c.itemNo == itemNo);
			bool fits = slot < 4 ? parts != null && InvenParts(parts.itemId).partsCategory == slot : LabCard(account, itemNo) != null;
			if (!fits || InvenEquipped(account).Contains(itemNo))
			{
				return Error(ErrorDefine.INVALID_PARAM, "item " + itemNo, ref status);
			}
		}
		InvenEquipped(account)[slot] = itemNo;
		return JsonWriter.Serialize(new Entity.UnifiedChanged());
	}

	static string InvenCostume(Account account, string body, ref int status)
	{
		int id = JsonReader.Deserialize<Entity.ChangeCostumeParam>(body).costumeId;
		if (!account.us.costumes.Exists(c => c.id == id))
		{
			return Error(ErrorDefine.ELEMENT_NOT_FOUND, "costume " + id, ref status);
		}
		account.player.costumeId = id;
		return "{}";
	}

	static string InvenAgit(Account account, string body, ref int status)
	{
		int id = JsonReader.Deserialize<Entity.ChangeAgitParam>(body).agitId;
		if (!account.us.agits.Contains(id))
		{
			return Error(ErrorDefine.ELEMENT_NOT_FOUND, "agit " + id, ref status);
		}
		account.player.agitId = id;
		return "{}";
	}

	// the player's decks as the deck screens keep them: one to MAX_DECK_COUNT, each fit to play
	static string InvenDecks(Account account, string body, ref int status)
	{
		Entity.CardDeckPool pool = JsonReader.Deserialize<Entity.CardDeckPool>(body);
		if (pool.decks == null || pool.decks.Count < 1 || pool.decks.Count > CommonDefine.MAX_DECK_COUNT || pool.activeDeck < 0 || pool.activeDeck >= pool.decks.Count
			|| !pool.decks.TrueForAll(d => InvenDeckFits(account, d)))
		{
			return Error(ErrorDefine.INVALID_PARAM, "deck", ref status);
		}
		account.us.cardDeckPool = pool;
		return JsonWriter.Serialize(new Entity.UnifiedChanged());
	}

	// the deck's cards (-1 an empty slot) are the player's, each once, none two of one group, the first three filled unless
	// it is empty, their cost within the player's level's, the equipped accessory's and their accessory sockets' points
	static bool InvenDeckFits(Account account, Entity.CardDeck deck)
	{
		List<long> nos = deck.cards.FindAll(no => no != -1);
		List<Entity.KaizinCard> cards = nos.ConvertAll(no => LabCard(account, no));
		if (cards.Contains(null) || cards.Count > EquipSlots - 4 || (cards.Count > 0 && (deck.cards.Count < 3 || deck.cards.GetRange(0, 3).Contains(-1))))
		{
			return false;
		}
		Entity.PartsCard accessory = account.us.partsCards.Find(c => c.itemNo == InvenEquipped(account)[(int)PartsCategory.Accessory]);
		int room = Load<LevelDataDb>("LevelDb").Find(l => l.id == account.player.lv).cost + (accessory == null ? 0 : InvenParts(accessory.itemId).tacticalPoint);
		List<int> groups = new List<int>();
		foreach (Entity.KaizinCard card in cards)
		{
			KaizinCardRecord record = LabCardRecord(card.itemId);
			room -= record.cost;
			foreach (Entity.PartsSock sock in card.socks ?? new List<Entity.PartsSock>())
			{
				room += sock.id != -1 && sock.amt > 0 && InvenParts(sock.id).partsCategory == (int)PartsCategory.Accessory ? sock.amt : 0;
			}
			if (groups.Contains(record.groupId) || nos.IndexOf(card.itemNo) != nos.LastIndexOf(card.itemNo))
			{
				return false;
			}
			groups.Add(record.groupId);
		}
		return room >= 0;
	}

	static string InvenSetEquipped(Account account, string body, ref int status)
	{
		long[] nos = JsonReader.Deserialize<Entity.SetEquippedItemsParam>(body).itemNos;
		account.player.equippedItems = new List<long>();
		for (int slot = 0; slot < EquipSlots; slot++)
		{
			string error = InvenEquip(account, slot, slot < nos.Length ? nos[slot] : -1, ref status);
			if (status != 200)
			{
				return error;
			}
		}
		return JsonWriter.Serialize(new Entity.UnifiedChanged());
	}

	// the base card's supporter type and cards: no more than its extend levels, each free and meeting the type's condition,
	// none two of one group; each newly added one (every one when the type changes) costs supporterPrice and is locked to it
	static string InvenSupporters(Account account, string body, ref int status)
	{
		Entity.SetSupportersParam p = JsonReader.Deserialize<Entity.SetSupportersParam>(body);
		Entity.KaizinCard baseCard = LabCard(account, p.baseCard);
		List<long> old = baseCard == null ? null : baseCard.sups ?? new List<long>();
		List<Entity.KaizinCard> sups = p.supporters.FindAll(no => no > 0).ConvertAll(no => LabCard(account, no));
		SupporterRecord type = Load<SupporterRecord>("SupporterDb").Find(r => r.id == p.type);
		if (baseCard == null || baseCard.lockType != 0 || p.supporters.Count > baseCard.extLv || (p.type != 0 && type == null)
			|| sups.Exists(c => c == null || c == baseCard || !InvenSupports(account, c, type, old) || sups.FindAll(o => LabCardRecord(o.itemId).groupId == LabCardRecord(c.itemId).groupId).Count > 1))
		{
			return Error(ErrorDefine.INVALID_PARAM, "supporters", ref status);
		}
		long cost = account.us.supporterPrice * (p.type != baseCard.supType ? sups.Count : sups.FindAll(c => !old.Contains(c.itemNo)).Count);
		if (account.player.money < cost)
		{
			return Error(ErrorDefine.NOT_ENOUGH_MONEY, "supporters", ref status);
		}
		Entity.UnifiedChanged uc = LabChanged(account, -cost, baseCard);
		foreach (long no in old)
		{
			Entity.KaizinCard card = LabCard(account, no);
			if (card != null && !sups.Contains(card))
			{
				card.lockType = (int)KaizinCardLockType.None;
				uc.modifiedItems.kaizinCards.Add(card);
			}
		}
		foreach (Entity.KaizinCard sup in sups)
		{
			sup.lockType = (int)KaizinCardLockType.Supporter;
			uc.modifiedItems.kaizinCards.Add(sup);
		}
		baseCard.supType = p.type;
		baseCard.sups = p.supporters;
		return JsonWriter.Serialize(uc);
	}

	// the card may support as the type: SuperRare or higher, all its sockets trained (training), its skill at the type's
	// level (skill) or its buff the type's (the others); in no deck, no supporters of its own, not locked unless to this base
	static bool InvenSupports(Account account, Entity.KaizinCard card, SupporterRecord type, List<long> old)
	{
		KaizinCardRecord record = LabCardRecord(card.itemId);
		EquipPartsDataDb sockets = LabSockets(card);
		ActionType[] buffs = { ActionType.Special, ActionType.Recovery, ActionType.Search, ActionType.Alliance, ActionType.Counter };
		bool meets = type.id == (int)SupporterType.Train ? Array.TrueForAll(new[] { 0, 1, 2 }, i => card.socks != null && i < card.socks.Count && card.socks[i].exp >= sockets.maxTrainingExp)
			: type.id == (int)SupporterType.Skill ? card.skillLv + 1 >= type.conditionValue
			: record.buffActionType == (int)buffs[type.id - (int)SupporterType.Destroy];
		return meets && record.rarityType >= (int)RarityType.SuperRare && card.supType == 0 && (card.lockType == 0 || old.Contains(card.itemNo))
			&& !account.us.cardDeckPool.decks.Exists(d => d.cards.Contains(card.itemNo));
	}
}
