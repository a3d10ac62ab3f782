/*
 * Serves the view's requests for deck management and the greeting message. Read requests are
 * answered directly from ClientLogic's managers. Deck edits build a CardDeckPool, post the whole
 * pool to the server and apply the result inside the response callback. Every deck and equipment
 * reply first passes the returned UnifiedChanged to ClientLogic. Editing the active deck, or
 * choosing a deck, is followed by SendSetEquippedItems, which posts parts and deck cards together
 * as one 16-slot list and recomputes each card's equip state before the view gets its reply.
 */
using System.Collections.Generic;
using System.Linq;
using static Entity;
using JsonFx.Json;

public class ManageScene : Scene
{
    public ManageScene(ClientLogic clientLogic) : base(clientLogic, SceneId.ManageScene)
    {
    }

    public override void Init()
    {
        base.Init();
    }                // Scene生存直後の初期化処理

    public override void InitHandler()
    {
        base.InitHandler();

        // Each assignment replaces the static handler in its slot, so these requests reach this
        // scene once its InitHandler has run.
        ClCvEventMgr.HandleReqLeaderInfoDataEvent = HandleReqLeaderInfoDataEvent;
        ClCvEventMgr.HandleReqGetCurDeckEvent = HandleReqGetCurDeckEvent;
        ClCvEventMgr.HandleReqDeckListEvent = HandleReqDeckListEvent;
        ClCvEventMgr.HandleReqEditDeckDataEvent = HandleReqEditDeckDataEvent;
        ClCvEventMgr.HandleReqSetDeckEvent = HandleReqSetDeckEvent;
        ClCvEventMgr.HandleReqCopyDeckEvent = HandleReqCopyDeckEvent;
        ClCvEventMgr.HandleReqDeleteDeckEvent = HandleReqDeleteDeckEvent;
        ClCvEventMgr.HandleReqChangeDeckNameEvent = HandleReqChangeDeckNameEvent;
        ClCvEventMgr.HandleReqUseDeckEvent = HandleReqUseDeckEvent;
        ClCvEventMgr.HandleReqModifyGreetingMsgEvent = HandleReqModifyGreetingMsgEvent;
    }

    /// <summary>
    /// Answers at once from the player's leader data, without a server call.
    /// </summary>
    public void HandleReqLeaderInfoDataEvent(System.EventArgs args)
    {
        LeaderInfoCvData leaderInfoCvData = _clientLogic._player.GetLeaderInfoCvData();
        ClCvEventMgr.SendResLeaderInfoDataEvent(new ClCvEventMgr.ResLeaderInfoDataEventArgs(leaderInfoCvData));
    }

    public void HandleReqGetCurDeckEvent(System.EventArgs args)
    {
        DeckCvData curDeckCvData = _clientLogic._kaizinCardMgr.GetCurDeckCvData();
        ClCvEventMgr.SendResGetCurDeckEventEvent(new ClCvEventMgr.ResGetCurDeckEventArgs(curDeckCvData));
    }

    public void HandleReqDeckListEvent(System.EventArgs args)
    {
        List<DeckCvData> deckCvDataList = new List<DeckCvData>();
        // The manager fills the list passed in here, and that list is then sent to the view as it
        // is.
        _clientLogic._kaizinCardMgr.GetDeckCvDataList(deckCvDataList);
        ClCvEventMgr.SendResDeckListEventEvent(new ClCvEventMgr.ResDeckListEventArgs(deckCvDataList));
    }

    public void HandleReqEditDeckDataEvent(System.EventArgs eventArgs)
    {
        ClCvEventMgr.ReqEditDeckDataEventArgs reqArgs =
            eventArgs as ClCvEventMgr.ReqEditDeckDataEventArgs;

        // The edit data pairs the deck at the requested index with the full list of kaizin cards.
        DeckCvData deckCvData = _clientLogic._kaizinCardMgr.GetDeckCvData(reqArgs._deckIndex);
        List<KaizinCardDataCv> kaizinCardCvDataList = new List<KaizinCardDataCv>();
        _clientLogic._kaizinCardMgr.GetKaizinCardList(kaizinCardCvDataList);
        ClCvEventMgr.SendResEditDeckDataEvent(
            new ClCvEventMgr.ResEditDeckDataEventArgs(deckCvData, kaizinCardCvDataList));
    }

    /// <summary>
    /// Replaces the cards of the deck at _deckIndex while keeping that deck's name. The manager is
    /// updated before the server call here, whereas the copy, delete, rename and use handlers wait
    /// for the response.
    /// </summary>
    public void HandleReqSetDeckEvent(System.EventArgs eventArgs)
    {
        ClCvEventMgr.ReqSetDeckEventArgs args =
            eventArgs as ClCvEventMgr.ReqSetDeckEventArgs;

        CardDeckPool cardDeckPool = _clientLogic._kaizinCardMgr.GetCardDeckPool();
        CardDeck newCardDeck = new CardDeck();
        newCardDeck.cards = 
            new List<long>(args._kaizinCardNoList);
        // When that slot is null, the new deck keeps its default name.
        if (cardDeckPool.decks[args._deckIndex] != null)
        {
            newCardDeck.name 
                = cardDeckPool.decks[args._deckIndex].name;
        }
        _clientLogic._kaizinCardMgr.SetNewCardDeck(args._deckIndex, newCardDeck);

        // The pool posted here is the one taken from GetCardDeckPool before SetNewCardDeck was
        // called.
        ClientResource.Post(
            ClientResource.GetUri("/players/{0}/setCardDeckPool", _clientLogic._accountClData._playerId),
            cardDeckPool,
            (Response res) => 
        {
            UnifiedChanged unifiedChanged = JsonReader.Deserialize<UnifiedChanged>(res.recvString);
            _clientLogic.UpdateUnifiedChanged(unifiedChanged);
            _clientLogic._kaizinCardMgr.CalcLinkedCardNoList();
            
            // 現在選択中の解放カードセットに編集した場合サーバに通知する
            if (cardDeckPool.activeDeck == args._deckIndex)
            {
                // When the edited deck is the active one, the reply waits for the equipped-items
                // post; otherwise it is sent at once.
                SendSetEquippedItems(newCardDeck, () => {     
                    ClCvEventMgr.SendResSetDeckEvent(null);
                });
            }
            else
            {
                ClCvEventMgr.SendResSetDeckEvent(null);
            }
            
        }
        );
    }

    public void HandleReqCopyDeckEvent(System.EventArgs eventArgs)
    {
        ClCvEventMgr.ReqCopyDeckEventArgs args =
            eventArgs as ClCvEventMgr.ReqCopyDeckEventArgs;

        bool isDuplicate
            = _clientLogic._kaizinCardMgr.IsDuplicateDeckName(args._newDeckName);
        // A duplicate name is rejected locally with DuplicatedDeckName, and nothing is posted.
        if (isDuplicate)
        {
            ClCvEventMgr.SendResCopyDeckEvent(
                new ClCvEventMgr.ResCopyDeckEventArgs(ClientErrorCode.DuplicatedDeckName));
            return;
        }

        CardDeckPool curCardDeckPool = _clientLogic._kaizinCardMgr.GetCardDeckPool();
        CardDeckPool newCardDeckPool = new CardDeckPool();
        newCardDeckPool.activeDeck = curCardDeckPool.activeDeck;
        // The new list holds the same CardDeck objects as the current pool; only the list itself
        // is new, so the Add below does not change the current pool's list.
        newCardDeckPool.decks = new List<CardDeck>( curCardDeckPool.decks );
        
        CardDeck newSrcDeck = newCardDeckPool.decks[args._deckIndex];

        CardDeck newCardDeck = new CardDeck();
        newCardDeck.name = args._newDeckName;
        // The copy gets a new card list rather than the source deck's list. It is appended at the
        // end, so with 3 decks the copy lands at index 3.
        newCardDeck.cards = new List<long>(newSrcDeck.cards);
        newCardDeckPool.decks.Add(newCardDeck);

        ClientResource.Post(
            ClientResource.GetUri("/players/{0}/setCardDeckPool", _clientLogic._accountClData._playerId), 
            newCardDeckPool,
            (Response res) => 
        {
            UnifiedChanged unifiedChanged = JsonReader.Deserialize<UnifiedChanged>(res.recvString);
            _clientLogic.UpdateUnifiedChanged(unifiedChanged);
            // The local pool is replaced only after the server responds.
            _clientLogic._kaizinCardMgr.SetNewCardDeckPool(newCardDeckPool);
            ClCvEventMgr.SendResCopyDeckEvent(
                new ClCvEventMgr.ResCopyDeckEventArgs(ClientErrorCode.NoError));
        }
        );
    }

    public void HandleReqDeleteDeckEvent(System.EventArgs eventArgs)
    {
        ClCvEventMgr.ReqDeleteDeckEventArgs args =
            eventArgs as ClCvEventMgr.ReqDeleteDeckEventArgs;
        
        CardDeckPool curCardDeckPool = 
            _clientLogic._kaizinCardMgr.GetCardDeckPool();
        CardDeckPool newCardDeckPool = new CardDeckPool();
        newCardDeckPool.decks =
            new List<CardDeck>(curCardDeckPool.decks);
        // Keeps activeDeck pointing at the same deck when an earlier deck is removed: with active
        // 3 and index 1 deleted, active becomes 2. The decrement is made on the current pool
        // itself before the post. When the active deck is the one deleted, the index stays as it
        // is.
        if (curCardDeckPool.activeDeck > args._deckIndex)
        {
            curCardDeckPool.activeDeck--;
        }
        newCardDeckPool.decks.RemoveAt(args._deckIndex);
        newCardDeckPool.activeDeck = curCardDeckPool.activeDeck;

        ClientResource.Post(
            ClientResource.GetUri("/players/{0}/setCardDeckPool", _clientLogic._accountClData._playerId), 
            newCardDeckPool,
            (Response res) => 
        {
            UnifiedChanged unifiedChanged = JsonReader.Deserialize<UnifiedChanged>(res.recvString);
            _clientLogic.UpdateUnifiedChanged(unifiedChanged);

            //パーツカードの装備状態も更新する
            _clientLogic._kaizinCardMgr.SetNewCardDeckPool(newCardDeckPool);
            _clientLogic._kaizinCardMgr.CalcLinkedCardNoList();
            ClCvEventMgr.SendResDeleteDeckEvent(null);
        }
        );
    }

    private void HandleReqChangeDeckNameEvent(System.EventArgs eventArgs)
    {
        ClCvEventMgr.ReqChangeDeckNameEventArgs args =
            eventArgs as ClCvEventMgr.ReqChangeDeckNameEventArgs;

        CardDeckPool curCardDeckPool 
            = _clientLogic._kaizinCardMgr.GetCardDeckPool();
        CardDeckPool newCardDeckPool = new CardDeckPool();
        newCardDeckPool.activeDeck = curCardDeckPool.activeDeck;
        newCardDeckPool.decks
            = new List<CardDeck>(curCardDeckPool.decks);
        
        // Because the copied list shares CardDeck objects with the current pool, this rename shows
        // in the current pool at once, before the server replies.
        CardDeck newSrcDeck = newCardDeckPool.decks[args._deckIndex];
        newSrcDeck.name = args._deckName;

        ClientResource.Post(
            ClientResource.GetUri("/players/{0}/setCardDeckPool", _clientLogic._accountClData._playerId), 
            newCardDeckPool,
            (Response res) => 
        {
            UnifiedChanged unifiedChanged 
                = JsonReader.Deserialize<UnifiedChanged>(res.recvString);
            _clientLogic.UpdateUnifiedChanged(unifiedChanged);
            _clientLogic._kaizinCardMgr.SetNewCardDeckPool(newCardDeckPool);
            _clientLogic._kaizinCardMgr.CalcLinkedCardNoList();
            ClCvEventMgr.SendResChangeDeckNameEvent(null);
        }
        );
    }

    private void HandleReqUseDeckEvent(System.EventArgs eventArgs)
    {
        ClCvEventMgr.ReqUseDeckEventArgs args =
            eventArgs as ClCvEventMgr.ReqUseDeckEventArgs;
        
        CardDeckPool curCardDeckPool 
            = _clientLogic._kaizinCardMgr.GetCardDeckPool();
        CardDeckPool newCardDeckPool = new CardDeckPool();
        // Only the active index changes; the deck list is copied unchanged.
        newCardDeckPool.activeDeck = args._deckIndex;
        newCardDeckPool.decks
            = new List<CardDeck>(curCardDeckPool.decks);

        ClientResource.Post(
            ClientResource.GetUri("/players/{0}/setCardDeckPool", 
                                  _clientLogic._accountClData._playerId), 
            newCardDeckPool,
            (Response res) => 
        {
            UnifiedChanged unifiedChanged 
                = JsonReader.Deserialize<UnifiedChanged>(res.recvString);
            _clientLogic.UpdateUnifiedChanged(unifiedChanged);
            _clientLogic._kaizinCardMgr.SetNewCardDeckPool(newCardDeckPool);
            _clientLogic._kaizinCardMgr.CalcLinkedCardNoList();
        
            // The newly active deck's cards are sent as equipped items, and the reply event waits
            // for that second post.
            SendSetEquippedItems(newCardDeckPool.decks[newCardDeckPool.activeDeck], () =>
            {
                ClCvEventMgr.SendResUseDeckEvent(null);
            }); 
        }
        );
    }

    private void HandleReqModifyGreetingMsgEvent(System.EventArgs eventArgs)
    {
        ClCvEventMgr.ReqModifyGreetingMsgEventArgs args =
            eventArgs as ClCvEventMgr.ReqModifyGreetingMsgEventArgs;

        SetGreetingParam param = new SetGreetingParam();
        param.msg = args._greetingMsg;
        // The local greeting is updated only after the post returns, and the response body is not
        // read.
        ClientResource.Post(ClientResource.GetUri("/players/{0}/setGreeting", 
                                                  _clientLogic._accountClData._playerId), param, (Response res ) => 
                                      {
                _clientLogic._player.UpdateGreetingMsg (args._greetingMsg);
                ClCvEventMgr.SendResModifyGreetingMsgEvent (null);
            });
    }

    /// <summary>
    /// Posts the full equipment set: slots 0 to 3 hold equipped part card numbers and slots 4 to 15
    /// hold the deck's cards, each group padded with -1. Parts past the fourth and cards past the
    /// twelfth are not sent. For example, 2 parts and 10 cards give p0, p1, -1, -1, c0 to c9, -1,
    /// -1.
    /// </summary>
    private void SendSetEquippedItems(CardDeck cardDeck, CallbackType cb)
    {
        SetEquippedItemsParam param
            = new SetEquippedItemsParam();
        param.itemNos = new long[16];
        
        List<long> equipPartCardNoList = new List<long>();
        _clientLogic._partsCardMgr.GetEquipPartCardNoList(equipPartCardNoList);

        int itemCount = 0;
        for (int i =0; i < 4; i++)
        {
            if (i < equipPartCardNoList.Count)
            {
                param.itemNos[itemCount] = equipPartCardNoList[i];
            }
            else
            {
                param.itemNos[itemCount] = -1;
            }
            ++itemCount;
        }
        
        for (int i = 0; i < 12; i++) {
            if (i < cardDeck.cards.Count) {
                param.itemNos[itemCount] = cardDeck.cards[i];
            } else {
                param.itemNos[itemCount] = -1;
            }
            ++itemCount;
        }

        ClientResource.Post(
            ClientResource.GetUri("/players/{0}/setEquippedItems", _clientLogic._accountClData._playerId),
            param,
            (Response res) => {
            UnifiedChanged unifiedChanged
                = JsonReader.Deserialize<UnifiedChanged>(res.recvString);
            _clientLogic.UpdateUnifiedChanged(unifiedChanged);
            // After the server applies the post, the deck's cards are marked as equipped locally
            // and equip states are recomputed from the whole pool; cb is called only after that.
            _clientLogic._kaizinCardMgr.EquipKaizinCardList(cardDeck.cards);
            UpdateEquipState();
            cb();
        }
        );
    }

    /// <summary>
    /// Builds a map from card number to whether that card can be equipped and hands the map to the
    /// manager; cards that are in no deck do not appear in it.
    /// </summary>
    private void UpdateEquipState()
    {
        Dictionary<long, bool> cardEquipStateMap
            = new Dictionary<long, bool>();

        CardDeckPool cardDeckPool 
            = _clientLogic._kaizinCardMgr.GetCardDeckPool();
        for (int i = 0; i < cardDeckPool.decks.Count; ++i)
        {
            CardDeck deck = cardDeckPool.decks[i];
            bool equip = false;

            // 選択してるデッキのは装備可状態
            if (cardDeckPool.activeDeck == i)
            {
                equip = true;
            }

            foreach (long cardNo in deck.cards)
            {
                // A value of -1 marks an empty slot and is skipped.
                if (cardNo != -1)
                {
                    // The first deck that contains a card decides its state, unless the card is
                    // also in the active deck, which makes it equippable.
                    if (!cardEquipStateMap.ContainsKey(cardNo) || equip)
                    {
                        // For example, card 7 in inactive deck 0 and active deck 2 is first set to
                        // false and then overwritten with true; card 7 in active deck 0 and
                        // inactive deck 1 stays true.
                        cardEquipStateMap[cardNo] = equip;
                    }
                }
            }
        }

        _clientLogic._kaizinCardMgr.UpdateEquipState(cardEquipStateMap);
    }
}
