/*
 * Tells the player an item is lacking and offers shop items that can supply it. On activation it
 * shows the message and requests the shop list. The reply reaches UpdateUi, which keeps only
 * matching items, builds one sized row per item and wires each row's buy results back to this
 * class. A successful buy refreshes the top menu, closes the pop-up and queues one message pop-up
 * per result message. A failed buy closes the pop-up and shows either a cash-shortage message,
 * optionally with a cash-shop button, or the shared error pop-up.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class NotEnoughAndBuyItemPopUpUiCtrl : PopUpUiCtrl
{
    public PrefabLoader _shopItemContentsUiPl;
    public UILabel _msgLb;

    private NotEnoughAndBuyItemPopUpUiData _uiData;

    private List<GameObject> _shopItemContentsUiList = new List<GameObject>();

    /// <summary>
    /// Holds the filtered shop items currently shown. Because it is kept between calls, UpdateUi
    /// with no argument rebuilds the rows from the last filtered list.
    /// </summary>
    private List<ShopItemCvData> _shopItemCvDataList = new List<ShopItemCvData>();

    void Awake()
    {
        AwakeUi(UiId.PopUpUi_NotEnoughAndBuyItemPopUpUi);
    }

    public override void ActivateAndUpdateUi(PopUpUiData uiData, CallbackType deactivateCb)
    {
        base.ActivateAndUpdateUi(uiData, deactivateCb);

        _uiData = uiData as NotEnoughAndBuyItemPopUpUiData;

        _msgLb.text = _uiData._msg;

        // The shop list arrives through the callback, so rows are built only when
        // HandleResShopItemListEvent runs.
        ClCvEventMgr.SendReqShopItemListEvent(HandleResShopItemListEvent);
    }

    public void UpdateUi(List<ShopItemCvData> shopItemCvDataList = null)
    {
        // A null argument skips filtering and redraws whatever _shopItemCvDataList already holds.
        if (shopItemCvDataList != null)
        {
            _shopItemCvDataList.Clear();

            foreach (ShopItemCvData shopItemCvData in shopItemCvDataList)
            {
                bool isAddList = false;

                // A shop item is kept if any one of its contents is an equipment-type reward in
                // the normal-item category whose use type matches the requested one.
                foreach (ItemCvData itemCvData in shopItemCvData._itemCvDataList)
                {
                    if (itemCvData._rewardType != (int)ItemType.Equipment)
                    {
                        continue;
                    }

                    // The category check runs before the normal-item table lookup, so that lookup
                    // is reached only for ids in the normal-item category.
                    int categoryID = ClientCommonFunc.GetItemCategoryType(itemCvData._itemDefId);
                    if (categoryID != CommonDefine.ItemCategoryType.NormalItem)
                    {
                        continue;
                    }

                    NormalItemDbData normalItemDbData = NormalItemDbMgr.Instance.GetNormalItemDbData(itemCvData._itemDefId);
                    if (normalItemDbData.useType == _uiData._itemUseType)
                    {
                        isAddList = true;
                        break;
                    }

                }

                if (isAddList) _shopItemCvDataList.Add(shopItemCvData);
            }
        }


        // Row sizes are read from the prefab's own controller, not from instances, so the size
        // list is ready before any objects are fetched. There is one size per kept item, in the
        // same order.
        List<Vector3> sizeList = new List<Vector3>();
        foreach (ShopItemCvData item in _shopItemCvDataList)
        {
            GameObject go = _shopItemContentsUiPl.prefab;
            ShopItemContentsUiCtrl ctrl = go.GetComponent<ShopItemContentsUiCtrl>();
            if (CommonFunc.ConvertDateTimeToServerTimeStamp(item._endDate) > 0 || item._type == (int)BoxType.Timelimit
                || item._type == (int)BoxType.TimeAndLevel) // 판매기간 한정, 시간 한정, 시간 레벨 한정 일 때는 size를 크게 해준다.
            {
                sizeList.Add(ctrl._colSize_large);
            }
            else
            {
                sizeList.Add(ctrl._colSize);
            }
        }

        _shopItemContentsUiPl.GetComponent<UIDraggablePanel>().ResetPosition(); // panel의 위치를 원위치 해준다.
        // Objects are fetched to match the kept count, then resized with the same size list, index
        // for index.
        _shopItemContentsUiPl.GetGoList(_shopItemCvDataList.Count, _shopItemContentsUiList, sizeList);
        _shopItemContentsUiPl.ReSizeGoList(_shopItemContentsUiList, sizeList);

        for (int i = 0; i < _shopItemContentsUiList.Count; i++)
        {
            ShopItemContentsUiCtrl ctrl = _shopItemContentsUiList[i].GetComponent<ShopItemContentsUiCtrl>();
            // Every row gets this pop-up's buy-success and buy-error handlers on each rebuild, so
            // a reused row reports to the current handlers.
            ctrl.Init(new ShopItemContentsUiInitData(HandleBuyItemSuccessCb, HandleClientErrorToBuyItem));

            // Any rows beyond the kept count are hidden instead of filled.
            if (i < _shopItemCvDataList.Count)
            {
                ShopItemCvData shopItemCvData = _shopItemCvDataList[i];
                ctrl.ActivateAndUpdateUi(shopItemCvData);
            }
            else
            {
                ctrl.Deactivate();
            }
        }
    }

    public override void Deactivate()
    {
        base.Deactivate();
    }

    void HandleResShopItemListEvent(EventArgs eventArgs)
    {
        ClCvEventMgr.ResShopItemListEventArgs eventArgs1 =
                eventArgs as ClCvEventMgr.ResShopItemListEventArgs;
        UpdateUi(eventArgs1._shopItemCvDataList);
    }

    public void HandleBuyItemSuccessCb(List<string> msgList)
    {
        // The top menu data is refreshed before closing. Then each result message becomes its own
        // queued message pop-up, and each one receives the callback stored in this pop-up's data.
        ClCvCommonInterface.Instance._clCtrl._clientLogic.SendUpdateTopMenuDataCvEvent();
        Deactivate();

        foreach (string msg in msgList)
        {
            PopUpUiData uiData2 = new MsgPopUpUiData(UiId.PopUpUi_Msg, msg, false, _uiData._cb);
            CvEventMgr.SendActivateQueuedPopUpUiEvent(new CvEventMgr.ActivateQueuedPopUpUiEventArgs(uiData2));
        }
    }

    public void HandleClientErrorToBuyItem(ClientErrorCode clientErrorCode)
    {
        // ClientErrorCode.None means there is nothing to report, so the pop-up stays open.
        if (clientErrorCode == ClientErrorCode.None)
            return;

        Deactivate();

        if (clientErrorCode == ClientErrorCode.NotEnoughCash)
        {
            MsgPopUpUiData uiData2 = null;
            // With _isEcShopMove set, the cash-shortage message gets a confirm button that opens
            // the cash shop through ClickConfirmBtCb and a cancel button with no callback.
            // Otherwise it is a plain message with the default close-by-touch type.
            if (_uiData._isEcShopMove)
            {
                List<BtData> btInitDataList = new List<BtData>();
                btInitDataList.Add(new BtData("confirm", ClickConfirmBtCb));
                btInitDataList.Add(new BtData("cancel", null));
                uiData2 = new MsgPopUpUiData(UiId.PopUpUi_Msg, CapDbMgr.GetCap("not_enough_ec"), btInitDataList);
            }
            else
            {
                uiData2 = new MsgPopUpUiData(UiId.PopUpUi_Msg, CapDbMgr.GetCap("not_enough_ec"));
            }
            CvEventMgr.SendActivateQueuedPopUpUiEvent(new CvEventMgr.ActivateQueuedPopUpUiEventArgs(uiData2));
        }
        else
        {
            // Every error code other than NotEnoughCash is shown through the shared error pop-up.
            ClientViewFunc.ActivateErrorPopUpUi(clientErrorCode);
        }
    }

    private void ClickConfirmBtCb()
    {
        // The cash shop is opened with SendActivatePopUpEvent, not the queued event used for the
        // messages above.
        PopUpUiData cashShopPopUpUiData = new CashShopPopUpUiData();
        CvEventMgr.SendActivatePopUpEvent(new CvEventMgr.ActivatePopUpEventArgs(cashShopPopUpUiData));
    }

    public void HandleClickCancelBt()
    {
        Deactivate();
    }
}
