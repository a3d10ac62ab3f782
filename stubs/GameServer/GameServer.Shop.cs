// Stands in for the game server's gacha and shops: box gachas, the conspiracy gacha, the item shop, the EC shop and its billing (unpaid unless a test sets StorePaid).
using System;
using System.Collections.Generic;
using System.IO;
using JsonFx.Json;

public static partial class GameServer
{
	/// <summary>Stands for the store having charged the player: false (unpaid) unless a test sets it.</summary>
	public static bool StorePaid;

	static readonly Random _random = new Random();
	static readonly Dictionary<string, List<Entity.GachaBoxStat>> _gachaBoxes = new Dictionary<string, List<Entity.GachaBoxStat>>();
	static readonly HashSet<string> _purchases = new HashSet<string>();
	static long _nextItemNo = 1;

	class ShopItemRecord
	{
		public int id;
		public int itemId;
		public int price;
	}

	// the box of a gacha: one stat per GachaDb row, prob cards of kaizinCardId each
	static List<Entity.GachaBoxStat> GachaBox(Account account, int gachaId)
	{
		List<Entity.GachaBoxStat> stats;
		if (!_gachaBoxes.TryGetValue(account.playerId + ":" + gachaId, out stats))
		{
			stats = new List<Entity.GachaBoxStat>();
			foreach (GachaDataDb row in Load<GachaDataDb>("GachaDb"))
			{
				Entity.GachaBoxStat stat = new Entity.GachaBoxStat();
				stat.cardId = (int)row.kaizinCardId;
				stat.size = (int)row.prob;
				stats.Add(stat);
			}
			_gachaBoxes[account.playerId + ":" + gachaId] = stats;
		}
		return stats;
	}

	static Entity.GachaBoxInfo GachaBoxInfo(Account account, int gachaId)
	{
		Entity.GachaBoxInfo info = new Entity.GachaBoxInfo();
		info.stats = GachaBox(account, gachaId);
		info.cardReviewWebUrl = info.winner1 = info.winner2 = string.Empty;
		info.gachaPrice = LogicConst().EmpirePointForGacha;
		info.gacha11Price = info.gachaPrice * 11;
		info.resetTime = WeekBegin() + 7 * 86400000L;   // when the week's events end (HomeEvents)
		return info;
	}

	static Entity.GachaHomeInfo GachaHomeInfo(Account account)
	{
		Entity.GachaHomeInfo info = new Entity.GachaHomeInfo();
		info.specialGacha = GachaBoxInfo(account, 1);
		info.eventGacha = GachaBoxInfo(account, 2);
		info.racialGacha = new List<Entity.GachaBoxInfo> { GachaBoxInfo(account, 3), GachaBoxInfo(account, 4), GachaBoxInfo(account, 5) };
		info.eventGachaTicket = account.player.eventGachaTicket;
		info.eventGachaEventNo = account.player.eventGachaEventNo;
		info.isContentsEventGacha = EventGachaOpen(account);
		return info;
	}

	static bool EventGachaOpen(Account account)
	{
		return account.player.eventGachaEventNo != 0 && account.us.events.Exists(e => e.eventNo == account.player.eventGachaEventNo);
	}

	// gacha/{id}/playGacha, playGacha11, useGachaTicket, resetGachaBox
	static string Gacha(Account account, string path, ref int status)
	{
		string[] parts = path.Split('/');
		int gachaId = int.Parse(parts[1]);
		List<Entity.GachaBoxStat> box = GachaBox(account, gachaId);
		Entity.Player player = account.player;
		if (parts[2] == "resetGachaBox")
		{
			bool drawn = box.GetRange(0, Math.Min(box.Count, LogicConst().BoxGachaUniqueBoxCount)).Exists(s => s.draws > 0);
			box.ForEach(s => s.draws = drawn ? 0 : s.draws);
			return drawn ? JsonWriter.Serialize(box) : "null";
		}
		int count = (parts[2] == "playGacha11") ? 11 : 1;
		int price = LogicConst().EmpirePointForGacha * count;
		Entity.PlayGachaResult result = new Entity.PlayGachaResult();
		result.uc = new Entity.UnifiedChanged();
		bool byTicket = parts[2] == "useGachaTicket";
		int tickets = (gachaId == 1) ? player.gachaTicket : (gachaId == 2) ? player.eventGachaTicket : player.racialGachaTicket;
		if (byTicket ? tickets < 1 : player.ec < price)
		{
			return Error(byTicket ? ErrorDefine.NOT_ENOUGH_GACHA_TICKET : ErrorDefine.NOT_ENOUGH_EC, path, ref status);
		}
		if (!GachaDraw(account, box, count, result.uc))
		{
			result.error = 1;
			return JsonWriter.Serialize(result);
		}
		if (!byTicket)
		{
			player.ec -= price;
			result.uc.ec = Changed(-price, player.ec);
		}
		else
		{
			SpendGachaTicket(player, gachaId, result.uc);
		}
		result.boxStats = box;
		return JsonWriter.Serialize(result);
	}

	// one ticket of that gacha spent, its new count in uc
	static void SpendGachaTicket(Entity.Player player, int gachaId, Entity.UnifiedChanged uc)
	{
		if (gachaId == 1)
		{
			uc.gachaTicket = Changed(-1, --player.gachaTicket);
		}
		else if (gachaId == 2)
		{
			uc.eventGachaTicket = new Entity.EventGachaTicketChanged();
			uc.eventGachaTicket.delta = -1;
			uc.eventGachaTicket.eventNo = player.eventGachaEventNo;
			uc.eventGachaTicket.now = --player.eventGachaTicket;
		}
		else
		{
			uc.racialGachaTicket = Changed(-1, --player.racialGachaTicket);
		}
	}

	// count cards out of the box, each card as likely as the others left; false when fewer are left
	static bool GachaDraw(Account account, List<Entity.GachaBoxStat> box, int count, Entity.UnifiedChanged uc)
	{
		int left = 0;
		box.ForEach(s => left += s.size - s.draws);
		if (left < count)
		{
			return false;
		}
		uc.createdItems = new Entity.UnifiedItems();
		uc.createdItems.kaizinCards = new List<Entity.KaizinCard>();
		for (int n = 0; n < count; n++, left--)
		{
			int pick = _random.Next(left);
			Entity.GachaBoxStat stat = box.Find(s => (pick -= s.size - s.draws) < 0);
			stat.draws++;
			uc.createdItems.kaizinCards.Add(NewKaizinCard(account, stat.cardId));
		}
		uc.cardAlbum = AlbumOf(uc.createdItems.kaizinCards);
		return true;
	}

	// gacha/playFreeGacha: count cards from the GachaDb weights for 100 conspiracy points each
	static string FreeGacha(Account account, Entity.QuantityParam param, ref int status)
	{
		int cost = 100 * param.count;
		if (param.count < 1 || account.player.cspPnt < cost)
		{
			return Error(ErrorDefine.NOT_ENOUGH_CONSPIRACYPOINT, "playFreeGacha", ref status);
		}
		List<GachaDataDb> rows = Load<GachaDataDb>("GachaDb");
		float total = 0f;
		rows.ForEach(r => total += r.prob);
		Entity.UnifiedChanged uc = new Entity.UnifiedChanged();
		uc.createdItems = new Entity.UnifiedItems();
		uc.createdItems.kaizinCards = new List<Entity.KaizinCard>();
		for (int n = 0; n < param.count; n++)
		{
			float pick = (float)_random.NextDouble() * total;
			GachaDataDb row = rows.Find(r => (pick -= r.prob) < 0f) ?? rows[rows.Count - 1];
			uc.createdItems.kaizinCards.Add(NewKaizinCard(account, (int)row.kaizinCardId));
		}
		account.player.cspPnt -= cost;
		uc.conspiracyPnt = Changed(-cost, account.player.cspPnt);
		return JsonWriter.Serialize(uc);
	}

	static Entity.KaizinCard NewKaizinCard(Account account, int itemId)
	{
		KaizinCardRecord record = Load<KaizinCardRecord>("KaizinCardDb" + (itemId / 10 * 10)).Find(r => r.id == itemId);
		Entity.KaizinCard card = new Entity.KaizinCard();
		card.itemNo = _nextItemNo++;
		card.itemId = itemId;
		card.ctime = Now();
		card.lv = 1;
		card.atk = record.initAtk;
		card.guts = record.initGuts;
		card.socks = new List<Entity.PartsSock>();
		card.sups = new List<long>();
		account.us.kaizinCards.Add(card);
		AlbumSee(account.us.cardAlbum, itemId);
		return card;
	}

	static Entity.IntChanged Changed(int delta, int now)
	{
		Entity.IntChanged changed = new Entity.IntChanged();
		changed.delta = delta;
		changed.now = now;
		return changed;
	}

	static ClientLogicConstData LogicConst()
	{
		return JsonReader.Deserialize<ClientLogicConstData>(File.ReadAllText(Path.Combine(_dbDir, "..", "Data", "ClientLogicConstData.json")));
	}

	// a caption's English text (the id where there is none)
	static string Cap(string id)
	{
		Dictionary<string, string> cap = Load<Dictionary<string, string>>("CapDbEng").Find(r => r["id"] == id);
		return (cap != null) ? cap["ENG"] : id;
	}

	// the item shop: one EC-paid product per ShopItemDb row, one of its normal item each
	static Entity.ShopProductDef ShopProduct(ShopItemRecord record)
	{
		NormalItemRecord item = Load<NormalItemRecord>("NormalItemDb").Find(r => r.id == record.itemId);
		Entity.ShopProductDef product = new Entity.ShopProductDef();
		product.id = record.id;
		product.name = Cap(item.nameCapId);
		product.desc = string.Empty;
		product.icon = item.iconSpName;
		Entity.RewardQuantity reward = new Entity.RewardQuantity();
		reward.type = CommonDefine.RewardType.Item;
		reward.id = record.itemId;
		reward.cnt = 1;
		product.rewards = new List<Entity.RewardQuantity> { reward };
		product.payType = CommonDefine.ShopPaymentType.EC;
		product.origPrice = record.price;
		return product;
	}

	// shopProducts/getItemShopInfo, shopProducts/{id}/{count}/buy
	static string Shop(Account account, string path, ref int status)
	{
		string[] parts = path.Split('/');
		if (parts[1] == "getItemShopInfo")
		{
			Entity.ItemShopInfo info = new Entity.ItemShopInfo();
			info.products = Load<ShopItemRecord>("ShopItemDb").ConvertAll(ShopProduct);
			info.ecTimeSaleProducts = new List<Entity.ECTimeSaleProduct>();
			return JsonWriter.Serialize(info);
		}
		ShopItemRecord record = Load<ShopItemRecord>("ShopItemDb").Find(r => r.id == int.Parse(parts[1]));
		int count = int.Parse(parts[2]);
		if (record == null || count < 1)
		{
			return Error(ErrorDefine.ELEMENT_NOT_FOUND, path, ref status);
		}
		int price = record.price * count;
		if (account.player.ec < price)
		{
			return Error(ErrorDefine.NOT_ENOUGH_EC, path, ref status);
		}
		account.player.ec -= price;
		account.us.normalItems[record.itemId] += count;
		Entity.UnifiedChanged uc = new Entity.UnifiedChanged();
		uc.ec = Changed(-price, account.player.ec);
		Entity.ItemStackChanged stack = new Entity.ItemStackChanged();
		stack.itemId = record.itemId;
		stack.delta = count;
		stack.now = account.us.normalItems[record.itemId];
		uc.normalItemStacks = new List<Entity.ItemStackChanged> { stack };
		uc.shopResult = ShopProduct(record).rewards;
		uc.shopResult[0].cnt = count;
		return JsonWriter.Serialize(uc);
	}

	// the EC shop: one product per ProductIdDb row, 100 EC more per row
	static Entity.ECShopInfo EcShopInfo()
	{
		Entity.ECShopInfo info = new Entity.ECShopInfo();
		info.products = Load<ProductIdDbData>("ProductIdDb").ConvertAll(row =>
		{
			Entity.EcProduct product = new Entity.EcProduct();
			product.productCode = row.android;
			product.ecOrigQuantity = product.ecActualQuantity = 100 * (row.id + 1);
			product.icon = "icn_ec";
			product.name = string.Format(Cap("ecitem_quantity"), product.ecActualQuantity);
			return product;
		});
		info.ecTimeSaleProducts = new List<Entity.ECTimeSaleProduct>();
		info.ecPackageProducts = new List<Entity.ECPackageProduct>();
		return info;
	}

	static Entity.CreatePayloadResult CreatePayload()
	{
		Entity.CreatePayloadResult result = new Entity.CreatePayloadResult();
		result.payload = Guid.NewGuid().ToString("N");
		result.tid = result.bpInfo = string.Empty;
		return result;
	}

	class CheckPurchaseParam
	{
		public Entity.Purchase receiptData;
	}

	// a store receipt: unpaid (3) unless StorePaid; a known product's EC once per purchase
	static Entity.CheckPurchaseResult CheckPurchase(Account account, CheckPurchaseParam param)
	{
		Entity.CheckPurchaseResult result = new Entity.CheckPurchaseResult();
		Entity.Purchase receipt = param.receiptData;
		ProductIdDbData row = (receipt == null) ? null : Load<ProductIdDbData>("ProductIdDb").Find(r => r.android == receipt.productId);
		if (row == null)
		{
			result.error = Entity.PurchaseError.InvalidReceipt;
		}
		else if (!StorePaid)
		{
			result.error = Entity.PurchaseError.RecepitIsValidNoEC;
		}
		else if (!_purchases.Add(receipt.purchaseData ?? string.Empty))
		{
			result.error = Entity.PurchaseError.AlreayProcessed;
		}
		else
		{
			account.player.ec += 100 * (row.id + 1);
			result.ecResult = account.player.ec;
		}
		return result;
	}
}
