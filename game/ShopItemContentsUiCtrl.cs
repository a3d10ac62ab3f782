/*
 * Shows one shop item row and runs its buy flow for item, package, sale and mileage entries.
 * UpdateUi picks the icon source from the first reward's kind. It then chooses a normal or large
 * layout, which sets the background, the visible buy button, the collider size and centre, and the
 * price block's height. The price area switches between a single price and an original/sale pair
 * with a strike line. A buy click checks sale stock, confirms by popup and sends the purchase,
 * using the sale price when one is set. The response goes to the callbacks from the init data.
 */
using UnityEngine;
using System.Collections.Generic;
using static Entity;

public class ShopItemContentsUiCtrl : UiCtrl {

    //----- 속성 -----//
    public UITexture _iconTx;
    public UILabel _nameLb;
    public UILabel _descLb;
    public UILabel _curItemCountLb;
    public UILabel _priceLb;
    public GameObject _curItemColuntUi;
    public GameObject _curAvailableCountUi;
    public UILabel _curAvaliableCountLb;
    public UISprite _bg_normal;
    public UISprite _bg_large;

    public GameObject _priceUi;
    public Transform _normalPriceUiPos;
    public Transform _extendPriceUiPos;

    public GameObject _sellPeriodUi;
    public UILabel _sellPeriodLb;

    public UILabel _firstTimePurchaseLb;
    public UILabel _firstTimePurchaseLb_saleItem;

    public UISprite _sellIconSp;

    public UILabel _origPriceLb;
    public UILabel _salePriceLb;
    public UISprite _origPrice_LineSp;

    public ShopItemContentsUi_BuyBtCtrl _buyBtCtrl;
    public ShopItemContentsUi_BuyBtCtrl _buyBtCtrl_bottom;

    public float _colCenterY;
    public Vector3 _colSize;

    public float _colCenterY_large;
    public Vector3 _colSize_large;

    public GameObject _eventSp;

    //----- 필드 -----//
    ShopItemContentsUiInitData _shopItemContentsUiInitData;

    /// <summary>
    /// Last data given to UpdateUi; the click, confirm and response handlers all read it.
    /// </summary>
    ShopItemCvData _shopItemCvData;

    //----- 메서드 -----//

    public override void Init(IUiInitData initData = null)
    {

        base.Init(initData);
        _shopItemContentsUiInitData = initData as ShopItemContentsUiInitData;

    }

    public void ActivateAndUpdateUi(ShopItemCvData shopItemCvData)
    {

        // _buyBtCtrl이 동적으로 생성되기 때문에 문제가 생겨 여기서 _ShopItemContetsUiCtrl을 _buyBtCtrl로 바꾸어 준다.
        _buyBtCtrl._shopItemContentsUiCtrl = this;
        _buyBtCtrl_bottom._shopItemContentsUiCtrl = this;

        Activate();

        UpdateUi(shopItemCvData);
    }

    public virtual void UpdateUi(ShopItemCvData shopItemCvData)
    {
        _shopItemCvData = shopItemCvData;

        // 이미지
        string path = string.Empty;
        // The first reward decides the icon source and later the count label, so this method needs
        // the item list to have at least one entry.
        ItemCvData itemData = shopItemCvData._itemCvDataList[0];
        if (itemData._rewardType == ItemKindType.Costume)
        {
          // Costume icons depend on the current leader, because the costume data is looked up by
          // item id and leader id.
          var leaderData = ClCvCommonInterface.Instance._clCtrl.GetLeaderDataCv();

          int leaderId = leaderData._leaderId;
          var costumeDbDataLeader = CostumeDbMgr.Instance.GetCostumeDbData(itemData._itemDefId, leaderId);
          path = costumeDbDataLeader.iconPath;
        }
        else if (itemData._rewardType == ItemKindType.Agit)
        {
            var agitdb = AgitDbMgr.Instance.GetAgitDataDb(itemData._itemDefId);
            path = agitdb.iconPath;
        }
        else
        {
            path = ResourcesDbMgr.GetPath(shopItemCvData._iconSpName);
        }
        
        SpriteLoader.LoadSprite(_iconTx, path);

        // 이름
        _nameLb.text = shopItemCvData._name;

        // 내용
        _descLb.text = shopItemCvData._desc;

        // 현재 갯수
        if (_curItemCountLb != null)
        {
            _curItemColuntUi.SetActive(true);

            // The count is hidden for several rewards, no rewards, sale items and leader rewards;
            // only a single non-leader reward shows its current count.
            if ((shopItemCvData._itemCvDataList.Count > 1) || (shopItemCvData._itemCvDataList.Count == 0) ||
               shopItemCvData._type == ShopItemType.Sale)
            {
                _curItemColuntUi.SetActive(false);
            }
            else if (shopItemCvData._itemCvDataList.Count == 1)
            {
                if (itemData._rewardType == ItemKindType.Leader)
                {
                    _curItemColuntUi.SetActive(false);
                }
                else
                {
                    _curItemCountLb.text = itemData._currentCount.ToString();
                }
            }
        }

        // 배경
        _bg_normal.enabled = false;
        _bg_large.enabled = false;
        _sellPeriodUi.SetActive(false);

        _firstTimePurchaseLb_saleItem.enabled = false;
        _firstTimePurchaseLb.enabled = false;

        _buyBtCtrl.gameObject.SetActive(false);
        _buyBtCtrl_bottom.gameObject.SetActive(false);

        // Vector3 is a struct, so the centre is edited on a copy and written back to the collider
        // after the branch.
        BoxCollider boxCollider = collider as BoxCollider;
        Vector3 center = boxCollider.center;

        // The large layout is used when the end date converts to a positive server timestamp, or
        // for package and mileage items. It shows the bottom buy button, uses the large collider
        // values and moves the price block to the extended anchor's y, keeping its x and z.
        if (CommonFunc.ConvertDateTimeToServerTimeStamp(shopItemCvData._endDate) > 0 || shopItemCvData._type == ShopItemType.Package || shopItemCvData._type == ShopItemType.Mileage)
        {
            _bg_large.enabled = true;
            _buyBtCtrl_bottom.gameObject.SetActive(true);
            boxCollider.size = _colSize_large;
            center.y = _colCenterY_large;

            Vector3 localPos = _priceUi.transform.localPosition;

            localPos.y = _extendPriceUiPos.localPosition.y;

            _priceUi.transform.localPosition = new Vector3(localPos.x, localPos.y, localPos.z);
        }
        else
        {
            _bg_normal.enabled = true;
            _buyBtCtrl.gameObject.SetActive(true);
            boxCollider.size = _colSize;
            center.y = _colCenterY;

            Vector3 localPos = _priceUi.transform.localPosition;

            localPos.y = _normalPriceUiPos.localPosition.y;

            _priceUi.transform.localPosition = new Vector3(localPos.x, localPos.y, localPos.z);
        }

        boxCollider.center = new Vector3(center.x, center.y, center.z);

        // 판매기간
        if (CommonFunc.ConvertDateTimeToServerTimeStamp(shopItemCvData._endDate) > 0)
        {
            _sellPeriodUi.SetActive(true);
            _sellPeriodLb.text = CapDbMgr.GetCap("item_sell_period2", new object[] { shopItemCvData._endDate.ToShortDateString() });
        }

        // 특가
        if (shopItemCvData._type == ShopItemType.Package)
        {
            if (shopItemCvData._salePrice > 0)
            {
                _firstTimePurchaseLb_saleItem.enabled = true;
                _firstTimePurchaseLb_saleItem.text = CapDbMgr.GetCap("sale_item_first_time_purchase_lb");
            }
            else
            {
                _firstTimePurchaseLb.enabled = true;
                _firstTimePurchaseLb.text = CapDbMgr.GetCap("package_item_first_time_purchase_lb");
            }
        }

        // 판매 아이콘
        int normalItemId = CommonFunc.ShopPaymentTypeToNormalItemId(shopItemCvData._payType);

        if (normalItemId != -1)
        {
            NormalItemDbData normalItemDbData = NormalItemDbMgr.Instance.GetNormalItemDbData(normalItemId);
            _sellIconSp.spriteName = normalItemDbData.iconSpName;
        }
        else
        {
            _sellIconSp.spriteName = "icn_ec";
        }

        // 판매 가격
        if (shopItemCvData._salePrice > 0)
        {
            SetEnablePriceUiLb(true);
            _origPriceLb.text = CapDbMgr.GetCap("owned_count_x", new object[] { shopItemCvData._origPrice });
            _salePriceLb.text = CapDbMgr.GetCap("owned_count_x", new object[] { shopItemCvData._salePrice });
        }
        else
        {
            SetEnablePriceUiLb(false);
            _priceLb.text = CapDbMgr.GetCap("owned_count_x", new object[] { shopItemCvData._origPrice });
        }

        // 잔여
        _curAvailableCountUi.SetActive(false);
        if (shopItemCvData._type == ShopItemType.Sale)
        {
            _curAvailableCountUi.SetActive(true);
            _curAvaliableCountLb.text = shopItemCvData._leftCnt.ToString();
        }

        // 이벤트
        if (shopItemCvData._salePrice > 0)
        {
            _eventSp.SetActive(true);
        }else
        {
            _eventSp.SetActive(false);
        }


    }

    /// <summary>
    /// Switches the two price display modes together so only one is visible: true enables the
    /// original/sale pair and the line, false enables only the single price label.
    /// </summary>
    void SetEnablePriceUiLb(bool enalbeSalePrice)
    {
        _origPrice_LineSp.enabled = enalbeSalePrice;
        _origPriceLb.enabled = enalbeSalePrice;
        _salePriceLb.enabled = enalbeSalePrice;
        _priceLb.enabled = !enalbeSalePrice;
    }

    public void HandleClickBuyBt()
    {

        // 특가 아이템 limit 씨트남
        if (_shopItemCvData._type == ShopItemType.Sale && _shopItemCvData._leftCnt == 0)
        {
            string messageStr = CapDbMgr.GetCap("purchase_exceed_limit_of_count");
            MsgPopUpUiData msgPopUpUiData = new MsgPopUpUiData(UiId.PopUpUi_Msg, messageStr, null, MsgPopUpUiType.CloseByTouch);
            CvEventMgr.SendActivateQueuedPopUpUiEvent(new CvEventMgr.ActivateQueuedPopUpUiEventArgs(msgPopUpUiData));
            return;
        }

        List<BtData> btDataList = new List<BtData>();
        btDataList.Add(new BtData("confirm", HandleClickConfirmBtCb));
        // The cancel button is added without a callback.
        btDataList.Add(new BtData("cancel"));

        string itemName = _shopItemCvData._name;

        string messageStr_2 = CapDbMgr.GetCap("confirm_buy_shop_item", new object[] { itemName });
        MsgPopUpUiData msgPopUpUiData_2 = new MsgPopUpUiData(UiId.PopUpUi_Msg, messageStr_2, btDataList, MsgPopUpUiType.CloseByTouch);
        CvEventMgr.SendActivateQueuedPopUpUiEvent(new CvEventMgr.ActivateQueuedPopUpUiEventArgs(msgPopUpUiData_2));
    }

    /// <summary>
    /// itemId stays -1 when the item list is null or empty. The price sent is the sale price when
    /// it is positive, otherwise the original price.
    /// </summary>
    void HandleClickConfirmBtCb()
    {
        int itemId = -1;
        if (_shopItemCvData._itemCvDataList != null && _shopItemCvData._itemCvDataList.Count > 0)
        {
            itemId = _shopItemCvData._itemCvDataList[0]._itemDefId;
        }

        int price = _shopItemCvData._origPrice;
        if (_shopItemCvData._salePrice > 0)
        {
            price = _shopItemCvData._salePrice;
        }

        ClientViewConst._soundMgrCtrl.PlayEffectSound(ClientViewConst.ITEM_MONEY);
        ClCvEventMgr.SendBuyShopItemEvent(HandleResBuyShopItemEvent, new ClCvEventMgr.BuyShopItemEventArgs(_shopItemCvData._id, itemId, price, _shopItemCvData._name, _shopItemCvData._payType));
    }

    void HandleResBuyShopItemEvent(System.EventArgs eventArgs)
    {

        ClCvEventMgr.ResBuyShopItemEventArgs args = eventArgs as ClCvEventMgr.ResBuyShopItemEventArgs;

        // An error goes to the init data's error callback when one was given, otherwise to the
        // standard error popup. It returns before any count or resource update.
        if (args._clientErrorCode != ClientErrorCode.None)
        {
            if (_shopItemContentsUiInitData._handleClientErrorCb != null)
            {
                _shopItemContentsUiInitData._handleClientErrorCb(args._clientErrorCode);
            }
            else
            {
                ClientViewFunc.ActivateErrorPopUpUi(args._clientErrorCode);
            }

            return;
        }

        // EC purchases also send an EC-use tracking event.
        if (_shopItemCvData._payType == CommonDefine.ShopPaymentType.EC) CommonFunc.SendAdStoreAppTrackingUseEcEvent(); //구매

        // Skipped on rows whose prefab has no count label, as in
        // UpdateUi.
        if (_curItemCountLb != null) _curItemCountLb.text = args._normalItemCount.ToString();

        // ShopSceneUiCtrl registers a handler for this event that refreshes its EC and money
        // labels.
        CvEventMgr.SendUpdateResourcesBarUiEvent();
        
        // The success callback is optional and receives the response's popup message list.
        if (_shopItemContentsUiInitData._handleBuyItemSuccessCb != null)
        {
            _shopItemContentsUiInitData._handleBuyItemSuccessCb(args._popupMsgList);
        }
    }
}
