/*
 * Runs the EC purchase tab of the shop and chooses its content by market type each time it is
 * shown. For MyCard it shows the MyCard panel, initialising it only once, and asks the client
 * layer to check a MyCard purchase. Otherwise it may request Google item details and then requests
 * the EC item list. The list response feeds UpdateUi. UpdateUi drops entries with no matching
 * product, puts special packs first and orders the rest by index, then binds one pooled row per
 * entry. Returning to the foreground or a tab update event sends the same requests, so results
 * arrive through the same handlers.
 */
using UnityEngine;
using System.Collections.Generic;

using static Entity;

public class ShopEmpireBankUiCtrl : UiCtrl
{

    //----- 속성 -----//
    public PrefabLoader _ecItemContentsUiPl;

    public PrefabSlot _MyCardContentsUiSl;
    /// <summary>
    /// Cached on the first MyCard activation, so the panel's Init and first UpdateUi run only once.
    /// </summary>
    MyCardContentsUiCtrl _myCardContentsUiCtrl;

    //----- 필드 -----//
    List<GameObject> _ecItemContentsUiList = new List<GameObject>();
    /// <summary>
    /// Working copy of the server list, filtered and sorted in place by UpdateUi; rows are bound to
    /// it by index.
    /// </summary>
    List<EcItemCvData> _ecItemCvDataList = new List<EcItemCvData>();

    //----- 메서드 -----//

    public override void Init(IUiInitData initData = null)
    {

        base.Init(initData);
        _uiId = UiId.Shop_EmpireBankUi;
    }

    protected override void InitEventHandler()
    {
        base.InitEventHandler();
        CvEventMgr.HandleApplicationForegroundEvent = HandleApplicationForegroundEvent;
        CvEventMgr.HandleShopEmpireBankUiUpdateEvent = HandleShopEmpireBankUiUpdateEvent;
    }

    public override void ActivateAndUpdateAfterMove(IUiData uiData)
    {
        base.ActivateAndUpdateAfterMove(uiData);

        
        if (ClientConstDataMgr.Instance._marketType == MarketType.MyCard)
        {
            _ecItemContentsUiPl.gameObject.SetActive(false);

            _MyCardContentsUiSl.gameObject.SetActive(true);
            if (_myCardContentsUiCtrl == null) {
                _myCardContentsUiCtrl = _MyCardContentsUiSl._go.GetComponent<MyCardContentsUiCtrl>();
                _myCardContentsUiCtrl.Init();
                _myCardContentsUiCtrl.UpdateUi();
            }

            ClCvEventMgr.SendReqCheckBuyMyCardEvent(null, HandleResCheckBuyMyCardEvent);

        }
        else
        {
            _ecItemContentsUiPl.gameObject.SetActive(true);

            _MyCardContentsUiSl.gameObject.SetActive(false);


            // When the stored detail string is null or empty, Google item details are requested
            // first; the list request is sent either way.
            bool isReqClearUpadete = string.IsNullOrEmpty(ClientViewConst._setting._empireBankDetail);
        
            if (isReqClearUpadete)
            {
                UnityToAndroid.GoogleGetItemDetail();
            }

            ClCvEventMgr.SendReqEcItemListEvent(HandleResEcItemListEvent);
        }
    }

    void HandleShopEmpireBankUiUpdateEvent(System.EventArgs eventArgs)
    {
        ClCvEventMgr.SendReqEcItemListEvent(HandleResEcItemListEvent);
    }

    public override void Deactivate()
    {
        base.Deactivate();
    }

    public void UpdateUi(List<EcItemCvData> ecItemCvDataList, List<EcProduct> ecProductList)
    {
        // An empty server list keeps the previous entries and rows as they are and only shows a
        // close-by-touch message.
        if (ecItemCvDataList.Count > 0)
        {
            _ecItemCvDataList.Clear();
            _ecItemCvDataList.AddRange(ecItemCvDataList);
        }
        else
        {
            ClientViewFunc.ActivateMsgPopUpUi(CapDbMgr.GetCap("shop_ecitem_not"), MsgPopUpUiType.CloseByTouch, null);
            return;
        }

        // Filtering must come before sorting and binding, because every row looks up its product
        // by id and the row count comes from the filtered list.
        BinaryEcProductCvDataList(ref _ecItemCvDataList, ecProductList);
        _ecItemCvDataList.Sort(CompareSpecialPack);

        // Asks the loader for as many rows as there are entries; any extra rows in the list are
        // deactivated in the loop below.
        _ecItemContentsUiPl.GetGoList(_ecItemCvDataList.Count, _ecItemContentsUiList);

        for (int i = 0; i < _ecItemContentsUiList.Count; ++i)
        {
            EcItemContentsUiCtrl ecItemContentsUiCtrl = _ecItemContentsUiList[i].GetComponent<EcItemContentsUiCtrl>();

            if (i < _ecItemCvDataList.Count)
            {
                EcItemCvData ecItemCvData = _ecItemCvDataList[i];

                ecItemContentsUiCtrl.ActivateAndUpdateUi(ecItemCvData,ecProductList);
            }
            else
            {
                ecItemContentsUiCtrl.Deactivate();
            }
        }
    }

    public override void Reset()
    {
        base.Reset();

    }

    protected override void UninitEventHandler()
    {
        base.UninitEventHandler();

        CvEventMgr.HandleApplicationForegroundEvent -= HandleApplicationForegroundEvent;

    }

    protected override void HandleEscapeKeyEvent()
    {
        base.HandleEscapeKeyEvent();

        // Escape returns to the home UI only when the root controller allows an escape move.
        if (GetRootUiCtrl().CanMoveUiByEscapeKey())
        {
            CvEventMgr.SendMoveUiEvent(this, new CvEventMgr.MoveUiEventArgs(UiId.HomeUi));
        }
    }

    protected void HandleResEcItemListEvent(System.EventArgs eventArgs)
    {
        ClCvEventMgr.ResEcItemListEventArgs args = eventArgs as ClCvEventMgr.ResEcItemListEventArgs;
        // A non-empty time-sale list queues the time-sale popup but does not stop the list update
        // that follows.
        if (args._ecTimeSaleProductList != null && args._ecTimeSaleProductList.Count > 0)
        {
            var popUpUiData = new TimeSaleEventPopUpUiData(args._ecTimeSaleProductList);
            CvEventMgr.SendActivateQueuedPopUpUiEvent(new CvEventMgr.ActivateQueuedPopUpUiEventArgs(popUpUiData));
        }

        UpdateUi(args._ecItemCvDataList, args._ecProductList);
    }

    /// <summary>
    /// Example: a special pack with index 9 sorts before a normal item with index 2, and normal
    /// items with indexes 5 and 3 order as 3 then 5. Equal indexes return 0, and List.Sort is not
    /// stable, so their relative order may vary.
    /// </summary>
    int CompareSpecialPack(EcItemCvData left, EcItemCvData right)
    {
        int retOrder = 0;

        bool isLeft = IsSpecialPack(left);
        bool isRight = IsSpecialPack(right);

        if (isLeft && !isRight)
        {
            retOrder = -1;
        }
        else if (!isLeft && isRight)
        {
            retOrder = 1;
        }
        else if (left._index < right._index)
        {
            retOrder = -1;
        }
        else if (left._index > right._index)
        {
            retOrder = 1;
        }
        else
        {
            retOrder = 0;
        }

        return retOrder;
    }

    /// <summary>
    /// An item counts as special when its product id appears in the client logic's package product
    /// list; a null list makes every item non-special.
    /// </summary>
    bool IsSpecialPack(EcItemCvData ecItemCvData)
    {
        bool retFlag = false;

        var list = ClCvCommonInterface.Instance._clCtrl._clientLogic._eCPackageProduct;

        if (list != null)
        {
            string productId = ProductIdDbMgr.Instance.GetProductId(ecItemCvData._index);

            foreach (ECPackageProduct item in list)
            {
                if (item.productCode == productId)
                {
                    retFlag = true;
                    break;
                }
            }
        }

        return retFlag;
    }

    /// <summary>
    /// Removes in place each entry whose product id has no match in ecProductList. Decrementing i
    /// after RemoveAt re-checks slot i, which now holds the next entry. Example: for A, B, C with
    /// only B unmatched, B is removed, C moves to slot 1 and is still checked, leaving A, C.
    /// </summary>
    void BinaryEcProductCvDataList(ref List<EcItemCvData> ecItemCvDataList, List<EcProduct> ecProductList)
    {
        for (int i = 0; i < ecItemCvDataList.Count; ++i)
        {
            string productId = ProductIdDbMgr.Instance.GetProductId(ecItemCvDataList[i]._index);

            bool isEcProductListHaveEcItemData = CheckProductIdEcProductList(productId, ecProductList);

            if (isEcProductListHaveEcItemData)
            {
                continue;
            }

            ecItemCvDataList.RemoveAt(i);
            --i;
        }

    }

    bool CheckProductIdEcProductList(string productId, List<EcProduct> ecProductList)
    {
        bool retFlag = false;

        foreach (EcProduct ecProduct in ecProductList)
        {
            if (ecProduct.productCode == productId)
            {
                retFlag = true;
                break;
            }
        }

        return retFlag;
    }

    /// <summary>
    /// Test entry: initialises, then activates with null move data, so the market-type branch runs
    /// as it does in normal use.
    /// </summary>
    protected override void InitForTest()
    {

        base.InitForTest();
        Init();
        ActivateAndUpdateAfterMove(null);
    }

    /// <summary>
    /// On return to the foreground, the event args are forwarded with a MyCard purchase check whose
    /// result reaches HandleResCheckBuyMyCardEvent.
    /// </summary>
    private void HandleApplicationForegroundEvent(System.EventArgs eventArgs)
    {
        ClCvEventMgr.SendReqCheckBuyMyCardEvent(eventArgs, HandleResCheckBuyMyCardEvent);

    }

    /// <summary>
    /// Error 2 returns without a popup. Error 0 shows the success caption with the bought count and
    /// sets the player's EC to the returned final value. Error 3 shows the failure caption. Error 1
    /// and any other code reach the popup with an empty message.
    /// </summary>
    void HandleResCheckBuyMyCardEvent(System.EventArgs eventArgs)
    {
        ClCvEventMgr.ResCheckBuyMyCardEventArgs args = eventArgs as ClCvEventMgr.ResCheckBuyMyCardEventArgs;
        if (args._error == 2) {
            return;
        }

        string message = string.Empty;
        if (args._error == 0)
        {
            message = CapDbMgr.GetCap("mycard_buy_success", new object[] { args._buyCnt });

            ClCvCommonInterface.Instance._clCtrl._clientLogic._player.UpdateEc(args._finalEC);
        }
        else if (args._error == 3)
        {
            message = CapDbMgr.GetCap("mycard_buy_fail");
        }
        else if (args._error == 1) {
        }

        ClientViewFunc.ActivateQueuedSimpleMsgPopUpUi(message);
    }
}
