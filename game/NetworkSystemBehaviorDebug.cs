/*
 * Offline transport for debug mode that answers from a table of stored objects keyed by uri
 * format. Request replies synchronously with status 200 and the stored object serialized to JSON.
 * UpdateCustomResData rewrites the unified-status entry from a GetUnifiedDataResData, and
 * CustomResData subclasses carry the key they target.
 */
using System.Collections.Generic;
using JsonFx.Json;
using static Entity;


public class NetworkSystemBehaviorDebug : INetworkSystemBehavior
{
    public NetworkSystemBehaviorDebug()
    {
    }


    public void Request(ClientResource clientResource)
    {
        Request request = clientResource.GetRequest();

        // A format without an entry gets no reply, so _RecvResponseData is never called and the
        // in-flight flag stays set.
        if (_recvResDataDic.ContainsKey(request.uriFormat))
        {
            // 適当に.
            object customRecvData = _recvResDataDic[request.uriFormat];

            string jsonText = JsonWriter.Serialize(customRecvData);

            // This runs before Request returns, inside the caller's _Post coroutine.
            clientResource._RecvResponseData(200, jsonText);
        }
    }


    public void UpdateCustomResData(CustomResData customResData)
    {
        // Only the unified-status format is handled; other CustomResData keys are ignored.
        if(customResData._uri == "/players/{0}/unifiedStatus/get")
        {
            GetUnifiedDataResData getUnifiedDataResData = customResData as GetUnifiedDataResData;

            object customRecvData = _recvResDataDic[customResData._uri];

            // The stored object may be a generic JSON object, so it is coerced into UnifiedStatus
            // before editing.
            UnifiedStatus unifiedStatus = JsonReader.CoerceType<UnifiedStatus>(customRecvData);

            unifiedStatus.player.kaizinType = getUnifiedDataResData._kaizinType;
            unifiedStatus.kaizinCards.Clear();
            unifiedStatus.kaizinCards.AddRange(getUnifiedDataResData._kaizinCardList);

            // The first 12 cards fill equip slots 4 to 15 in order, so card 0 goes to slot 4 and
            // card 11 to slot 15; slots past the card count keep their old value.
            for (int i = 0; i < 12; i++)
            {
                int cardIdx = i + 4;

                if (i < unifiedStatus.kaizinCards.Count)
                {
                    unifiedStatus.player.equippedItems[cardIdx] = unifiedStatus.kaizinCards[i].itemNo;
                }
            }

            // Part cards are rebuilt from scratch. Each non-zero id becomes a card with fixed item
            // number 4, 5 or 6, and that number goes into the matching equip slot; a zero id
            // leaves its slot untouched.
            unifiedStatus.partsCards.Clear();
            if (getUnifiedDataResData._weaponPartsCardDbId != 0)
            {
                int itemNo = 4;

                Entity.PartsCard partsCard = new Entity.PartsCard();
                partsCard.itemNo = itemNo;
                partsCard.itemId = getUnifiedDataResData._weaponPartsCardDbId;
                unifiedStatus.partsCards.Add(partsCard);
                unifiedStatus.player.equippedItems[(int)EquipType.Weapon] = itemNo;
            }

            if (getUnifiedDataResData._armorPartsCardDbId != 0)
            {
                int itemNo = 5;

                Entity.PartsCard partsCard = new Entity.PartsCard();
                partsCard.itemNo = itemNo;
                partsCard.itemId = getUnifiedDataResData._armorPartsCardDbId;
                unifiedStatus.partsCards.Add(partsCard);

                unifiedStatus.player.equippedItems[(int)EquipType.Armor] = itemNo;
            }

            if (getUnifiedDataResData._accessoryPartsCardDbId != 0)
            {
                int itemNo = 6;

                Entity.PartsCard partsCard = new Entity.PartsCard();
                partsCard.itemNo = itemNo;
                partsCard.itemId = getUnifiedDataResData._accessoryPartsCardDbId;
                unifiedStatus.partsCards.Add(partsCard);
                unifiedStatus.player.equippedItems[(int)EquipType.Accessory] = itemNo;
            }

            unifiedStatus.player.costumeId = getUnifiedDataResData._costumeDbId;

            // The first deck becomes the item numbers of all given cards in order, and is written
            // back so the change holds even if CardDeck is a value type.
            CardDeck cardDeck = unifiedStatus.cardDeckPool.decks[0];
            cardDeck.cards.Clear();

            foreach (Entity.KaizinCard kaizinCard in getUnifiedDataResData._kaizinCardList)
            {
                cardDeck.cards.Add(kaizinCard.itemNo);
            }

            unifiedStatus.cardDeckPool.decks[0] = cardDeck;

            // The edited status replaces the stored object and is serialized on the next matching
            // Request.
            _recvResDataDic[customResData._uri] = unifiedStatus;
        }
    }


    private Dictionary<string, object> _recvResDataDic = new Dictionary<string, object>();
}


/// <summary>
/// _uri must equal the request's uriFormat for the debug transport to match it.
/// </summary>
public class CustomResData
{
    public CustomResData(string uri)
    {
        _uri = uri;
    }


    public string _uri;
}


public class GetUnifiedDataResData : CustomResData
{
    public GetUnifiedDataResData(List<Entity.KaizinCard> kaizinCardList, 
        int kaizinType, int weaponPartsCardDbId, int armorPartsCardDbId, int accessoryPartsCardDbId, int costumeDbId) : base("/players/{0}/unifiedStatus/get")
    {
        // The list is copied, so later changes to the caller's list do not alter it.
        _kaizinCardList = new List<Entity.KaizinCard>(kaizinCardList);
        _kaizinType = kaizinType;
        _weaponPartsCardDbId = weaponPartsCardDbId;
        _armorPartsCardDbId = armorPartsCardDbId;
        _accessoryPartsCardDbId = accessoryPartsCardDbId;
        _costumeDbId = costumeDbId;
    }

    public List<Entity.KaizinCard> _kaizinCardList;

    public int _kaizinType;

    public int _weaponPartsCardDbId;

    public int _armorPartsCardDbId;

    public int _accessoryPartsCardDbId;

    public int _costumeDbId;
}
