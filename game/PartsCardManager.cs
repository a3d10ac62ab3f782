/*
 * Keeps the player's parts cards as the caller's entity list plus PartsCard wrappers keyed by card
 * number, and one equipped number per category (Weapon, Armor, Accessory) with -1 for an empty
 * category. Update rebuilds the wrappers and reads each equipped card's category from the parts
 * card database. Readers build PartsCardDataCv views or sum equipped stats; equip and unequip
 * change local state first, then post to the server with the category as slot number and pass the
 * reply to the client logic before the callback.
 */
using System.Collections.Generic;
using static Entity;

/// <summary>
/// 装備品カード管理者
/// </summary>
public class PartsCardManager
{
    /// <summary>
    /// クライアントロジック
    /// </summary>
    private ClientLogic _clientLogic;

    /// <summary>
    /// 装備品情報リスト
    /// </summary>
    private List<Entity.PartsCard> _partsCards;

    /// <summary>
    /// 装備品辞書
    /// </summary>
    private Dictionary<long, PartsCard> _partsCardDic = new Dictionary<long, PartsCard>();

    /// <summary>
    /// 装備しているパーツカードの番号辞書
    /// </summary>
    private Dictionary<PartsCategory, long> _equipPartsCardDic = new Dictionary<PartsCategory, long>();

    /// <summary>
    /// コンストラクタ
    /// </summary>
    /// <param name="clientLogic">クライアントロジック</param>
    public PartsCardManager(ClientLogic clientLogic)
    {
        _clientLogic = clientLogic;
    }

    /// <summary>
    /// 更新
    /// </summary>
    /// <param name="partsCards">装備品リスト</param>
    public void Update(List<Entity.PartsCard> partsCards)
    {
        // The list is stored by reference before Reset, which leaves it alone, so Add and Delete
        // later change the caller's list.
        _partsCards = partsCards;

        Reset();
        foreach (Entity.PartsCard card in partsCards)
        {
            int slotIndex = _clientLogic._player.GetEquipSlotIndex(card.itemNo);
            // A card counts as equipped when the player reports any equip slot for it.
            bool isEquipped = slotIndex != -1;

            PartsCard partsCard = new PartsCard(
                                        card.itemNo, 
                                        card.itemId,
                                        isEquipped,
                                        card.ctime);
            _partsCardDic.Add(card.itemNo, partsCard);

            if (partsCard.IsEquipped())
            {
                // The category comes from the database entry for the card's id; if two equipped
                // cards share a category, the later one in the list replaces the earlier number.
                PartsCardDataDb partsCardDataDb = PartsCardDbMgr.Instance.GetPartsCardDataDb(partsCard._id);
                PartsCategory partsCategory = PartsCardDbMgr.GetPartsCategory(partsCardDataDb.partsCategory);
                _equipPartsCardDic[partsCategory] = partsCard._no;
            }
        }
    }

    /// <summary>
    /// リセット
    /// </summary>
    public void Reset()
    {
        _partsCardDic.Clear(); 
        _equipPartsCardDic.Clear();
        // Reseeding all three categories with -1 keeps later indexer lookups on this dictionary
        // from missing a key.
        _equipPartsCardDic.Add(PartsCategory.Weapon, -1);
        _equipPartsCardDic.Add(PartsCategory.Armor, -1);
        _equipPartsCardDic.Add(PartsCategory.Accessory, -1);
    }

    /// <summary>
    /// 指定番号のカード情報が含まれているか
    /// </summary>
    /// <param name="itemNo">アイテム番号</param>
    /// <returns>含まれているか</returns>
    public bool Contains(long itemNo)
    {
        return _partsCardDic.ContainsKey(itemNo);
    }

    /// <summary>
    /// 装備中のパーツカード番号リストの取得
    /// </summary>
    /// <param name="equipPartsCardNoList">装備中のパーツカード番号リスト</param>
    public void GetEquipPartCardNoList(List<long> equipPartsCardNoList)
    {
        // Always appends exactly three numbers in weapon, armor, accessory order, with -1 for an
        // empty category.
        equipPartsCardNoList.Add(_equipPartsCardDic[PartsCategory.Weapon]);
        equipPartsCardNoList.Add(_equipPartsCardDic[PartsCategory.Armor]);
        equipPartsCardNoList.Add(_equipPartsCardDic[PartsCategory.Accessory]);
    }

    /// <summary>
    /// 装備品情報リストの取得
    /// </summary>
    /// <param name="partsCardDataCvList">装備品情報リスト</param>
    public void GetPartsCardList(List<PartsCardDataCv> partsCardDataCvList)
    {
        foreach (PartsCard partsCard in _partsCardDic.Values)
        {
            // Each view carries the card's equipped state and acquired time.
            partsCardDataCvList.Add(new PartsCardDataCv(partsCard._no,
                partsCard._id, partsCard.IsEquipped(), partsCard._acquiredTime));
        }
    }

    /// <summary>
    /// 装備品情報リストの取得
    /// </summary>
    /// <param name="cardId">カードID</param>
    /// <param name="partsCardDataCvList">装備品情報リスト</param>
    public void GetPartsCardList(int cardId, List<PartsCardDataCv> partsCardDataCvList)
    {
        foreach (PartsCard partsCard in _partsCardDic.Values)
        {
            if (partsCard._id == cardId)
            {
                partsCardDataCvList.Add(new PartsCardDataCv(partsCard._no,
                    partsCard._id, partsCard.IsEquipped(), partsCard._acquiredTime));
            }
        }
    }

    /// <summary>
    /// 装備品情報辞書の取得
    /// </summary>
    /// <param name="partsCardDataCvDic">装備品情報辞書</param>
    public void GetPartsCardDataCvDic(Dictionary<PartsCategory, PartsCardDataCv> partsCardDataCvDic)
    {
        foreach (var pair in _equipPartsCardDic)
        {
            long slotNo = pair.Value;
            if (slotNo != -1)
            {
                // Only filled categories are added, with an acquired time of 0; Dictionary.Add
                // throws if the output already holds a category, so pass an empty dictionary.
                PartsCard partsCard = _partsCardDic[slotNo];
                PartsCardDataCv partsCardDataCv = new PartsCardDataCv(partsCard._no,
                    partsCard._id, partsCard._isEquipped, 0);
                partsCardDataCvDic.Add(pair.Key, partsCardDataCv);
            }
        }
    }

    /// <summary>
    /// 装備品情報(Card Logic)の取得
    /// </summary>
    /// <returns>装備品情報(Card Logic)</returns>
    public PartsCardDataCl GetPartsCardDataCl()
    {
        int offensePower = 0;
        int defensePower = 0;

        foreach (var pair in _equipPartsCardDic)
        {
            long slotNo = pair.Value;
            if (slotNo != -1) 
            {
                // Offense and defense are summed from the database entries of the equipped cards;
                // for example a weapon with 30/0 and armor with 0/20 give 30/20, and no equipment
                // gives 0/0.
                PartsCard partsCard = _partsCardDic[slotNo];
                PartsCardDataDb partsCardDataDb = PartsCardDbMgr.Instance.GetPartsCardDataDb(partsCard._id);
                offensePower += partsCardDataDb.offensePower;
                defensePower += partsCardDataDb.defensePower;
            }
        }

        PartsCardDataCl partsCardDataCl = new PartsCardDataCl(offensePower, defensePower);
        return partsCardDataCl;
    }

    /// <summary>
    /// 装備品を装備する
    /// </summary>
    /// <param name="partsCardNo">装備品カードNO</param>
    /// <param name="cb">装備後のコールバック</param>
    public void EquipPartsCard(long partsCardNo, OnRecvCallback cb)
    {
        PartsCard partsCard = _partsCardDic[partsCardNo];
        PartsCardDataDb partsCardDataDb = PartsCardDbMgr.Instance.GetPartsCardDataDb(partsCard._id);
        PartsCategory partsCategory = PartsCardDbMgr.GetPartsCategory(partsCardDataDb.partsCategory);

        // One card per category: an occupied category is unequipped first and the new card is
        // equipped from the unequip reply, whose response is not passed to cb.
        long equippedCardNo = _equipPartsCardDic[partsCategory];
        if (equippedCardNo != -1)
        {
            UnequipPartsCard(equippedCardNo, (res) =>
            {
                EquipPartsCardToEmptySlot(partsCardNo, cb);
            });
        }
        else
        {
            EquipPartsCardToEmptySlot(partsCardNo, cb);
        }
    }

    /// <summary>
    /// カード番号を装備
    /// </summary>
    /// <param name="partsCardNo">装備品カードNO</param>
    /// <param name="cb">装備後のコールバック</param>
    private void EquipPartsCardToEmptySlot(long partsCardNo, OnRecvCallback cb)
    {
        PartsCard partsCard = _partsCardDic[partsCardNo];
        PartsCardDataDb partsCardDataDb = PartsCardDbMgr.Instance.GetPartsCardDataDb(partsCard._id);
        PartsCategory partsCategory = PartsCardDbMgr.GetPartsCategory(partsCardDataDb.partsCategory);

        // Local state changes before the request, so reads in between already see the card
        // equipped.
        partsCard.Equip();
        _partsCardDic[partsCardNo] = partsCard;
        _equipPartsCardDic[partsCategory] = partsCard._no;

        // slot is the category's enum value, with no offset unlike kaizin card slots.
        Entity.ItemEquipParam sendData = new Entity.ItemEquipParam()
        {
            slot = (int)partsCategory,
            itemNo = partsCard._no,
        };
        ClientResource.Post(
                ClientResource.GetUri("/players/{0}/equip", _clientLogic._player._id),
                sendData,
                (res) =>
                {
                    UnifiedChanged modifiedItems = JsonFx.Json.JsonReader.Deserialize<UnifiedChanged>(res.recvString);
                    _clientLogic.UpdateUnifiedChanged(modifiedItems);

                    // cb receives the equip reply after its changes are applied; null is allowed.
                    if (cb != null)
                    {
                        cb(res);
                    }
                });
    }

    /// <summary>
    /// 装備品を装備解除する
    /// </summary>
    /// <param name="partsCardNo">装備品カードNO</param>
    /// <param name="cb">装備解除後のコールバック</param>
    public void UnequipPartsCard(long partsCardNo, OnRecvCallback cb)
    {
        PartsCard partsCard = _partsCardDic[partsCardNo];
        // The card must be held; it is marked unequipped and its category cleared before the
        // request is sent.
        partsCard.Unequip();
        _partsCardDic[partsCardNo] = partsCard;

        PartsCardDataDb partsCardDataDb = PartsCardDbMgr.Instance.GetPartsCardDataDb(partsCard._id);
        PartsCategory partsCategory = PartsCardDbMgr.GetPartsCategory(partsCardDataDb.partsCategory);

        _equipPartsCardDic[partsCategory] = -1;

        // The server slot is again the category's enum value.
        ItemUnequipParamSvData sendData = new ItemUnequipParamSvData()
        {
            slot = (int)partsCategory,
        };

        ClientResource.Post(
                ClientResource.GetUri("/players/{0}/unequip", _clientLogic._player._id),
                sendData,
                (res) =>
                {
                    UnifiedChanged modifiedItems = JsonFx.Json.JsonReader.Deserialize<UnifiedChanged>(res.recvString);
                    _clientLogic.UpdateUnifiedChanged(modifiedItems);

                    if (cb != null)
                    {
                        cb(res);
                    }
                });
    }

    /// <summary>
    /// 装備品の削除
    /// </summary>
    /// <param name="partsCardNoList">装備品NOリスト</param>
    public void DeletePartsCards(List<long> partsCardNoList)
    {
        foreach (long itemNo in partsCardNoList)
        {
            DeletePartsCard(itemNo);
        }
    }

    /// <summary>
    /// 装備品の削除
    /// </summary>
    /// <param name="itemNo">アイテム番号</param>
    public void DeletePartsCard(long itemNo)
    {
        // Removing an absent number leaves both collections unchanged.
        _partsCardDic.Remove(itemNo);
        foreach (Entity.PartsCard card in _partsCards)
        {
            if (card.itemNo == itemNo)
            {
                _partsCards.Remove(card);
                // Stopping right after Remove is required, since continuing to enumerate a changed
                // List throws InvalidOperationException.
                break;
            }
        }
    }

    /// <summary>
    /// 装備品の追加
    /// </summary>
    /// <param name="entityPartsCard">装備品情報(Card Entity)</param>
    public void AddPartsCard(Entity.PartsCard entityPartsCard)
    {
        // The new card is added unequipped; capacity is not checked here, and a number already
        // held makes Dictionary.Add throw.
        _partsCards.Add(entityPartsCard);
        PartsCard partsCard = new PartsCard(entityPartsCard.itemNo,
                                            entityPartsCard.itemId,
                                            false,
                                            entityPartsCard.ctime);
        _partsCardDic.Add(entityPartsCard.itemNo, partsCard);
    }

    /// <summary>
    /// 装備品が持てる容量があるか
    /// </summary>
    /// <returns>持てる容量があるか</returns>
    public bool CanAddPartsCardToInventory()
    {
        // The limit is 60 entries of the entity list; 59 gives true, 60 gives false.
        if (_partsCards.Count < 60) 
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// 装備中装備品のBC
    /// </summary>
    /// <returns>装備中アクセサリのBC</returns>
    public int GetEquipedItemBc()
    {
        // Only the accessory contributes; its tacticalPoint from the database is returned, or 0
        // with no accessory equipped.
        long accessoryNo = _equipPartsCardDic[PartsCategory.Accessory];
        if (accessoryNo != -1)
        {
            PartsCard accessoryCard = _partsCardDic[accessoryNo];
            PartsCardDataDb partsCardDataDb = PartsCardDbMgr.Instance.GetPartsCardDataDb(accessoryCard._id);
            return partsCardDataDb.tacticalPoint;
        }

        return 0;
    }
}
