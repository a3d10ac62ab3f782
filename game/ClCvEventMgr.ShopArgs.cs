/*
 * Holds the EventArgs payloads for the shop: shop and EC item lists with optional time-sale
 * products, a purchase request and its result, a my-card purchase check result, and a request to
 * create a payload for a product id. The list constructors copy their inputs but treat null
 * differently. Most values are read-only properties set once by the constructor.
 */
using JsonFx.Json;
using System;
using System.Collections.Generic;
using UnityEngine;

public partial class ClCvEventMgr
{
    #region S001 ショップアイテム一覧取得リクエスト
    // ショップアイテム一覧取得リクエスト
    public class ResShopItemListEventArgs : EventArgs
    {
        public ResShopItemListEventArgs(List<ShopItemCvData> shopItemCvData, List<Entity.ECTimeSaleProduct> ecTimeSaleProductList)
        {
            _shopItemCvDataList = new List<ShopItemCvData>();
            // The shop item list must be non-null, since AddRange throws on null.
            _shopItemCvDataList.AddRange(shopItemCvData);
            // A null time-sale list leaves _ecTimeSaleProductList null rather than empty, so
            // readers have to check for null.
            if(ecTimeSaleProductList != null) {
                _ecTimeSaleProductList = new List<Entity.ECTimeSaleProduct>();
                _ecTimeSaleProductList.AddRange(ecTimeSaleProductList);
            }
        }
        public List<ShopItemCvData> _shopItemCvDataList { get; private set; }
        public List<Entity.ECTimeSaleProduct> _ecTimeSaleProductList { get; private set; }
    }
    #endregion
    #region E006 ECアイテム一覧取得
    // ECアイテム一覧取得リクエスト
    public class ResEcItemListEventArgs : EventArgs
    {
        public ResEcItemListEventArgs(List<EcItemCvData> ecItemCvData, List<Entity.EcProduct> ecProductList, List<Entity.ECTimeSaleProduct> ecTimeSaleProductList)
        {
            _ecItemCvDataList = new List<EcItemCvData>();
            // Null item and product lists become empty lists, but a null time-sale list still
            // leaves its property null, as in ResShopItemListEventArgs.
            if(ecItemCvData != null) {
                _ecItemCvDataList.AddRange(ecItemCvData);
            }
            _ecProductList = new List<Entity.EcProduct>();
            if(ecProductList != null) {
                _ecProductList.AddRange(ecProductList);
            }
            if(ecTimeSaleProductList != null) {
                _ecTimeSaleProductList = new List<Entity.ECTimeSaleProduct>();
                _ecTimeSaleProductList.AddRange(ecTimeSaleProductList);
            }
        }
        public List<EcItemCvData> _ecItemCvDataList { get; private set; }
        public List<Entity.EcProduct> _ecProductList { get; private set; }
        public List<Entity.ECTimeSaleProduct> _ecTimeSaleProductList { get; private set; }
    }
    #endregion

    #region S002 ショップアイテム購入
    // ショップアイテム購入リクエスト
    public class BuyShopItemEventArgs : EventArgs
    {
        public BuyShopItemEventArgs(int shopItemDbId, int itemDefid, int cost, string itemName, int shopPaymentType){
            _shopItemDbId = shopItemDbId;
            _itemDefid = itemDefid;
            _cost = cost;
            _itemName = itemName;
            _shopPaymentType = shopPaymentType;
        }

        /// <summary>
        /// Only the shop item id is read-only. The item definition id, cost, name and payment type
        /// are public fields that handlers can change after construction.
        /// </summary>
        public int _shopItemDbId { get; private set; }
        public int _itemDefid;
        public int _cost;
        public string _itemName;
        public int _shopPaymentType;
    }

    // ショップアイテム購入結果
    public class ResBuyShopItemEventArgs : EventArgs
    {
        /// <summary>
        /// The count and the message list are optional. When left out they read 0 and null, for
        /// example when the response carries only an error code.
        /// </summary>
        public ResBuyShopItemEventArgs(ClientErrorCode clientErrorCode, int normalItemCount = 0, List<string> popupMsgList = null)
        {
            _clientErrorCode = clientErrorCode;
            _normalItemCount = normalItemCount;
            _popupMsgList = popupMsgList;
        }

        public ClientErrorCode _clientErrorCode{ get; private set; }
        public int _normalItemCount { get; private set; }
        public List<string> _popupMsgList { get; private set; }
    }
    #endregion

    #region S003 マイカード購入反映チェック処理
    //マイカード購入反映チェック処理
    public class ResCheckBuyMyCardEventArgs : EventArgs
    {
        public ResCheckBuyMyCardEventArgs(Entity.CheckBuyCacheMyCardResult result)
        {
            // Four values are copied out of the result, and the entity itself is not kept. A null
            // result throws NullReferenceException here.
            _buyCnt = result.buyCnt;
            _error = result.error;
            _deltaEC = result.deltaEC;
            _finalEC = result.finalEC;
        }

        public int _error { get; private set; }
        public int _deltaEC { get; private set; }
        public int _finalEC { get; private set; }
        public int _buyCnt { get; private set; }
    }
    #endregion

    #region S004 Payload作成
    public class ReqCreatePayloadArgs : EventArgs
    {
        public ReqCreatePayloadArgs(string productId)
        {
            // The product id is stored as given, with no check for null or empty.
            _productId = productId;
        }

        public string _productId { get; private set; }
    }
    #endregion // S004 Payload作成
}
