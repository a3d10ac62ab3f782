/*
 * Fills one row of the EC item list and runs its purchase. ShopEmpireBankUiCtrl calls
 * ActivateAndUpdateUi for each row. That call links the dynamically built buy button back to this
 * row and registers the Android listener object. It then fills the labels from the product whose
 * productCode matches the row's product id. A buy click opens a confirm popup. Confirming requests
 * a payload from the client layer, and the response callback passes the product id and payload to
 * UnityToAndroid.GoogleBuyItem. UpdateUi stores _ecItemCvData, which the confirm handler and
 * GetEcItemPrice read, so UpdateUi must run before any click.
 */
using UnityEngine;
using System.Collections.Generic;

using static Entity;

public class EcItemContentsUiCtrl : UiCtrl {

    //----- 속성 -----//
    public UILabel _nameLb;
    public UILabel _priceLb;
    public UITexture _iconTx;
    public UILabel _bonusLb;
    public UILabel _ecCountLb;
    public UISprite _eventSp;

    /// <summary>
    /// Set to the scene object named AndroidToUnity each time the row activates, then passed to
    /// UnityToAndroid.setUnityListerner.
    /// </summary>
    GameObject m_GVListener;

    //----- 필드 -----//
    public EcItemContentsUi_BuyBtCtrl _buyBtCtrl; // 指定子を忘れないように！
    EcItemCvData _ecItemCvData;

    //----- 메서드 -----//

    public override void Activate()
    {
        base.Activate();

        m_GVListener = GameObject.Find("AndroidToUnity");

        UnityToAndroid.setUnityListerner(m_GVListener);
    }

    public void ActivateAndUpdateUi(EcItemCvData ecItemCvData, List<EcProduct> ecProductList)
    {
        // _buyBtCtrlが動的に作られるため番えられないので、ここで
        _buyBtCtrl._ecItemContentsUiCtrl = this;

        Activate();

        // The event sprite is hidden here because UpdateUi only ever turns it on, so a reused row
        // would otherwise keep it from an earlier product.
        NGUITools.SetActive(_eventSp.gameObject, false);

        UpdateUi(ecItemCvData,ecProductList);
    }

    public void UpdateUi(EcItemCvData ecItemCvData, List<EcProduct> ecProductList)
    {
        _ecItemCvData = ecItemCvData;

        EcProduct productData = null;
        string productId = ProductIdDbMgr.Instance.GetProductId(ecItemCvData._index);
        // Linear search: the first product whose productCode equals the row's product id wins.
        foreach (EcProduct ecProduct in ecProductList)
        {
            if (ecProduct.productCode == productId)
            {
                productData = ecProduct;
                break;
            }
        }

        int addingAmount = productData.ecActualQuantity - productData.ecOrigQuantity;
        int bonusPercent = productData.ecBonusPercent + productData.ecEventBonusPercent;
        // Example: original 100, actual 120 and bonuses 10 + 5 give addingAmount 20 and
        // bonusPercent 15, so the label shows 100 plus 20. If either value is zero, the label
        // shows only the actual quantity.
        bool isBonusExist = (bonusPercent > 0 && addingAmount > 0);
        if (isBonusExist)
        {
            _ecCountLb.text = CapDbMgr.GetCap("ecitem_quantity_and_bonus", new object[] { productData.ecOrigQuantity, addingAmount });
        }
        else
        {
            _ecCountLb.text = CapDbMgr.GetCap("ecitem_quantity", new object[] { productData.ecActualQuantity });
        }

        // An event bonus is marked by showing the event sprite and tinting the bonus label red.
        if (productData.ecEventBonusPercent > 0)
        {
            NGUITools.SetActive(_eventSp.gameObject, true);
            _bonusLb.color = new Color(1.0f, 0.0f, 0.0f);
        }

        _priceLb.text = _ecItemCvData._price;
        _bonusLb.text = CapDbMgr.GetCap("ecitem_bonus", new object[] { bonusPercent });
        _nameLb.text = productData.name;

        SpriteLoader.LoadSprite(_iconTx, ResourcesDbMgr.GetPath(productData.icon));
    }

    public void HandleClickBuyBt() {
        List<BtData> btDataList = new List<BtData>();
        btDataList.Add(new BtData("confirm", HandleClickConfirmBtCb));
        btDataList.Add(new BtData("cancel", HandleClickCancelBtCb));

        string message = CapDbMgr.GetCap("confirm_buy_shop_item", new object[] { _nameLb.text });

        // The detail text is the Android-specific caption; the cancel caption is passed to the
        // popup data separately.
        string capId = "popup_ec_warring_detail_android";
        string detail = CapDbMgr.GetCap(capId);

        PopUpUiData popUpUiData = new ShopMsgPopUpUiData(UiId.PopUpUi_ShopMsg, message, detail, CapDbMgr.GetCap("cancel_shop_buy_ec"), btDataList);
        CvEventMgr.SendActivateQueuedPopUpUiEvent(new CvEventMgr.ActivateQueuedPopUpUiEventArgs(popUpUiData));
    }

    void HandleClickConfirmBtCb()
    {
        ClientViewConst._soundMgrCtrl.PlayEffectSound(ClientViewConst.ITEM_MONEY);
        string productId = ProductIdDbMgr.Instance.GetProductId(_ecItemCvData._index);

        ClCvEventMgr.ReqCreatePayloadArgs args = new ClCvEventMgr.ReqCreatePayloadArgs(productId);
        // The payload request is asynchronous, so the purchase starts only inside the callback.
        // productId is captured from the moment confirm was pressed.
        ClCvEventMgr.SendReqCreatePayloadEvent(args,
            delegate (System.EventArgs eventArgs)
            {
                ClCvEventMgr.ResCreatePayloadArgs Resargs = eventArgs as ClCvEventMgr.ResCreatePayloadArgs;

                UnityToAndroid.GoogleBuyItem(productId, Resargs._payLoad);

            }
        );

    }

    /// <summary>
    /// Returns the same price string that UpdateUi writes into _priceLb.
    /// </summary>
    string GetEcItemPrice()
    {
        return _ecItemCvData._price;
    }

    /// <summary>
    /// Cancel only queues a simple popup with the cancel caption.
    /// </summary>
    void HandleClickCancelBtCb()
    {
        ClientViewFunc.ActivateQueuedSimpleMsgPopUpUi(CapDbMgr.GetCap("cancel_shop_buy_ec"));
    }
}
