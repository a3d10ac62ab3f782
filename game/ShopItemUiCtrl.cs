/*
 * Lists shop products on the shop item screen, filtered by a category picked in a sort-button bar.
 * Init registers the category buttons. ActivateAndUpdateAfterMove selects one and requests the
 * product list, whose reply reaches UpdateUi through HandleResShopItemListEvent. UpdateUi caches
 * the full list, filters it with CalcCategoryView, then sizes and fills one pooled entry per
 * product. Category clicks refilter the cached list without a new request; a purchase requests the
 * list again, and a cash shortfall offers a move to the bank screen.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using static Entity;

public class ShopItemUiCtrl : UiCtrl {

    public GameObject             _prefab_shopItemContentUi;
    public GameObject             _prefab_packateItemContentUi;
    public GameObject             _prefab_saleItemContentUi;

    /// <summary>
    /// Pools and lays out the contents entries; its template prefab also supplies the normal and
    /// large column sizes.
    /// </summary>
    public PrefabLoader           _shopItemContentsUiPl;
    public GameObject             _shopItemComfirm;
    public UILabel                _MsgLb;

    public SortUiCtrl             _sortUiCtrl;

    /// <summary>
    /// Pooled entries from the loader; after an update it can hold more objects than the current
    /// category has products, with the surplus deactivated.
    /// </summary>
    private List<GameObject>      _shopItemContentsUiList = new List<GameObject>();
    
    /// <summary>
    /// Set only when activation passes data; activating with null keeps this value but still
    /// selects the first button.
    /// </summary>
    private ShopItemUiData        _shopItemUiData;
    /// <summary>
    /// Full product list from the last server reply, kept so category switches can refilter without
    /// a new request.
    /// </summary>
    private List<ShopItemCvData>  _shopItemCvDataList     = new List<ShopItemCvData>();
    /// <summary>
    /// Subset for the selected category, rebuilt by CalcCategoryView and shown in this order.
    /// </summary>
    private List<ShopItemCvData>  _categoryViewShopItemCvList = new List<ShopItemCvData>();

    public override void Init(IUiInitData initData = null) {
        base.Init(initData);
        _uiId = UiId.Shop_ItemUi;

        // The order of adding sets each button's index, and ActivateAndUpdateAfterMove casts the
        // category enum straight to an index, so this order has to match the enum values for the
        // requested category to be selected.
        List<ButtonContentsUiData> buttonContentsUiDataList = new List<ButtonContentsUiData>();
        buttonContentsUiDataList.Add(new ShopItemContentsUiData(ShopItemCategoryView.RecommandView, "recommand_category_view"));
        buttonContentsUiDataList.Add(new ShopItemContentsUiData(ShopItemCategoryView.SetItemView, "set_category_view"));
        buttonContentsUiDataList.Add(new ShopItemContentsUiData(ShopItemCategoryView.PotionView, "potion_category_view"));
        buttonContentsUiDataList.Add(new ShopItemContentsUiData(ShopItemCategoryView.MoneyView, "money_category_view"));
        buttonContentsUiDataList.Add(new ShopItemContentsUiData(ShopItemCategoryView.CostumeAndAgitView, "costume_agit_category_view"));
        buttonContentsUiDataList.Add(new ShopItemContentsUiData(ShopItemCategoryView.AllEvolveMaterialView, "all_evolve_material_view"));
        buttonContentsUiDataList.Add(new ShopItemContentsUiData(
            ShopItemCategoryView.StatProtector, "exp_recorder"));
        buttonContentsUiDataList.Add(new ShopItemContentsUiData(ShopItemCategoryView.SkillItemView, "skill_item_category_view"));
        buttonContentsUiDataList.Add(new ShopItemContentsUiData(ShopItemCategoryView.EtcView, "etc_category_view"));

        // The string names HandleClickContentsUiEvent below, so renaming that method means
        // changing this string too.
        _sortUiCtrl.Init(new SortUiInitData(buttonContentsUiDataList, 
                                                 "HandleClickContentsUiEvent"));
    }

    public override void ActivateAndUpdateAfterMove(IUiData uiData) {
        base.ActivateAndUpdateAfterMove(uiData);
        
        int selectedIdx = 0;
        
        if (uiData != null) {
            _shopItemUiData    = uiData as ShopItemUiData;
            selectedIdx = (int)_shopItemUiData._categoryView;
        }
        
        // Selecting first means UpdateUi, which runs when the reply arrives, reads this button's
        // category.
        _sortUiCtrl.ActivateAndUpdateUi(selectedIdx);
        // The list is fetched again on every activation; the reply arrives through
        // HandleResShopItemListEvent, which passes it to UpdateUi.
        ClCvEventMgr.SendReqShopItemListEvent(HandleResShopItemListEvent, null);
    }

    public override void Activate() {
        base.Activate();
        NGUITools.SetActive(_shopItemComfirm, false);
    }

    public override void Deactivate() {
        _sortUiCtrl.Deactivate();
        base.Deactivate();
    }

    /// <summary>
    /// Copies the entries into this screen's own list, so later changes to the caller's list object
    /// do not reach the cached data.
    /// </summary>
    private void SetShopItemCvDataList(List<ShopItemCvData> shopItemCvDataList) {
        _shopItemCvDataList.Clear();
        _shopItemCvDataList.AddRange(shopItemCvDataList);
    }

    /// <summary>
    /// With no argument the cached full list is reused and only the filter and entries are
    /// refreshed, which is how a category click redraws.
    /// </summary>
    public void UpdateUi(List<ShopItemCvData> shopItemCvDataList = null) {
        if (shopItemCvDataList != null) {
            SetShopItemCvDataList(shopItemCvDataList);
        }

        // With no selected button, CalcCategoryView does not run and the previous filtered list is
        // shown again.
        ButtonContentsUiData selectedContentsUiData = _sortUiCtrl.GetSelectedContentsUiData();
        if (selectedContentsUiData != null) {
            ShopItemContentsUiData shopItemContentsUiData = selectedContentsUiData as ShopItemContentsUiData;
            CalcCategoryView(shopItemContentsUiData._shopItemCategoryView);
        }

        // One size per shown product, in the same order as the filtered list, so the loader can
        // lay entries out before they are filled.
        List<Vector3> colSizeList = new List<Vector3>();
        
        foreach (ShopItemCvData shopItemCvData in _categoryViewShopItemCvList) {
            GameObject prefabGo = _shopItemContentsUiPl.prefab;
            ShopItemContentsUiCtrl shopItemContentsUiCtrl = prefabGo.GetComponent<ShopItemContentsUiCtrl>();
            
            // A product gets the large column if its end date converts to a positive server
            // timestamp or its type is 1 or 3; e.g. a type 2 product with no positive end
            // timestamp gets the normal size.
            if (CommonFunc.ConvertDateTimeToServerTimeStamp(shopItemCvData._endDate) > 0 || 
                shopItemCvData._type == 1 || shopItemCvData._type == 3) {                                             // packeage or costume
                colSizeList.Add(shopItemContentsUiCtrl._colSize_large);
            } else {
                colSizeList.Add(shopItemContentsUiCtrl._colSize);
            }           
        }

        // Only this category resets the scroll here; category clicks already reset it in
        // HandleClickContentsUiEvent, so this also covers redraws after activation or a purchase.
        if (selectedContentsUiData != null) {
            ShopItemContentsUiData shopItemContentsUiData = selectedContentsUiData as ShopItemContentsUiData;
            if (shopItemContentsUiData._shopItemCategoryView == ShopItemCategoryView.CostumeAndAgitView) {
                _shopItemContentsUiPl.gameObject.GetComponent<UIDraggablePanel>().ResetPosition();
            } 
        }
        
        _shopItemContentsUiPl.GetGoList(_categoryViewShopItemCvList.Count, _shopItemContentsUiList, colSizeList);
        _shopItemContentsUiPl.ReSizeGoList(_shopItemContentsUiList, colSizeList);
        
        // Runs over every pooled entry, not just the filtered count, so entries left from a longer
        // earlier list are handled too.
        for (int i = 0; i < _shopItemContentsUiList.Count; i++) {
            ShopItemContentsUiCtrl shopItemContentsUiCtrl = _shopItemContentsUiList[i].GetComponent<ShopItemContentsUiCtrl>();
            // Each entry is set up again on every update with this screen's purchase success and
            // error handlers.
            shopItemContentsUiCtrl.Init(
                new ShopItemContentsUiInitData(HandleBuyItemSuccessCb,
                                               HandleClientErrorToBuyItem));
            
            // Entries beyond the filtered count are deactivated instead of destroyed, e.g. 8
            // pooled entries with 5 products leaves entries 5 to 7 hidden.
            if (i < _categoryViewShopItemCvList.Count) {
                ShopItemCvData shopItemCvData = _categoryViewShopItemCvList[i];
                shopItemContentsUiCtrl.ActivateAndUpdateUi(shopItemCvData);
            } else {
                shopItemContentsUiCtrl.Deactivate();
            }
        }
    }

    public override void Reset() {
        base.Reset();
    }

    protected override void HandleEscapeKeyEvent() {
        base.HandleEscapeKeyEvent();

        // Escape leaves for the home screen only when the root controller allows it; otherwise
        // only the base handling runs.
        if (GetRootUiCtrl().CanMoveUiByEscapeKey() == true) {
            CvEventMgr.SendMoveUiEvent(this, new CvEventMgr.MoveUiEventArgs(UiId.HomeUi, null, null));
        }
    }

    //--- Common Function
    private void CalcCategoryView(ShopItemCategoryView shopItemCategoryView) {
        // Cleared first so each call rebuilds the subset from scratch.
        _categoryViewShopItemCvList.Clear();

        // A reward counts only if its reward type is listed here; type 2 rewards must also have a
        // use type in the second list.
        List<int> includeRewardTypeList = new List<int>();
        List<ItemUseType> includeTypeList = new List<ItemUseType>();

        switch (shopItemCategoryView) {
        case ShopItemCategoryView.RecommandView:
            CalcFavoriteProduct();
            break;
        case ShopItemCategoryView.SetItemView:
            CalcSetProduct();
            break;
        case ShopItemCategoryView.PotionView:
            includeRewardTypeList.Add(2);
            includeTypeList.Add(ItemUseType.Potion);
            includeTypeList.Add(ItemUseType.BattlePotion);
            CalcCategoryView(includeRewardTypeList, includeTypeList);
            break;
        // Only reward type 1 is accepted, so the use type list stays empty and is never consulted.
        case ShopItemCategoryView.MoneyView:
            includeRewardTypeList.Add(1);
            CalcCategoryView(includeRewardTypeList, includeTypeList);
            break;
        case ShopItemCategoryView.CostumeAndAgitView:
            includeRewardTypeList.Add(3);
            includeRewardTypeList.Add(4);
            CalcCategoryView(includeRewardTypeList, includeTypeList);
            break;
        case ShopItemCategoryView.AllEvolveMaterialView:
            includeRewardTypeList.Add(2);
            includeTypeList.Add(ItemUseType.AllEvolveMaterial);
            CalcCategoryView(includeRewardTypeList, includeTypeList);
            break;
        case ShopItemCategoryView.StatProtector:
            includeRewardTypeList.Add(2);
            includeTypeList.Add(ItemUseType.StatProtector);
            CalcCategoryView(includeRewardTypeList, includeTypeList);
            break;
        case ShopItemCategoryView.BuffItemView:
            includeRewardTypeList.Add(2);
            includeTypeList.Add(ItemUseType.MissionBuff);
            includeTypeList.Add(ItemUseType.BattleBuff);
            CalcCategoryView(includeRewardTypeList, includeTypeList);
            break;
        case ShopItemCategoryView.SkillItemView:
            includeRewardTypeList.Add(2);
            includeTypeList.Add(ItemUseType.SkillPowder);
            includeTypeList.Add(ItemUseType.SkillCrystals);
            CalcCategoryView(includeRewardTypeList, includeTypeList);
            break;
        case ShopItemCategoryView.EtcView:
            includeRewardTypeList.Add(2);
            includeTypeList.Add(ItemUseType.RandomBox);
            includeTypeList.Add(ItemUseType.Trap);
            CalcCategoryView(includeRewardTypeList, includeTypeList);
            break;
        }
    }

    /// <summary>
    /// Orders products by ascending _sortF; e.g. values 3, 1, 2 sort to 1, 2, 3.
    /// </summary>
    private static int Compare(ShopItemCvData a, ShopItemCvData b) {
        if (a._sortF > b._sortF) {
            return 1;
        } else if (a._sortF < b._sortF) {
            return -1;
        }
        return 0;
    }

    /// <summary>
    /// Builds the recommended view from every product whose _sortF is not -1, in ascending _sortF
    /// order; sets are not excluded here.
    /// </summary>
    private void CalcFavoriteProduct() {
        foreach (ShopItemCvData shopItemCvData in _shopItemCvDataList) {
            if (shopItemCvData._sortF == -1) {
                continue;
            } 

            _categoryViewShopItemCvList.Add(shopItemCvData);
            // List.Sort is not stable, so products with equal _sortF can come out in any relative
            // order.
            _categoryViewShopItemCvList.Sort(Compare);
        }        
    }

    /// <summary>
    /// Keeps only set products, in server order and unsorted; the two-list CalcCategoryView
    /// excludes them.
    /// </summary>
    private void CalcSetProduct() {
        foreach (ShopItemCvData shopItemCvData in _shopItemCvDataList) {
            if (shopItemCvData._isSet == false) {
                continue;
            }
            _categoryViewShopItemCvList.Add(shopItemCvData);
        }
    }

    /// <summary>
    /// Adds a non-set product when any of its rewards matches the category; the first match adds it
    /// and breaks out, so a product appears at most once even with several matching rewards.
    /// </summary>
    private void CalcCategoryView(List<int> includeRewardTypeList, List<ItemUseType> includeTypeList) {
        foreach (ShopItemCvData shopItemCvData in _shopItemCvDataList) {
            //--- Set
            if (shopItemCvData._isSet == true) {
                continue;
            }

            //--- Std
            foreach (ItemCvData itemCvData in shopItemCvData._itemCvDataList) {
                ItemCvData cvData = itemCvData;
                
                // A reward whose type is not listed is skipped and the product's next reward is
                // checked; e.g. in the potion view, a product whose first reward is type 1 can
                // still be added by a later potion reward.
                bool isInclude = includeRewardTypeList.Exists(tempType => cvData._rewardType == tempType);
                if (isInclude == false) {
                    continue;
                }

                if (cvData._rewardType == 1) {
                    _categoryViewShopItemCvList.Add(shopItemCvData);
                    break;
                }

                if (cvData._rewardType == 3 || cvData._rewardType == 4) {
                    _categoryViewShopItemCvList.Add(shopItemCvData);
                    break;
                }

                if (cvData._rewardType == 2) {
                    // Only category 0 items are looked up in the normal item data; type 2 rewards
                    // of any other category never add the product.
                    int itemCategoryType = ClientCommonFunc.GetItemCategoryType(cvData._itemDefId);
                    
                    if (itemCategoryType == 0) {
                        NormalItemDbData dbData = NormalItemDbMgr.Instance.GetNormalItemDbData(cvData._itemDefId);
                        // The item's use type must be in the category's list; e.g. the skill item
                        // view accepts SkillPowder and SkillCrystals and rejects a Potion item.
                        bool isInclude2 = includeTypeList.Exists(tempType => dbData.useType == tempType);
                        if (isInclude2 == true) {
                            _categoryViewShopItemCvList.Add(shopItemCvData);
                            break;
                        }
                    }
                }
            }
        }
    }


    //--- Client Event Handler
    protected void HandleResShopItemListEvent(EventArgs eventArgs) {
        ClCvEventMgr.ResShopItemListEventArgs resShopItemListEventArgs = eventArgs as ClCvEventMgr.ResShopItemListEventArgs;
        UpdateUi(resShopItemListEventArgs._shopItemCvDataList);
    }

    /// <summary>
    /// The list is requested again so the entries show the state after the purchase, then each
    /// message gets its own queued popup; an empty list queues none.
    /// </summary>
    public void HandleBuyItemSuccessCb(List<string> msgList) {
        ClCvEventMgr.SendReqShopItemListEvent(HandleResShopItemListEvent, null);

        foreach (string msg in msgList) {
            PopUpUiData msgPopUpUiData = new MsgPopUpUiData(UiId.PopUpUi_Msg,
                                                         msg,
                                                         null,
                                                         MsgPopUpUiType.CloseByTouch);

            CvEventMgr.SendActivateQueuedPopUpUiEvent(new CvEventMgr.ActivateQueuedPopUpUiEventArgs(msgPopUpUiData, null));
        }
    }

    /// <summary>
    /// None counts as no error and shows nothing.
    /// </summary>
    public void HandleClientErrorToBuyItem(ClientErrorCode clientErrorCode) {
        if (clientErrorCode == ClientErrorCode.None) {
            return;
        }

        // A cash shortfall gets its own popup whose confirm button leads to the bank screen; every
        // other code goes to the shared error popup.
        if (clientErrorCode == ClientErrorCode.NotEnoughCash) {
            List<BtData> btDataList = new List<BtData>();
            btDataList.Add(new BtData("confirm", ClickConfirmBtCb)); 
            // Cancel passes a null callback, so no handler on this screen runs for it.
            btDataList.Add(new BtData("cancel", null)); 

            PopUpUiData popUpUiData = new MsgPopUpUiData(UiId.PopUpUi_Msg,
                                                         CapDbMgr.GetCap("not_enough_ec"),
                                                         btDataList,
                                                         MsgPopUpUiType.CloseByTouch);

            CvEventMgr.SendActivateQueuedPopUpUiEvent(new CvEventMgr.ActivateQueuedPopUpUiEventArgs(popUpUiData, null));

            return;
        } 
        
        ClientViewFunc.ActivateErrorPopUpUi(clientErrorCode);
    }

    /// <summary>
    /// Opens the shop scene with the bank screen requested as its inner screen.
    /// </summary>
    private void ClickConfirmBtCb() {
        ShopSceneUiData shopSceneUiData = new ShopSceneUiData(UiId.Shop_EmpireBankUi, null);
        CvEventMgr.SendMoveUiEvent(this, new CvEventMgr.MoveUiEventArgs(UiId.ShopSceneUi, shopSceneUiData, null));
    }

    /// <summary>
    /// Called by name from the sort bar on a category click; the scroll is reset before the redraw
    /// so the new category starts from the reset position.
    /// </summary>
    public void HandleClickContentsUiEvent() {
        _shopItemContentsUiPl.GetComponent<UIDraggablePanel>().ResetPosition();
        UpdateUi();
    }

    /// <summary>
    /// Replaces the list request handler with a local stub, then runs the normal Init and
    /// activation so the screen works without a server.
    /// </summary>
    protected override void InitForTest() {
        base.InitForTest();

        // The stub answers with six products built from one shared definition holding a single
        // reward, so pooling and layout run over identical entries.
        ClCvEventMgr.HandleReqShopItemListEvent = delegate(EventArgs eventArgs) {
            ShopProductDef shopProductDef = new ShopProductDef();
                
            shopProductDef.id = 1;

            RewardQuantity rewardQuantity = new RewardQuantity();
            rewardQuantity.id = 31000000;
            rewardQuantity.cnt = 1;

            shopProductDef.rewards = new List<RewardQuantity>();
            shopProductDef.rewards.Add(rewardQuantity);
            shopProductDef.origPrice = 100;

            List<ShopItemCvData> shopItemCvDataList = new List<ShopItemCvData>();

            shopItemCvDataList.Add(new ShopItemCvData(shopProductDef));
            shopItemCvDataList.Add(new ShopItemCvData(shopProductDef));
            shopItemCvDataList.Add(new ShopItemCvData(shopProductDef));
            shopItemCvDataList.Add(new ShopItemCvData(shopProductDef));
            shopItemCvDataList.Add(new ShopItemCvData(shopProductDef));
            shopItemCvDataList.Add(new ShopItemCvData(shopProductDef));
            
            ClCvEventMgr.SendResShopItemListEvent(new ClCvEventMgr.ResShopItemListEventArgs(shopItemCvDataList, null));
        };
        
        // Null data selects index 0, so the test opens on the recommended view.
        Init(null);
        ActivateAndUpdateAfterMove(null);
    } 
}
