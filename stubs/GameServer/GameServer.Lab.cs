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
