/*
 * Keeps the player's kaizin cards and their equip and deck state: the caller's entity list,
 * KaizinCard wrappers keyed by card number, a 12-slot table of equipped numbers (-1 empty, indices
 * 0 to 2 the leader deck), the deck pool, a cached set of numbers used by any deck, and a locally
 * saved lock list. Update must run first, as it rebuilds all of this. Readers build
 * KaizinCardDataCv views and stamp linked and lock flags from the cached lists. Equip and unequip
 * change local state first, then post to the server with the slot shifted by 4 and pass the reply
 * to the client logic before the callback.
 */
using System.Collections.Generic;
using static Entity;
using JsonFx.Json;

/// <summary>
/// 改心カード管理者
/// </summary>
public class KaizinCardManager
{
    /// <summary>
    /// プレイヤー
    /// </summary>
    private Player _player;

    /// <summary>
    /// 改心カード情報リスト
    /// </summary>
    private List<Entity.KaizinCard> _kaizinCards;

    /// <summary>
    /// カードデッキプール
    /// </summary>
    private Entity.CardDeckPool _cardDeckPool;

    /// <summary>
    /// 改心カード辞書
    /// </summary>
    private Dictionary<long, KaizinCard> _kaizinCardDic = new Dictionary<long, KaizinCard>();

    /// <summary>
    /// 装備中の改心カードの番号リスト
    /// </summary>
    private long[] _equipKaiznCardNoList = new long[12];

    /// <summary>
    /// デッキプールでセットされているカードリスト
    /// </summary>
    private List<long> _linkedCardNoListByDeckPool = new List<long>();

    /// <summary>
    /// ロックしている改心カードNOリスト
    /// </summary>
    private List<long> _lockKaizinCardNoList = new List<long>();

    /// <summary>
    /// コンストラクタ
    /// </summary>
    /// <param name="player">プレイヤー</param>
    public KaizinCardManager(Player player)
    {
        _player = player;
    }

    /// <summary>
    /// 更新
    /// </summary>
    /// <param name="kaizinCards">改心カードリスト</param>
    /// <param name="cardDeckPool">カードデッキプール</param>
    public void Update(List<Entity.KaizinCard> kaizinCards, Entity.CardDeckPool cardDeckPool)
    {
        // Reset empties the dictionary and slot table first; without it Dictionary.Add below would
        // throw on numbers already present from a previous Update.
        Reset();

        // The caller's list is stored by reference, so AddKaizinCard, DeleteKaizinCard and
        // UpdateUnifiedChanged change it in place.
        _kaizinCards = kaizinCards;
        _cardDeckPool = cardDeckPool;

        foreach (Entity.KaizinCard card in kaizinCards)
        {
            // GetEquipSlotIndex gives the player's equip slot for this card, or -1 when it is not
            // equipped.
            int slotIndex = _player.GetEquipSlotIndex(card.itemNo);
            if (slotIndex != -1)
            {
                // Player slots for these cards start at 4, so subtracting 4 gives the local slot
                // index; for example player slot 6 becomes local slot 2, and the equip requests
                // add 4 back.
                slotIndex -= 4;
            }

            KaizinCardData kaizinCardData = new KaizinCardData(
                ActorType.User,
                OpponentType.InvalidType,
                card,
                slotIndex);

            KaizinCard kaizinCard = new KaizinCard(kaizinCardData);
            // The dictionary is keyed by the wrapper's _no; a duplicate number in the input list
            // makes Add throw.
            _kaizinCardDic.Add(kaizinCard._no, kaizinCard);
            if (slotIndex != -1)
            {
                // Slot table entries not written here stay -1 from Reset.
                _equipKaiznCardNoList[slotIndex] = kaizinCard._no;
            }
        }

        // Both caches are rebuilt only after the pool and cards are set, because every view built
        // later reads its linked and lock flags from them.
        CalcLinkedCardNoList();
        GeLocktKaizinCardList();
    }

    /// <summary>
    /// 更新差分アイテム情報
    /// </summary>
    /// <param name="modifiedItems">差分アイテム情報</param>
    public void UpdateUnifiedChanged(Entity.UnifiedItems modifiedItems)
    {
        if (modifiedItems == null)
        {
            return;
        }

        if (modifiedItems.kaizinCards == null)
        {
            return;
        }

        foreach (Entity.KaizinCard kCard in modifiedItems.kaizinCards)
        {
            // Expects each changed card to be already held in both the entity list and the
            // dictionary under its itemNo; the list entry is replaced and the existing wrapper is
            // patched in place.
            int index = _kaizinCards.FindIndex(temp => temp.itemNo == kCard.itemNo);
            _kaizinCards[index] = kCard;
            KaizinCard card = _kaizinCardDic[kCard.itemNo];
            card.ModifiedEntityKaizinCard(kCard);
        }
    }

    /// <summary>
    /// リセット
    /// </summary>
    public void Reset()
    {
        // Only the dictionary and slot table are cleared; the entity list, deck pool and both
        // cached lists keep their contents until Update replaces them.
        _kaizinCardDic.Clear();

        for (int i = 0; i < 12; ++i) 
        {
            _equipKaiznCardNoList[i] = -1;
        }
    }

    /// <summary>
    /// 指定番号のカード情報が含まれているか
    /// </summary>
    /// <param name="itemNo">アイテム番号</param>
    /// <returns>含まれているか</returns>
    public bool Contains(long itemNo)
    {
        return _kaizinCardDic.ContainsKey(itemNo);
    }

    /// <summary>
    /// 改心カード情報リストの取得
    /// </summary>
    /// <param name="kaizinCardDataCvList">改心カード情報リスト</param>
    public void GetKaizinCardList(List<KaizinCardDataCv> kaizinCardDataCvList)
    {
        foreach (KaizinCard kaizinCard in _kaizinCardDic.Values)
        {
            KaizinCardDataCv kaizinCardDataCv = kaizinCard.GetKaizinCardDataCv();
            // Views from every reader get the same two flags: linked when any deck in the pool
            // uses the card, locked when its number is in the saved lock list.
            kaizinCardDataCv._isLinkedByDeck = IsLinkedCard(kaizinCardDataCv._no);
            kaizinCardDataCv._isLock = IsLockedCard(kaizinCardDataCv._no);
            kaizinCardDataCvList.Add(kaizinCardDataCv);
        }
    }

    /// <summary>
    /// 改心カード情報リストの取得
    /// </summary>
    /// <param name="cardId">カードID</param>
    /// <param name="kaizinCardDataCvList">改心カード情報リスト</param>
    public void GetKaizinCardList(int cardId, List<KaizinCardDataCv> kaizinCardDataCvList)
    {
        foreach (KaizinCard kaizinCard in _kaizinCardDic.Values)
        {
            // Matches the card type id, so every held copy of one card type is returned.
            if (kaizinCard._id == cardId)
            {
                KaizinCardDataCv kaizinCardDataCv = kaizinCard.GetKaizinCardDataCv();
                kaizinCardDataCv._isLinkedByDeck = IsLinkedCard(kaizinCardDataCv._no);
                kaizinCardDataCv._isLock = IsLockedCard(kaizinCardDataCv._no);
                kaizinCardDataCvList.Add(kaizinCardDataCv);
            }
        }
    }

    /// <summary>
    /// 同カテゴリのカード一覧を取得 
    /// </summary>
    /// <param name="cardNo">カード番号</param>
    /// <param name="cardId">カードID</param>
    /// <param name="cardList">カードリスト</param>
    public void GetSameGroupCardList(long cardNo, long cardId, List<KaizinCardDataCv> cardList)
    {
        foreach (KaizinCard kaizinCard in _kaizinCardDic.Values)
        {
            // Cards share a group when their ids agree after integer division by 10; for example
            // ids 1234 and 1237 both give 123 and match, while 1240 gives 124 and does not. The
            // card whose number is cardNo is left out.
            long targetCardTypeId = cardId / 10;
            long compareSourCardTypeId = kaizinCard._id / 10;
            if ((targetCardTypeId == compareSourCardTypeId) &&
                (cardNo != kaizinCard._no))
            {
                KaizinCardDataCv kaizinCardDataCv = kaizinCard.GetKaizinCardDataCv();
                kaizinCardDataCv._isLinkedByDeck = IsLinkedCard(kaizinCardDataCv._no);
                kaizinCardDataCv._isLock = IsLockedCard(kaizinCardDataCv._no);
                cardList.Add(kaizinCardDataCv);
            }
        }
    }

    /// <summary>
    /// 改心カードの追加
    /// </summary>
    /// <param name="entityKaizinCard">改心カード情報</param>
    public KaizinCardDataCv AddKaizinCard(Entity.KaizinCard entityKaizinCard)
    {
        // The new card is appended to the entity list and added as an unequipped wrapper (slot
        // -1); a number already in the dictionary makes Add throw.
        _kaizinCards.Add(entityKaizinCard);

        KaizinCardData kaizinCardData = new KaizinCardData(
            ActorType.User,
            OpponentType.InvalidType,
            entityKaizinCard,
            -1);

        KaizinCard kaizinCard = new KaizinCard(kaizinCardData);
        _kaizinCardDic.Add(entityKaizinCard.itemNo, kaizinCard);

        KaizinCardDataCv kaizinCardDataCv = kaizinCard.GetKaizinCardDataCv();
        // Flags come from the caches as they are now; the linked list is not recalculated here.
        kaizinCardDataCv._isLinkedByDeck = IsLinkedCard(kaizinCardDataCv._no);
        kaizinCardDataCv._isLock = IsLockedCard(kaizinCardDataCv._no);
        return kaizinCardDataCv;
    }

    /// <summary>
    /// 改心カードの削除
    /// </summary>
    /// <param name="itemNo">アイテム番号</param>
    public void DeleteKaizinCard(long itemNo)
    {
        // Removing an absent number leaves both collections unchanged.
        _kaizinCardDic.Remove(itemNo);
        foreach (Entity.KaizinCard card in _kaizinCards)
        {
            if (card.itemNo == itemNo)
            {
                _kaizinCards.Remove(card);
                // Leaving the loop right after Remove is required, because continuing to enumerate
                // a List after changing it throws InvalidOperationException.
                break;
            }
        }
    }

    /// <summary>
    /// 改心カードの削除
    /// </summary>
    /// <param name="kaizinCardNoList">改心カードNOリスト</param>
    public void DeleteKaizinCards(List<long> kaizinCardNoList)
    {
        foreach (long itemNo in kaizinCardNoList)
        {
            DeleteKaizinCard(itemNo);
        }
    }

    /// <summary>
    /// 装備中の改心カードリスト(Card View)を取得する
    /// </summary>
    /// <param name="kaizinCardDataCvList">改心カードリスト(Card View)</param>
    public void GetEquipKaizinCardDataCvList(List<KaizinCardDataCv> kaizinCardDataCvList)
    {
        for (int i = 0, num = _equipKaiznCardNoList.Length; i < num; ++i)
        {
            // Empty slots add null, so the output always gets 12 entries whose positions equal the
            // slot indices.
            KaizinCardDataCv kaizinCardDataCv = null;

            long itemNo = _equipKaiznCardNoList[i];
            if (itemNo != -1)
            {
                KaizinCard card = _kaizinCardDic[itemNo];
                kaizinCardDataCv = card.GetKaizinCardDataCv();
                kaizinCardDataCv._isLinkedByDeck = IsLinkedCard(kaizinCardDataCv._no);
                kaizinCardDataCv._isLock = IsLockedCard(kaizinCardDataCv._no);
            }

            kaizinCardDataCvList.Add(kaizinCardDataCv);
        }
    }

    /// <summary>
    /// 装備中の改心カードリスト(Card Data)を取得する
    /// </summary>
    /// <param name="kaizinCardDataList">改心カードリスト(Card Data)</param>
    public void GetEquipKaizinCardList(List<KaizinCardData> kaizinCardDataList)
    {
        for (int i = 0, num = _equipKaiznCardNoList.Length; i < num; ++i)
        {
            long itemNo = _equipKaiznCardNoList[i];
            // Unlike the view version, empty slots are skipped, so positions in the output do not
            // match slot indices.
            if (itemNo != -1)
            {
                KaizinCard card = _kaizinCardDic[itemNo];
                kaizinCardDataList.Add(card.GetKaizinCardData());
            }
        }
    }

    /// <summary>
    /// 改心カードの取得数を取得する
    /// </summary>
    /// <returns>取得数</returns>
    public int GetKaizinCardCount()
    {
        return _kaizinCardDic.Count;
    }

    /// <summary>
    /// 改心カードが持てる容量があるか
    /// </summary>
    /// <returns>持てる容量があるか</returns>
    public bool CanAddKaizinCardToInventory()
    {
        // True while the count is below the inventory size from the client logic; for example 99
        // cards with size 100 gives true, 100 gives false. IsExceededKaizinCardCount returns the
        // exact opposite.
        if (GetKaizinCardCount() < _player._clientLogic._kaizinInvenSize)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// 編成中デッキのコスト合計を求める
    /// </summary>
    /// <returns>編成中デッキのコスト合計</returns>
    public int GetTotalLeaderDeckCost()
    {
        int totalLeaderDeckCost = 0;
        // Only slots 0 to 2, the leader deck, are summed; each card's cost comes from the card
        // database by its type id.
        for (int i = 0; i < 3; ++i)
        {
            long kaizinCardNo = _equipKaiznCardNoList[i];

            if (kaizinCardNo != -1)
            {
                KaizinCard kaizinCard = GetKaizinCard(kaizinCardNo);
                KaizinCardDbData kaizinCardDbData = KaizinCardDbMgr.Instance.GetKaizinCardDbData(kaizinCard._id);
                totalLeaderDeckCost += kaizinCardDbData.cost;
            }
        }
        return totalLeaderDeckCost;
    }

    /// <summary>
    /// デッキコストを超えているかを判定する
    /// </summary>
    /// <returns>デッキコストを超えているか</returns>
    public bool IsExceededDeckCost()
    {
        bool isExceededDeckCost = false;
        int totalDeckCost = 0;
        // All 12 slots are summed here; the deck is over budget only when the total is strictly
        // above the player's battle cost, so costs 5 and 7 against a battle cost of 12 give false.
        foreach (long kaizinCardNo in _equipKaiznCardNoList)
        {
            if (kaizinCardNo != -1)
            {
                KaizinCard kaizinCard = GetKaizinCard(kaizinCardNo);
                KaizinCardDbData kaizinCardDbData = KaizinCardDbMgr.Instance.GetKaizinCardDbData(kaizinCard._id);
                totalDeckCost += kaizinCardDbData.cost;
            }
        }

        if (totalDeckCost > _player._battleCost)
        {
            isExceededDeckCost = true;
        }

        return isExceededDeckCost;
    }

    /// <summary>
    /// 改心カードの所持数がデッキ最大サイズを超えているかを判定する
    /// </summary>
    /// <returns>所持数がデッキ最大サイズを超えているか</returns>
    public bool IsExceededKaizinCardCount()
    {
        bool isExceededkaizinCardCount = false;
        int kaizinCardCount = GetKaizinCardCount();

        if (kaizinCardCount >= _player._clientLogic._kaizinInvenSize)
        {
            isExceededkaizinCardCount = true;
        }

        return isExceededkaizinCardCount;
    }

    /// <summary>
    /// 大将デッキの改心カードダータベースIDリストの取得
    /// </summary>
    /// <param name="kaizinCardDbIdList">改心カードダータベースIDリスト</param>
    public void GetLeaderKaizinCardDbIdList(ref List<int> kaizinCardDbIdList)
    {
        // Appends the type ids of the cards in slots 0 to 2, skipping empty ones, after whatever
        // the list already holds.
        for (int i = 0; i < 3; ++i)
        {
            long kaizinCardNo = _equipKaiznCardNoList[i];

            if (kaizinCardNo != -1)
            {
                KaizinCard kaizinCard = GetKaizinCard(kaizinCardNo);
                kaizinCardDbIdList.Add(kaizinCard._id);
            }
        }
    }

    /// <summary>
    /// 改心カードの取得
    /// </summary>
    /// <param name="kaizinCardNo">改心カード番号</param>
    public KaizinCard GetKaizinCard(long kaizinCardNo)
    {
        // The dictionary indexer throws KeyNotFoundException for a number that is not held. Calls
        // with a long argument bind to this overload, calls with an int to the itemId search
        // below.
        KaizinCard kaizinCard = _kaizinCardDic[kaizinCardNo];
        return kaizinCard;
    }

    /// <summary>
    /// 改心カードカードビューの取得
    /// </summary>
    /// <param name="kaizinCardNo">改心カードNO</param>
    /// <returns>改心カードカードビュー</returns>
    public KaizinCardDataCv GetKaizinCardDataCv(long kaizinCardNo)
    {
        KaizinCard kaizinCard = _kaizinCardDic[kaizinCardNo];
        KaizinCardDataCv kaizinCardDataCv = kaizinCard.GetKaizinCardDataCv();
        kaizinCardDataCv._isLinkedByDeck = IsLinkedCard(kaizinCardDataCv._no);
        kaizinCardDataCv._isLock = IsLockedCard(kaizinCardDataCv._no);
        return kaizinCardDataCv;
    }

    /// <summary>
    /// 改心カードの取得
    /// </summary>
    /// <param name="itemId">所持カードID</param>
    /// <returns>改心カード</returns>
    public Entity.KaizinCard GetKaizinCard(int itemId)
    {
        // Searches the entity list by itemId, not by card number, and returns the first match or
        // null.
        int foundIndex = _kaizinCards.FindIndex(tempCard => tempCard.itemId == itemId);

        if (foundIndex != -1)
        {
            return _kaizinCards[foundIndex];
        }

        return null;
    }

    /// <summary>
    /// サポートカードのベースカードを取得する
    /// </summary>
    /// <param name="kaizinCardNo">改心カード番号</param>
    /// <returns>改心カード</returns>
    public KaizinCardDataCv GetSupporterBaseCard(long kaizinCardNo)
    {
        KaizinCardDataCv result = null;
        // Returns the view of the first card whose isSupporter accepts the number, or null; unlike
        // the other readers it does not set the linked and lock flags.
        foreach (KaizinCard kaizinCard in _kaizinCardDic.Values)
        {
            if (kaizinCard.isSupporter(kaizinCardNo))
            {
                result = kaizinCard.GetKaizinCardDataCv();
                break;
            }
        }
        return result;
    }

    /// <summary>
    /// デッキプールに入っているか
    /// </summary>
    /// <param name="itemId">所持カードID</param>
    /// <returns>入っているか</returns>
    public bool IsInCardDeckPool(long itemId)
    {
        // Looks the value up in the cards list of every deck in the pool and returns on the first
        // hit.
        for (int j = 0; j < _cardDeckPool.decks.Count; j++)
        {
            Entity.CardDeck deck = _cardDeckPool.decks[j];
            int index = deck.cards.FindIndex(tempItemId => tempItemId == itemId);

            if (index != -1)
            {
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// デッキ名が重複しているか
    /// </summary>
    /// <param name="name">デッキ名</param>
    /// <returns>重複しているか</returns>
    public bool IsDuplicateDeckName(string name)
    {
        foreach (Entity.CardDeck deck in _cardDeckPool.decks)
        {
            // Uses string equality, which is exact and case-sensitive.
            if (deck.name == name)
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// デッキプール情報を取得する
    /// </summary>
    /// <returns>デッキプール情報</returns>
    public Entity.CardDeckPool GetCardDeckPool()
    {
        return _cardDeckPool;
    }

    /// <summary>
    /// デッキプール情報を更新する
    /// </summary>
    /// <param name="newCardDeckPool">デッキプール情報</param>
    public void SetNewCardDeckPool(Entity.CardDeckPool newCardDeckPool)
    {
        // The linked-card cache is not refreshed here; call CalcLinkedCardNoList afterwards so
        // views report links from the new decks.
        _cardDeckPool = newCardDeckPool;
    }

    /// <summary>
    /// カードデッキを更新する
    /// </summary>
    /// <param name="deckIndex">デッキインデックス</param>
    /// <param name="newCardDeck">カードデッキ</param>
    public void SetNewCardDeck(int deckIndex, Entity.CardDeck newCardDeck)
    {
        // Replaces one deck in the current pool; deckIndex must be within the decks list, and the
        // linked-card cache again needs CalcLinkedCardNoList.
        _cardDeckPool.decks[deckIndex] = newCardDeck;
    }

    /// <summary>
    /// 現在使用しているデッキのカードデッキCv情報を取得する
    /// </summary>
    /// <returns>カードデッキCv情報</returns>
    public DeckCvData GetCurDeckCvData()
    {
        DeckCvData deckCvData = null;
        int curDeckIndex = _cardDeckPool.activeDeck;
        // An activeDeck outside the decks range, such as -1, yields null instead of throwing.
        if ((0 <= curDeckIndex) && (curDeckIndex < _cardDeckPool.decks.Count))
        {
            Entity.CardDeck cardDeck = _cardDeckPool.decks[curDeckIndex];
            // Passing the active index as both arguments marks the resulting deck as in use.
            deckCvData = GetDeckCvData(cardDeck, curDeckIndex, curDeckIndex);
        }
        return deckCvData;
    }

    /// <summary>
    /// デッキプールのカードデッキCv情報リストを取得する
    /// </summary>
    /// <param name="deckCvDataList">カードデッキCv情報リスト</param>
    public void GetDeckCvDataList(List<DeckCvData> deckCvDataList)
    {
        for (int i = 0; i < _cardDeckPool.decks.Count; ++i)
        {
            Entity.CardDeck cardDeck = _cardDeckPool.decks[i];
            DeckCvData deckCvData = GetDeckCvData(cardDeck, i, _cardDeckPool.activeDeck);
            deckCvDataList.Add(deckCvData);
        }
    }

    /// <summary>
    /// デッキインデックスを指定してカードデッキCv情報を取得する
    /// </summary>
    /// <param name="deckIndex">デッキインデックス</param>
    /// <returns>カードデッキCv情報</returns>
    public DeckCvData GetDeckCvData(int deckIndex)
    {
        Entity.CardDeck cardDeck = _cardDeckPool.decks[deckIndex];
        return GetDeckCvData(cardDeck, deckIndex, _cardDeckPool.activeDeck);
    }

    /// <summary>
    /// Entity.CardDeckデータからカードデッキCv情報を取得する
    /// </summary>
    /// <param name="cardDeck">カードデッキ</param>
    /// <param name="deckIndex">デッキインデックス</param>
    /// <param name="curDeckIndex">現在のデッキインデックス</param>
    /// <returns>カードデッキCv情報</returns>
    private DeckCvData GetDeckCvData(Entity.CardDeck cardDeck,
                                    int deckIndex = -1,
                                    int curDeckIndex = -1)
    {
        List<KaizinCardDataCv> cardDataCvList = new List<KaizinCardDataCv>();
        foreach (long itemNo in cardDeck.cards)
        {
            // Deck entries of -1 are empty positions and are skipped, so the view list holds only
            // real cards in deck order; each number must be in the dictionary.
            if (itemNo != -1)
            {
                KaizinCard card = GetKaizinCard(itemNo);
                KaizinCardDataCv cardDataCv = card.GetKaizinCardDataCv();
                cardDataCv._isLinkedByDeck = IsLinkedCard(cardDataCv._no);
                cardDataCv._isLock = IsLockedCard(cardDataCv._no);
                cardDataCvList.Add(cardDataCv);
            }
        }

        bool isUsing = (deckIndex == curDeckIndex);
        // The level shown with every deck is the player's level from total experience, not a
        // per-deck value.
        int lv = LevelDbMgr.Instance.GetLv(_player._exp);
        DeckCvData deckCvData = new DeckCvData(deckIndex, cardDeck.name, lv, cardDataCvList, isUsing);
        return deckCvData;
    }

    /// <summary>
    /// デッキプールでセットされているカードリストを計算する
    /// </summary>
    public void CalcLinkedCardNoList()
    {
        // Rebuilds from scratch; Update calls it, and it is needed after any change to the deck
        // pool.
        _linkedCardNoListByDeckPool.Clear();
        foreach (Entity.CardDeck deck in _cardDeckPool.decks)
        {
            foreach (long cardNo in deck.cards)
            {
                // The predicate is true for every element when cardNo is -1, so empty positions
                // are skipped once the list holds an entry; duplicates across decks are dropped,
                // leaving one entry per used number.
                int foundIndex = _linkedCardNoListByDeckPool.FindIndex(targetCardNo => ((cardNo == targetCardNo) || (cardNo == -1)));
                if (foundIndex == -1)
                {
                    _linkedCardNoListByDeckPool.Add(cardNo);
                }
            }
        }
    }

    /// <summary>
    /// デッキプール内に含まれているか
    /// </summary>
    /// <param name="cardNo">カード番号</param>
    /// <returns>デッキプール内に含まれているか</returns>
    public bool IsLinkedCard(long cardNo)
    {
        int foundIndex = _linkedCardNoListByDeckPool.FindIndex(targetCardNo => cardNo == targetCardNo);
        
        if (foundIndex != -1)
        {
            return true;
        }

        return false;
    }

    /// <summary>
    /// ロックしている改心カードリストを取得
    /// </summary>
    public void GeLocktKaizinCardList()
    {
        // The lock list lives in local save data, not in server data.
        List<long> lockKaizinCardNoList = SaveMgr.LoadLockKaizinCardList();
        if (lockKaizinCardNoList != null)
        {
            // A null result leaves the current list in place, which is empty on a fresh manager.
            _lockKaizinCardNoList = lockKaizinCardNoList;
        }
    }

    /// <summary>
    /// カードがロック状態か
    /// </summary>
    /// <param name="cardNo">カード番号</param>
    /// <returns>ロック状態か</returns>
    public bool IsLockedCard(long cardNo)
    {
        int foundIndex = _lockKaizinCardNoList.FindIndex(targetCardNo => cardNo == targetCardNo);

        if (foundIndex != -1)
        {
            return true;
        }

        return false;
    }

    /// <summary>
    /// 改心カードをロック
    /// </summary>
    /// <param name="kaizinCardNo">改心カード番号</param>
    public void LockKaizinCard(long kaizinCardNo)
    {
        // Scans every wrapper for the matching number, so a number not held changes nothing.
        foreach (KaizinCard kaizinCard in _kaizinCardDic.Values)
        {
            KaizinCardDataCv kaizinCardDataCv = kaizinCard.GetKaizinCardDataCv();
            if (kaizinCardDataCv._no == kaizinCardNo)
            {
                // Acts as a toggle: a locked card is unlocked and an unlocked one is locked, and
                // each change is written back to save data immediately.
                if (IsLockedCard(kaizinCardDataCv._no))
                {
                    kaizinCardDataCv._isLock = false;
                    if (_lockKaizinCardNoList.Contains(kaizinCardNo))
                    {
                        _lockKaizinCardNoList.Remove(kaizinCardNo);
                        SaveMgr.SaveLockKaizinCardList(_lockKaizinCardNoList);
                    }
                }
                else
                {
                    kaizinCardDataCv._isLock = true;
                    if (_lockKaizinCardNoList.Contains(kaizinCardNo))
                    {
                        // Skipping when the number is already listed prevents a duplicate entry
                        // and a needless save.
                        continue;
                    }
                    _lockKaizinCardNoList.Add(kaizinCardNo);
                    SaveMgr.SaveLockKaizinCardList(_lockKaizinCardNoList);
                }
            }
        }
    }

    /// <summary>
    /// 改心カードを装備する
    /// </summary>
    /// <param name="kaizinCardNo">改心カード番号</param>
    /// <param name="slotIndex">改心カードスロットインデックス</param>
    /// <param name="cb">装備時コールバック</param>
    public void EquipKaizinCard(long kaizinCardNo, int slotIndex, CallbackType cb)
    {
        long kaizinCardNoInSlot = _equipKaiznCardNoList[slotIndex];
        // slotIndex must be 0 to 11. An occupied slot is first cleared locally and on the server;
        // the new card is equipped only from the unequip reply, so the server receives the two
        // requests in order.
        if (kaizinCardNoInSlot != -1)
        {
            KaizinCard kaizinCardInSlot = _kaizinCardDic[kaizinCardNoInSlot];
            kaizinCardInSlot.Unequip();
            _kaizinCardDic[kaizinCardNoInSlot] = kaizinCardInSlot;
            _equipKaiznCardNoList[slotIndex] = -1;

            // Server slots are local slots plus 4; local slot 0 is sent as slot 4.
            ItemUnequipParamSvData sendData = new ItemUnequipParamSvData()
            {
                slot = slotIndex + 4,
            };

            ClientResource.Post(
                ClientResource.GetUri("/players/{0}/unequip", _player._id),
                sendData,
                (res) =>
                {
                    // The reply is parsed as UnifiedChanged and handed to the client logic before
                    // the chained equip runs.
                    UnifiedChanged modifiedItems = JsonReader.Deserialize<UnifiedChanged>(res.recvString);
                    _player._clientLogic.UpdateUnifiedChanged(modifiedItems);

                    EquipKaizinCardToEmptySlot(kaizinCardNo, slotIndex, cb);
                });
        }
        else
        {
            // With an empty slot the equip request is sent straight away.
            EquipKaizinCardToEmptySlot(kaizinCardNo, slotIndex, cb);
        }
    }

    /// <summary>
    /// 改心カードを装備する
    /// </summary>
    /// <param name="kaizinCardNo">改心カード番号</param>
    /// <param name="slotIndex">改心カードスロットインデックス</param>
    /// <param name="cb">装備時コールバック</param>
    private void EquipKaizinCardToEmptySlot(long kaizinCardNo, int slotIndex, CallbackType cb)
    {
        // The card must be held; its equipped state and the slot table are set before the request,
        // so reads in between already see it equipped.
        KaizinCard kaizinCard = _kaizinCardDic[kaizinCardNo];
        kaizinCard.Equip(slotIndex);
        _kaizinCardDic[kaizinCardNo] = kaizinCard;
        _equipKaiznCardNoList[slotIndex] = kaizinCard._no;

        // The slot is shifted by 4 as in the unequip request; for example local slot 3 is sent as
        // 7.
        Entity.ItemEquipParam sendData = new Entity.ItemEquipParam()
        {
            slot = slotIndex + 4,
            itemNo = kaizinCard._no,
        };

        ClientResource.Post(
                ClientResource.GetUri("/players/{0}/equip", _player._id),
                sendData,
                (res) =>
                {
                    UnifiedChanged modifiedItems = JsonReader.Deserialize<UnifiedChanged>(res.recvString);
                    _player._clientLogic.UpdateUnifiedChanged(modifiedItems);

                    // cb runs only after the server reply has been applied; a null cb is allowed.
                    if (cb != null)
                    {
                        cb.Invoke();
                    }
                });
    }

    /// <summary>
    /// 改心カードを装備解除する
    /// </summary>
    /// <param name="kaizinCardNo">改心カード番号</param>
    /// <param name="cb">装備解除時コールバック</param>
    public void UnequipKaizinCard(long kaizinCardNo, CallbackType cb)
    {
        // The card must be held; it is marked unequipped locally before the request.
        KaizinCard kaizinCard = _kaizinCardDic[kaizinCardNo];
        kaizinCard.Unequip();
        _kaizinCardDic[kaizinCardNo] = kaizinCard;

        int slotIndex = -1;
        // Finds the first slot holding this number and clears it; the found index plus 4 is the
        // server slot.
        for (int i = 0, num = _equipKaiznCardNoList.Length; i < num; ++i)
        {
            if (_equipKaiznCardNoList[i] == kaizinCardNo)
            {
                _equipKaiznCardNoList[i] = -1;
                slotIndex = i;
                break;
            }
        }

        ItemUnequipParamSvData sendData = new ItemUnequipParamSvData()
        {
            slot = slotIndex + 4,
        };

        ClientResource.Post(
                ClientResource.GetUri("/players/{0}/unequip", _player._id),
                sendData,
                (res) =>
                {
                    UnifiedChanged modifiedItems = JsonReader.Deserialize<UnifiedChanged>(res.recvString);
                    _player._clientLogic.UpdateUnifiedChanged(modifiedItems);

                    if (cb != null)
                    {
                        cb.Invoke();
                    }
                });
    }

    /// <summary>
    /// 改心カード番号のリストを装備する
    /// </summary>
    /// <param name="kaizinCardNoList">改心カード番号リスト</param>
    public void EquipKaizinCardList(List<long> kaizinCardNoList)
    {
        // Clears the equipped state of every card currently in a slot; ContainsKey skips -1
        // entries and numbers no longer held.
        foreach (long kaizinCardNo in _equipKaiznCardNoList)
        {
            if (_kaizinCardDic.ContainsKey(kaizinCardNo))
            {
                KaizinCard kaizinCard = _kaizinCardDic[kaizinCardNo];
                kaizinCard.Unequip();   
            }
        }

        // Copies the first 12 numbers into the slots in order and fills the rest with -1; extra
        // numbers are ignored. Equip is not called on the new cards and no request is sent.
        for (int i = 0; i < 12; ++i)
        {
            if (i < kaizinCardNoList.Count)
            {
                _equipKaiznCardNoList[i] = kaizinCardNoList[i];
            }
            else
            {
                _equipKaiznCardNoList[i] = -1;
            }
        }
    }

    /// <summary>
    /// 装備状態を更新する
    /// </summary>
    /// <param name="equipCardNoDic">装備カードNO辞書</param>
    public void UpdateEquipState(Dictionary<long, bool> equipCardNoDic)
    {
        foreach(KaizinCard kaizinCard in _kaizinCardDic.Values)
        {
            // A card missing from the argument dictionary is marked unequipped.
            if (!equipCardNoDic.ContainsKey(kaizinCard._no))
            {
                kaizinCard.Unequip();
                continue;
            }

            // A card mapped to false keeps its current state; one mapped to true is equipped at
            // its position in the active deck.
            bool isEquipedCard = equipCardNoDic[kaizinCard._no];
            if (isEquipedCard)
            {
                int curDeckIndex = _cardDeckPool.activeDeck;
                Entity.CardDeck cardDeck = _cardDeckPool.decks[curDeckIndex];
                // The slot is the card's position in the active deck's cards list; for example
                // with cards [15, -1, 22], card 22 gets slot 2. A card not in that deck is left as
                // it is.
                int slotIndex = cardDeck.cards.FindIndex(equipKaizinCardNo
                        => equipKaizinCardNo == kaizinCard._no);

                if (slotIndex != -1)
                {
                    kaizinCard.Equip(slotIndex);
                }
            }
        }
    }

    /// <summary>
    /// 素材カードリストからパラメータの合計を取得する
    /// </summary>
    /// <param name="materialKaizinCardNoList">素材に含まれているカード番号のリスト</param>
    /// <returns>パラメータの合計</returns>
    public int GetTotalCal(List<long> materialKaizinCardNoList)
    {
        int total = 0;
        // Every number must be held; an empty list gives 0.
        foreach (long kaizinCardNo in materialKaizinCardNoList)
        {
            KaizinCard kaizinCard = _kaizinCardDic[kaizinCardNo];
            int cal = kaizinCard.GetCalToEnhanceBaseCard();
            total += cal;
        }
        return total;
    }

    /// <summary>
    /// 装備スロットインデックスを取得する
    /// </summary>
    /// <returns>装備スロットインデックス</returns>
    public int GetAvailableEquipSlot()
    {
        int targetIndex = -1;
        // Returns the first empty slot index, or -1 when all 12 are filled.
        for (int i = 0; i < _equipKaiznCardNoList.Length; ++i)
        {
            long itemNo = _equipKaiznCardNoList[i];
            if (itemNo == -1)
            {
                targetIndex = i;
                break;
            }
        }
        return targetIndex;
    }
}
