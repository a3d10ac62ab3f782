/*
 * Offers the player a larger card inventory for in-game money, for EC, or a choice of the two.
 * Opening the popup reads the current slot limit and asks the server for the next size and its
 * costs. The reply fills the fields and calls UpdateUi, which either closes with a notice or picks
 * a layout and records it in _extType. Button presses reach ProcMoneyBt or ProcEcBt through
 * DefaultButtonHandler. These send the extension request when the player can pay, or else close
 * and queue a message that leads to a shop page or back to this popup.
 */
using System;
using System.Collections.Generic;

using UnityEngine;


public class InvenExtensionUiCtrl : PopUpUiCtrl
{
    /// <summary>
    /// Records which layout is on screen. Confirm on a single-cost layout uses it to choose the
    /// currency, while the two-cost layout has its own buy buttons.
    /// </summary>
    enum ExtensionType {
        InvalidType = -1,
        OnlyOneEc = 0,
        OnlyOneMoney = 1,
        OneOfTwo = 2
    }

    public UILabel _descLb;
    public GameObject _onlyOneItemUi;
    public UISprite _onlyOneMoneySp;
    public UISprite _onlyOneEcSp;
    public UILabel _onlyOneCostLb;
    public SimpleButtonCtrl _confirmBt;
    public SimpleButtonCtrl _onlyOneCancelBt;

    public GameObject _oneOfTwoItemUi;
    public UILabel _oneOfTwoMoneyLb;
    public UILabel _oneOfTwoEcLb;
    public SimpleButtonCtrl _buyEcBt;
    public SimpleButtonCtrl _buyMoneyBt;
    public SimpleButtonCtrl _oneOfTwoCancelBt;

    private int _maxInvenSlotCount;
    /// <summary>
    /// Filled from the server reply before UpdateUi runs; a size of 0 or less means no further
    /// extension is offered.
    /// </summary>
    private int _nextKaizinInvenSize;
    private int _nextKaizinInvenMoney;
    private int _nextKaizinInvenEC;

    /// <summary>
    /// Stays InvalidType until the first UpdateUi, so a confirm press before the server answers
    /// does nothing.
    /// </summary>
    private ExtensionType _extType = ExtensionType.InvalidType;

    private void Awake()
    {
        AwakeUi(UiId.PopUpUi_InvenExtensionUi);
    }

    public override void ActivateAndUpdateUi(PopUpUiData uiData, CallbackType deactivateCb)
    {
        base.ActivateAndUpdateUi(uiData, deactivateCb);

        _maxInvenSlotCount = ClCvCommonInterface.Instance._clCtrl.GetMaxKaizinCardCount();
        // The layout is only drawn inside this callback, so nothing on the popup is updated until
        // the reply arrives.
        ClCvEventMgr.SendReqInvenExtensionInfo(
                new EventHandlerWithArgs((EventArgs eventArgs) => {
                    var res = eventArgs as ClCvEventMgr.ResInvenExtensionInfoArgs;
                    _nextKaizinInvenMoney = res._nextKaizinInvenMoney;
                    _nextKaizinInvenEC = res._nextKaizinInvenEC;
                    _nextKaizinInvenSize = res._nextKaizinInvenSize;
                    UpdateUi();
                }));
    }

    private void UpdateUi()
    {
        // With no next size, the popup closes itself and a tap-to-close message is queued in its
        // place.
        if (_nextKaizinInvenSize <= 0)
        {
            Deactivate();
            var msg = CapDbMgr.GetCap("Inven_not_extension");
            var popupUiData = new MsgPopUpUiData(
                    UiId.PopUpUi_Msg,
                    msg,
                    null,
                    MsgPopUpUiType.CloseByTouch,
                    null);
            CvEventMgr.SendActivateQueuedPopUpUiEvent(
                    new CvEventMgr.ActivateQueuedPopUpUiEventArgs(popupUiData));
        }
        else
        {
            // Both costs positive gives the two-button choice. Otherwise one cost is shown: money
            // when it is positive and EC in every other case, so money 0 with EC 0 shows the EC
            // layout with a cost of 0.
            if (_nextKaizinInvenMoney > 0 && _nextKaizinInvenEC > 0)
            {
                _extType = ExtensionType.OneOfTwo;
                // Panels and sprites are shown or hidden on every call, so a reused instance
                // matches the latest costs.
                _onlyOneItemUi.SetActive(false);
                _oneOfTwoItemUi.SetActive(true);
                _oneOfTwoMoneyLb.text = _nextKaizinInvenMoney.ToString();
                _oneOfTwoEcLb.text = _nextKaizinInvenEC.ToString();
            }
            else
            {
                _oneOfTwoItemUi.SetActive(false);
                _onlyOneItemUi.SetActive(true);
                if (_nextKaizinInvenMoney > 0)
                {
                    _extType = ExtensionType.OnlyOneMoney;
                    _onlyOneEcSp.gameObject.SetActive(false);
                    _onlyOneMoneySp.gameObject.SetActive(true);
                    _onlyOneCostLb.text = _nextKaizinInvenMoney.ToString();
                }
                else
                {
                    _extType = ExtensionType.OnlyOneEc;
                    _onlyOneMoneySp.gameObject.SetActive(false);
                    _onlyOneEcSp.gameObject.SetActive(true);
                    _onlyOneCostLb.text = _nextKaizinInvenEC.ToString();
                }
            }

            // The description gets the current slot limit and the size the inventory would grow
            // to.
            _descLb.text = CapDbMgr.GetCap(
                    "inven_extension_desc", _maxInvenSlotCount, _nextKaizinInvenSize);
        }
    }

    protected override void HandleEscapeKeyEvent()
    {
        base.HandleEscapeKeyEvent();

        Deactivate();
    }

    public override void DefaultButtonHandler(UiCtrl sender)
    {
        // Confirm acts only on the single-cost layouts; under OneOfTwo or InvalidType it does
        // nothing, since the two buy buttons cover the two-cost case.
        if (sender.Equals(_confirmBt))
        {
            if (_extType == ExtensionType.OnlyOneEc)
            {
                ProcEcBt();
            }
            else if (_extType == ExtensionType.OnlyOneMoney)
            {
                ProcMoneyBt();
            }
            else
            {
                // Do Nothing
            }
        }

        if (sender.Equals(_buyEcBt))
        {
            ProcEcBt();
        }

        if (sender.Equals(_buyMoneyBt))
        {
            ProcMoneyBt();
        }

        // The cancel button of either layout simply closes the popup.
        if (sender.Equals(_onlyOneCancelBt) || sender.Equals(_oneOfTwoCancelBt))
        {
            Deactivate();   
        }
    }

    private void ProcMoneyBt()
    {
        // The current money is cast to int before it is compared with the cost.
        var curMoney = (int) ClCvCommonInterface.Instance._clCtrl.GetMoney();
        // The player can pay when the cost is at most the balance, e.g. a cost of 500 with 500 on
        // hand goes ahead.
        if (_nextKaizinInvenMoney <= curMoney)
        {
            // This request passes false and ProcEcBt passes true; that flag is the only difference
            // between the two requests.
            ClCvEventMgr.SendReqExtendInven(
                    new ClCvEventMgr.ReqExtendInvenArgs(false),
                    new EventHandlerWithArgs((EventArgs eventArgs) => {
                        // Once the server answers, the popup closes and the view moves to the
                        // inventory scene's card page.
                        Deactivate();
                        var inventorySceneUiData = new InventorySceneUiData(UiId.Inventory_KaizinCardUi);
                        CvEventMgr.SendMoveUiEvent(this,
                                new CvEventMgr.MoveUiEventArgs(UiId.InventorySceneUi, inventorySceneUiData));
                    }));
        }
        else
        {
            // When money is short, the popup closes and a two-button message is queued. Its
            // confirm goes to the shop's money item page, and its cancel queues this popup again
            // through ClickCancelBtCb.
            Deactivate();
            var btDataList = new List<BtData>();
            btDataList.Add(new BtData("confirm", new CallbackType(() => {
                MoveToShopItemUi();
            })));
            btDataList.Add(new BtData("cancel", new CallbackType(ClickCancelBtCb)));
            var popupUiData = new MsgPopUpUiData(
                UiId.PopUpUi_Msg,
                CapDbMgr.GetCap("not_enough_money_and_go_to_shop"),
                btDataList);
            CvEventMgr.SendActivateQueuedPopUpUiEvent(
                    new CvEventMgr.ActivateQueuedPopUpUiEventArgs(popupUiData));
        }
    }

    private void ProcEcBt()
    {
        var curEc = ClCvCommonInterface.Instance._clCtrl.GetEc();
        if (_nextKaizinInvenEC <= curEc)
        {
            ClCvEventMgr.SendReqExtendInven(
                    new ClCvEventMgr.ReqExtendInvenArgs(true),
                    new EventHandlerWithArgs((EventArgs eventArgs) => {
                        Deactivate();
                        var inventorySceneUiData = new InventorySceneUiData(UiId.Inventory_KaizinCardUi);
                        CvEventMgr.SendMoveUiEvent(this,
                                new CvEventMgr.MoveUiEventArgs(UiId.InventorySceneUi, inventorySceneUiData));
                    }));
        }
        else
        {
            // Works like the money shortfall path, except that confirm leads to the shop's
            // EmpireBankUi page.
            Deactivate();
            var btDataList = new List<BtData>();
            btDataList.Add(new BtData("confirm", new CallbackType(() => {
                var shopSceneUiData = new ShopSceneUiData(UiId.Shop_EmpireBankUi, null);
                CvEventMgr.SendMoveUiEvent(this,
                    new CvEventMgr.MoveUiEventArgs(UiId.ShopSceneUi, shopSceneUiData));
            })));
            btDataList.Add(new BtData("cancel", new CallbackType(ClickCancelBtCb)));
            var popupUiData = new MsgPopUpUiData(
                UiId.PopUpUi_Msg,
                CapDbMgr.GetCap("not_enough_ec_and_go_to_shop"),
                btDataList);
            CvEventMgr.SendActivateQueuedPopUpUiEvent(
                    new CvEventMgr.ActivateQueuedPopUpUiEventArgs(popupUiData));
        }
    }

    /// <summary>
    /// Routes to the same shop page as the confirm button of the not-enough-money message.
    /// </summary>
    private void ClickConfirmBtCb()
    {
        MoveToShopItemUi();
    }

    private void MoveToShopItemUi()
    {
        var popupUiData = new ShopSceneUiData(UiId.Shop_ItemUi,
                new ShopItemUiData(ShopItemCategoryView.MoneyView));
        CvEventMgr.SendMoveUiEvent(this, new CvEventMgr.MoveUiEventArgs(UiId.ShopSceneUi, popupUiData));
    }

    /// <summary>
    /// Queues a fresh PopUpUi_InvenExtensionUi popup, so backing out of a shortfall message brings
    /// the extension offer back.
    /// </summary>
    private void ClickCancelBtCb()
    {
        var popupUiData = new PopUpUiData(UiId.PopUpUi_InvenExtensionUi, false);
        CvEventMgr.SendActivateQueuedPopUpUiEvent(new CvEventMgr.ActivateQueuedPopUpUiEventArgs(popupUiData));
    }
}
