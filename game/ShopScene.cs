/*
 * Answers the shop and billing requests the view sends through ClCvEventMgr. InitHandler stores
 * six handlers; each posts to a server endpoint with ClientResource, deserializes the JSON reply
 * and answers with a response event from the callback. Purchases paid in game currency are checked
 * locally against item counts or empire points, and only reach the server when the balance covers
 * the cost; state changes in replies go through UpdateUnifiedChanged. The paid-product list merges
 * server products, purchasable package products and a JSON list kept in ClientViewConst settings,
 * and verified Android purchases are reported to analytics.
 */
using System;
using System.Security.Cryptography;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using JsonFx.Json;
using static Entity;
using static CommonDefine;
using UnityEngine;

/// <summary>
/// ゲーム課金
/// </summary>
public class ShopScene : Scene
{
    public ShopScene(ClientLogic clientLogic) : base(clientLogic, SceneId.ShopScene)
    {
    }

    public override void Init()
    {
        base.Init();
    }

    public override void InitHandler()
    {
        base.InitHandler();
        ClCvEventMgr.HandleReqShopItemListEvent = this.HandleReqShopItemListEvent;
        ClCvEventMgr.HandleBuyShopItemEvent = this.HandleBuyShopItemEvent;
        ClCvEventMgr.HandleReqEcItemListEvent = this.HandleReqEcItemListEvent;
        ClCvEventMgr.HandleReqCheckBuyMyCardEvent = this.HandleReqCheckBuyMyCardEvent;
        ClCvEventMgr.HandleReqCreatePayloadEvent = this.HandleReqCreatePayloadEvent;
        ClCvEventMgr.HandleReqCheckPurchaseEvent = this.HandleReqCheckPurchaseEvent;
    }

    /// <summary>
    /// ゲームショップのアイテム一覧の要求
    /// </summary>
    /// <param name="eventArgs"></param>
    private void HandleReqShopItemListEvent(System.EventArgs eventArgs = null)
    {
        ClientResource.Post(ClientResource.GetUri("/players/{0}/shopProducts/getItemShopInfo", _clientLogic._accountClData._playerId),
            (Response res) =>
            {
                ItemShopInfo itemShopInfo = JsonReader.Deserialize<ItemShopInfo>(res.recvString);
                List<ShopProductDef> shopProductDefList = itemShopInfo.products;
                // The time-sale list is passed through to the view unchanged.
                List<ECTimeSaleProduct> eCTimeSaleProductList = itemShopInfo.ecTimeSaleProducts;
                List<ShopItemCvData> shopItemCvDataList = new List<ShopItemCvData>();
                foreach (ShopProductDef shopProductDef in shopProductDefList)
                {
                    ShopItemCvData shopItemCvData = new ShopItemCvData(shopProductDef);
                    // Item rewards that are normal items get _currentCount from the player's item
                    // manager so the view can show how many are owned; other rewards keep the
                    // count they were built with.
                    foreach (ItemCvData itemCvData in shopItemCvData._itemCvDataList)
                    {
                        if (itemCvData._rewardType == CommonDefine.RewardType.Item)
                        {
                            int itemCategoryType = ClientCommonFunc.GetItemCategoryType(itemCvData._itemDefId);
                            if (itemCategoryType == ItemCategoryType.NormalItem)
                            {
                                itemCvData._currentCount = _clientLogic._normalItemMgr.GetItemCount(itemCvData._itemDefId);
                            }
                        }
                    }

                    shopItemCvDataList.Add(shopItemCvData);
                }
                ClCvEventMgr.SendResShopItemListEvent(new ClCvEventMgr.ResShopItemListEventArgs(shopItemCvDataList , eCTimeSaleProductList));
            });
    }

    /// <summary>
    /// ゲームショップのアイテム購入要求
    /// </summary>
    /// <param name="eventArgs"></param>
    private void HandleBuyShopItemEvent(System.EventArgs eventArgs = null)
    {
        // eventArgs must be a BuyShopItemEventArgs. result marks enough empire points and
        // isItemEnough marks enough items; the payment type decides which one is checked.
        ClCvEventMgr.BuyShopItemEventArgs args = eventArgs as ClCvEventMgr.BuyShopItemEventArgs;
        bool result = false;
        bool isItemEnough = false;
        // -1 means the payment type is not an item, so the cost is checked against _empirePoint
        // instead of an item count.
        int normalItemId = CommonFunc.ShopPaymentTypeToNormalItemId(args._shopPaymentType);
        if(normalItemId != (-1))
        {
            int haveCount = _clientLogic._normalItemMgr.GetItemCount(normalItemId);
            // A balance equal to the cost is enough: 100 owned against a cost of 100 passes.
            if (haveCount >= args._cost)
            {
                isItemEnough = true;
            }
        }
        else
        {
            if (_clientLogic._player._empirePoint >= args._cost)
            {
                result = true;
            }
        }
        // The URI always asks for one unit.
        int buyNum = 1;
        // Only a covered cost contacts the server; otherwise one of the error responses below is
        // sent at once.
        if (result || isItemEnough)
        {
            ClientResource.Post(ClientResource.GetUri("/players/{0}/shopProducts/{1}/{2}/buy", _clientLogic._accountClData._playerId, args._shopItemDbId, buyNum), null,
                (Response res) =>
                {
                    UnifiedChanged shopProductPurchaseResult = JsonReader.Deserialize<UnifiedChanged>(res.recvString);
                    // Messages are built from the reply's shopResult and createdGifts before
                    // UpdateUnifiedChanged applies the changes.
                    List<string> rarityList = ProcessMsgList(shopProductPurchaseResult.shopResult, shopProductPurchaseResult.createdGifts);
                    _clientLogic.UpdateUnifiedChanged(shopProductPurchaseResult);
                    int haveCount = 0;
                    // The count is read after the update, so it already includes the purchase; an
                    // _itemDefid of -1 reports 0.
                    if(args._itemDefid != -1)
                    {
                        haveCount = _clientLogic._normalItemMgr.GetItemCount(args._itemDefid);
                    }
                    ClCvEventMgr.SendResBuyShopItemEvent(new ClCvEventMgr.ResBuyShopItemEventArgs(ClientErrorCode.NoError, haveCount, rarityList));
                });
        }
        else if(!result && normalItemId == (-1))
        {
            // Reached for point payments only: a cost of 100 with 50 points gives NotEnoughCash.
            ClCvEventMgr.SendResBuyShopItemEvent(new ClCvEventMgr.ResBuyShopItemEventArgs(ClientErrorCode.NotEnoughCash,0,null));
        }
        else if(!isItemEnough)
        {
            // Item payments that fall short end here: a cost of 100 with 80 items owned gives
            // NotEnoughItem.
            ClCvEventMgr.SendResBuyShopItemEvent(new ClCvEventMgr.ResBuyShopItemEventArgs(ClientErrorCode.NotEnoughItem, 0, null));
        }
    }

    /// <summary>
    /// メッセージリストを生成
    /// </summary>
    /// <param name="shopResult"></param>
    /// <param name="createdGifts"></param>
    /// <returns></returns>
    private List<string> ProcessMsgList(List<RewardQuantity> shopResult, List<GiftBox> createdGifts)
    {
        // Produces one caption per RewardQuantity, in reply order; a null shopResult gives an
        // empty list.
        List<string> msgList = new List<string>();
        if (shopResult == null)
        {
            return msgList;
        }
        foreach (RewardQuantity rewardQuantity in shopResult)
        {
            string msg = string.Empty;
            string name = string.Empty;
            // ENPIE uses the acquired_item_msg2 caption; every other type shares
            // acquired_item_msg, filled with the resolved name and the count.
            if (rewardQuantity.type == RewardTypeDbId.ENPIE)
            {
                RewardTypeDbData rewardTypeDbData = RewardTypeDbMgr.Instance.GetRewardTypeDataDb(RewardTypeDbId.ENPIE);
                name = CapDbMgr.GetCap(rewardTypeDbData.nameCapId);
                msg = CapDbMgr.GetCap("acquired_item_msg2", name, rewardQuantity.cnt);
            }
            else
            {
                if(rewardQuantity.type == CommonDefine.RewardType.Agit)
                {
                    // Each reward type takes its name from its own DB manager's nameCapId; types
                    // and item categories not matched below leave the name empty, and the message
                    // is still built with it.
                    AgitDbData agitDefBb = AgitDbMgr.Instance.GetAgitDataDb(rewardQuantity.id);
                    name = CapDbMgr.GetCap(agitDefBb.nameCapId);
                }
                else if(rewardQuantity.type == CommonDefine.RewardType.Costume)
                {
                    // The costume lookup also takes the player's leader id, not only the reward
                    // id.
                    CostumeDbData costumeDbData = CostumeDbMgr.Instance.GetCostumeDbData(rewardQuantity.id, _clientLogic._player._leaderId);
                    name = CapDbMgr.GetCap(costumeDbData.nameCapId);
                }
                else if(rewardQuantity.type == CommonDefine.RewardType.Item)
                {
                    // Item rewards are split further by category, since normal items, parts cards
                    // and KaizinCard entries are looked up in different managers.
                    int categoryType = ClientCommonFunc.GetItemCategoryType(rewardQuantity.id);
                    if (categoryType == ItemCategoryType.NormalItem)
                    {
                        NormalItemDbData normalItemDbData = NormalItemDbMgr.Instance.GetNormalItemDbData(rewardQuantity.id);
                        name = CapDbMgr.GetCap(normalItemDbData.nameCapId);
                    }
                    else if (categoryType == ItemCategoryType.PartsCard)
                    {
                        PartsCardDataDb partsCardDataDb = PartsCardDbMgr.Instance.GetPartsCardDataDb(rewardQuantity.id);
                        name = CapDbMgr.GetCap(partsCardDataDb.nameCapId);
                    }
                    else if (categoryType == ItemCategoryType.KaizinCard)
                    {
                        KaizinCardDbData kaizinCardDbData = KaizinCardDbMgr.Instance.GetKaizinCardDbData(rewardQuantity.id);
                        name = CapDbMgr.GetCap(kaizinCardDbData.nameCapId);
                    }
                    else
                    {
                    }
                }
                else if(rewardQuantity.type == RewardTypeDbId.VEMON)
                {
                    RewardTypeDbData rewardTypeDbData = RewardTypeDbMgr.Instance.GetRewardTypeDataDb(RewardTypeDbId.VEMON);
                    name = CapDbMgr.GetCap(rewardTypeDbData.nameCapId);
                }
                else if(rewardQuantity.type == RewardTypeDbId.MISOYA_COIN)
                {
                    RewardTypeDbData rewardTypeDbData = RewardTypeDbMgr.Instance.GetRewardTypeDataDb(RewardTypeDbId.MISOYA_COIN);
                    name = CapDbMgr.GetCap(rewardTypeDbData.nameCapId);
                }
                else if (rewardQuantity.type == RewardTypeDbId.KOZARI)
                {
                    RewardTypeDbData rewardTypeDbData = RewardTypeDbMgr.Instance.GetRewardTypeDataDb(RewardTypeDbId.KOZARI);
                    name = CapDbMgr.GetCap(rewardTypeDbData.nameCapId);
                }
                else
                {
                    //エラー
                }
                msg = CapDbMgr.GetCap("acquired_item_msg", name, rewardQuantity.cnt);
            }
            // Any non-null gift list, even an empty one, appends the gift-box caption on a new
            // line to every message.
            if(createdGifts != null)
            {
                msg = msg + "\n" + CapDbMgr.GetCap("check_gift_box_msg");
            }
            msgList.Add(msg);
        }
        return msgList;
    }

    /// <summary>
    /// 課金リストの要求
    /// </summary>
    /// <param name="eventArgs"></param>
    private void HandleReqEcItemListEvent(System.EventArgs eventArgs = null)
    {
        List<EcItemCvData> ecItemCvDataList = new List<EcItemCvData>();
        bool isItemListNull = false;
        // Read once before posting; an empty _empireBankDetail setting means the view gets only
        // the time-sale list.
        isItemListNull = string.IsNullOrEmpty(ClientViewConst._setting._empireBankDetail) ? true : false;
        GetEcProductsParam ecProductsParam = new GetEcProductsParam();
        // Market type and country are sent as ints in the request body.
        ecProductsParam.marketType = (int)ClientConstDataMgr.Instance._marketType;
        ecProductsParam.langType = (int)ClientViewConst._setupData._country;
        ClientResource.Post(ClientResource.GetUri("/players/{0}/getEcShopInfo", _clientLogic._accountClData._playerId), ecProductsParam,
            (Response res) =>
            {
                ECShopInfo eCShopInfo = JsonReader.Deserialize<ECShopInfo>(res.recvString);
                List<EcProduct> ecProductList = eCShopInfo.products;
                List<ECTimeSaleProduct> eCTimeSaleProductList = eCShopInfo.ecTimeSaleProducts;
                List<ECPackageProduct> eCPackageProductList = eCShopInfo.ecPackageProducts;
                
                // Packages are merged in before the empty-setting check, though only the full
                // response carries the product list.
                InsertPackageInECProductList(ref ecProductList, eCPackageProductList);

                if (isItemListNull == true)
                {
                    // The setting is empty here, so both the view item list and the product list
                    // are sent as null.
                    ClCvEventMgr.SendResEcItemListEvent(new ClCvEventMgr.ResEcItemListEventArgs(null, null, eCTimeSaleProductList));
                    return;
                }
                // The setting holds a JSON array of view items, and each one names its slot with
                // _index.
                EcItemCvData[] tempEcItemCvDataArr = JsonReader.Deserialize<EcItemCvData[]>(ClientViewConst._setting._empireBankDetail);
                // The list is first filled with nulls up to the array's length so entries can be
                // stored by index in any order.
                for(int i = 0; i < tempEcItemCvDataArr.Length; i++)
                {
                    ecItemCvDataList.Add(null);
                }
                foreach (EcItemCvData ecItemCvData in tempEcItemCvDataArr)
                {
                    // Example: entries A, B, C with _index 2, 0, 1 end up as [B, C, A]. A repeated
                    // _index keeps the later entry and leaves another slot null.
                    ecItemCvDataList[ecItemCvData._index] = ecItemCvData;
                }
                ClCvEventMgr.SendResEcItemListEvent(new ClCvEventMgr.ResEcItemListEventArgs(ecItemCvDataList, ecProductList, eCTimeSaleProductList));
            });
    }

    /// <summary>
    /// コンビニ支払い確認要求
    /// </summary>
    /// <param name="eventArgs"></param>
    private void HandleReqCheckBuyMyCardEvent(System.EventArgs eventArgs = null)
    {
        // Posts without a body and forwards the deserialized MyCard check result unchanged.
        ClientResource.Post(ClientResource.GetUri("/billing/{0}/checkBuyCacheMyCard", _clientLogic._accountClData._playerId),
            (Response res) =>
            {
                CheckBuyCacheMyCardResult checkBuyCacheMyCardResult = JsonReader.Deserialize<CheckBuyCacheMyCardResult>(res.recvString);
                ClCvEventMgr.SendResCheckBuyMyCardEvent(new ClCvEventMgr.ResCheckBuyMyCardEventArgs(checkBuyCacheMyCardResult));
            });
    }

    /// <summary>
    /// Turns each package whose purchase-time check passes into an EcProduct; a null package list
    /// leaves the products untouched.
    /// </summary>
    private void InsertPackageInECProductList(ref List<EcProduct> ecProductList, List<ECPackageProduct> eCPackageProductList)
    { 
        if(eCPackageProductList != null)
        {
            bool possibleBuyFlag = false;
            // Walks the packages in list order; because each kept package is inserted at index 0,
            // packages P1 then P2 end up as [P2, P1, then the server products].
            for(int i = 0; i < eCPackageProductList.Count; i++)
            {
                // Packages outside their purchasable time are skipped entirely.
                possibleBuyFlag = ClientViewFunc.CheckPossibleBuyECPackageProductTime(eCPackageProductList[i]);
                if(possibleBuyFlag == false)
                {
                    continue;
                }
                // Only the fields set below are copied; the rest keep EcProduct's defaults.
                EcProduct ecProductWork = new EcProduct();
                ecProductWork.productCode = eCPackageProductList[i].productCode;
                ecProductWork.ecOrigQuantity = eCPackageProductList[i].ecOrigQuantity;
                ecProductWork.ecBonusPercent = eCPackageProductList[i].ecEventBonusPercent;
                ecProductWork.ecActualQuantity = eCPackageProductList[i].ecActualQuantity;
                ecProductWork.ecEventBonusPercent = eCPackageProductList[i].ecEventBonusPercent;
                ecProductWork.icon = eCPackageProductList[i].icon;
                ecProductWork.name = eCPackageProductList[i].name;

                //パッケージ商品を前に持ってくるため、先頭に挿入
                ecProductList.Insert(0, ecProductWork);
            }
        }
        else
        {
            return;
        }
    }

    /// <summary>
    /// IAP購入前処理要求
    /// </summary>
    /// <param name="eventArgs"></param>
    private void HandleReqCreatePayloadEvent(System.EventArgs eventArgs = null)
    {
        // eventArgs must be a ReqCreatePayloadArgs; the phone model comes from the iOS bridge and
        // the dealer type from the configured market type.
        ClCvEventMgr.ReqCreatePayloadArgs args = eventArgs as ClCvEventMgr.ReqCreatePayloadArgs;
        string phineModel = UnityToIos.getPhoneModel();

        CreatePayloadParam createPayloadParam = new CreatePayloadParam();
        createPayloadParam.productId = args._productId;
        createPayloadParam.phoneModel = phineModel;
        createPayloadParam.dealerType = (int)ClientConstDataMgr.Instance._marketType;

        ClientResource.Post(ClientResource.GetUri("/players/{0}/billing/createPayload", _clientLogic._accountClData._playerId), createPayloadParam,
            (Response res) =>
            {
                CreatePayloadResult createPayloadResult = JsonReader.Deserialize<CreatePayloadResult>(res.recvString);
                // Only error 0 sends a response; codes 1 to 4 and any other value end without a
                // reply event to the view.
                if(createPayloadResult.error == 0)
                {
                    //処理成功
                    ClCvEventMgr.ResCreatePayloadArgs arg = new ClCvEventMgr.ResCreatePayloadArgs(createPayloadResult.payload, createPayloadResult.tid, createPayloadResult.bpInfo);
                    ClCvEventMgr.SendResCreatePayloadEvent(arg);
                }
                else if(createPayloadResult.error == 1)
                {
                    //error 1 : sessionがnull
                }
                else if(createPayloadResult.error == 2)
                {
                    //error 2 : request.modelがnull
                }
                else if(createPayloadResult.error == 3)
                {
                    //error 3 : プレイヤーの引っ越し中
                }
                else if(createPayloadResult.error == 4)
                {
                    //error 4 : 支払い要求失敗
                }
            });
    }

    /// <summary>
    /// IAP購入確認要求
    /// </summary>
    /// <param name="eventArgs"></param>
    private void HandleReqCheckPurchaseEvent(System.EventArgs eventArgs = null)
    {
        string price = string.Empty;
        // eventArgs must be a ReqCheckPurchaseArgsAndroid; the purchase receipt, player id,
        // Android model name and dealer type make up the verification request.
        ClCvEventMgr.ReqCheckPurchaseArgsAndroid androidArgs = eventArgs as ClCvEventMgr.ReqCheckPurchaseArgsAndroid;
        Entity.Purchase purchase = androidArgs._purchase;
        string jsonPurchaseInfo = androidArgs._jsonPurchaseInfo;
        
        string model = UnityToAndroid.getModelName();
        
        CheckPurchaseParamAndroid checkPurchaseParam = new CheckPurchaseParamAndroid();
        checkPurchaseParam.dealerType = (int)ClientConstDataMgr.Instance._marketType;
        checkPurchaseParam.receiptData = purchase;

        checkPurchaseParam.playerId = _clientLogic._accountClData._playerId;

        checkPurchaseParam.modelName = model;
        // The price is the view item's display string; it feeds only the analytics events and is
        // not part of the request.
        price = androidArgs._ecItemCvData._price;

        Debug.LogFormat("[KaizinRumble] DrarelixPlugin.EventWithPrice(priceWithCurrencySign: {0}", price);

        // Removes every character except digits and '+': a display price of "$1,200" becomes
        // "1200".
        string priceRemoveCurrencySign = Regex.Replace(price, @"[^\d+]", string.Empty);

        int priceNumber;

        // If nothing parseable remains, as with an empty string, the analytics price falls back to
        // 0.
        if (Int32.TryParse(priceRemoveCurrencySign, out priceNumber) == false)
        {
            Debug.LogFormat("[KaizinRumble] DrarelixPlugin.EventWithPrice. TryParse failed");
            priceNumber = 0;
        }

        Debug.LogFormat("[KaizinRumble] DrarelixPlugin.EventWithPrice(priceExceptCurrencySign: {0}", priceNumber);

        ClientResource.Post(ClientResource.GetUri("/players/{0}/billing/checkPurchase", _clientLogic._accountClData._playerId), checkPurchaseParam,
            (Response res) =>
            {
                // The response event is sent first, for every error value, together with the raw
                // purchase JSON from the args.
                CheckPurchaseResult checkPurchaseResult = JsonReader.Deserialize<CheckPurchaseResult>(res.recvString);
                // 成功かどうかの判断はERRORの値ではなく、UnifiedChangedとSnsChangedの中身がnullでないかで判断する
                ClCvEventMgr.SendResCheckPurchaseEvent(new ClCvEventMgr.ResCheckPurchaseArgs(checkPurchaseResult, jsonPurchaseInfo));
                // Analytics runs only for error 0: one DrarelixPlugin price event and one Tapjoy
                // purchase, both using the parsed price, with the product id mapped from the view
                // item's _index.
                if (checkPurchaseResult.error == 0)
                {
                    DrarelixPlugin.EventWithPrice(ClientViewConst._data.EventKeyBuyEC, ClientViewConst._data.CurrencyCode, (double)priceNumber , ClientViewConst._data.NumberOfEventTimes);
                    string eventProductId = ProductIdDbMgr.Instance.GetProductId(androidArgs._ecItemCvData._index);
                    TapjoyUnity.Tapjoy.TrackPurchase(eventProductId, ClientViewConst._data.CurrencyCode, Convert.ToDouble(priceNumber), null);
                }
            });
    }
}
