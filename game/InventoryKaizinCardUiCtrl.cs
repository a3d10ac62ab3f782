/*
 * Shows the player's kaizin cards as a paged grid of thumbnail slots. The player can sort the
 * grid, open a card's detail popup to lock or unlock it, and pick several cards to sell or break
 * down. Opening the screen sends a card-list request, and the response stores the list and calls
 * UpdateUi, which sorts it, fills the slots for the current page and, in sell or break-down mode,
 * preselects qualifying cards. The current mode, the card list and two parallel selection lists
 * (absolute list indexes and the matching card objects) are shared by most methods, and the
 * selection is cleared whenever the page, mode or list changes. Sell and break-down go through a
 * confirmation popup whose confirm callback hands the chosen card numbers to the owning scene
 * controller or to a break-down request, and the responses clear the selection again.
 */
using System.Collections.Generic;
using static Entity;
using UnityEngine;

public class InventoryKaizinCardUiCtrl : InventoryBaseUiCtrl
{
    /// <summary>
    /// Mode of the screen. None is normal browsing; the other two show the per-slot selection
    /// controls and put confirm and cancel in place of the mode-select buttons.
    /// </summary>
    public enum InvenKaizinUiModeType
    {
        None = 0,
        SellMode = 1,
        BreakDownMode = 2
    }
    
    // ================================================================
    // 인스펙터 Public 변수
    // ================================================================
    #region 인스펙터 Public 변수
    public PrefabLoader _kaizinCardThumbUiPl;
    public SortUiCtrl _sortUiCtrl;
    public UILabel _countLb;
    public UILabel _pageLb;
    public UIImageButton _modeBt;
    public UILabel _modeLb;
    public UIImageButton _confirmBt;
    public GameObject _ModeSelectGo;
    public GameObject _ConfirmAndCancel;
    /// <summary>
    /// Number of thumbnail slots on one page. Every page offset is a multiple of it, so with the
    /// default 48, page 2 starts at list index 96, and UpdateUi fetches exactly this many slot
    /// objects.
    /// </summary>
    public int _maxSlotCount = 48;
    #endregion


    // ================================================================
    // Private Member 변수
    // ================================================================
    #region Private Member 변수
    private InvenKaizinUiModeType _curModeType = InvenKaizinUiModeType.None;
    /// <summary>
    /// Set only by ChangeInvenKaizinUiMode so that the next UpdateUi orders cards with SortAutoMode
    /// once. UpdateUi clears it right after that sort, so later redraws in the same mode use the
    /// chosen sort method.
    /// </summary>
    private bool _isAutoSort = false;
    /// <summary>
    /// Rarity filter saved for the current mode's auto-sell or auto-break-down setting. It is
    /// reloaded at the start of each UpdateUi and read by CheckAgreementCardListRarityType.
    /// </summary>
    private SelectCardRarityTypeSaveData _selectCardRarityTypeSaveData;
    /// <summary>
    /// Card whose thumbnail was last clicked; the lock, equip, detail and single-sell callbacks all
    /// act on it.
    /// </summary>
    private KaizinCardDataCv _clickedKaizinCardDataCv = null;
    /// <summary>
    /// Set on activation. Its owner controller is cast to InventorySceneUiCtrl when locking or
    /// selling.
    /// </summary>
    private InventoryBaseUiData _uiData = null;
    /// <summary>
    /// Inventory capacity from the list response, shown as the second number of the count label.
    /// </summary>
    private int _maxKaizinCardCount = 0;
    /// <summary>
    /// Zero-based page index; -1 until the first activation sets it to 0.
    /// </summary>
    private int _curPage = -1;
    /// <summary>
    /// Last valid page index, recomputed in UpdateUi; stays -1 until the first list has been drawn.
    /// </summary>
    private int _maxPage = -1;
    /// <summary>
    /// Absolute indexes into _kaizinCardDataCvList of the selected cards. They are kept in the same
    /// order as _selectedKaizinCardDataCvList so both lists can be removed from at one position,
    /// and the order also gives each thumbnail its 1-based selection number.
    /// </summary>
    private List<int> _selectedKaizinCardIndexList = new List<int>();
    private List<KaizinCardDataCv> _selectedKaizinCardDataCvList = new List<KaizinCardDataCv>();
    /// <summary>
    /// Pooled slot objects filled by the prefab loader in UpdateUi; slot i on page p shows list
    /// entry p * _maxSlotCount + i.
    /// </summary>
    private List<GameObject> _kaizinCardThumbUiList = new List<GameObject>();
    #endregion


    // ================================================================
    // Property
    // ================================================================
    #region Property
    private List<KaizinCardDataCv> _kaizinCardDataCvList = new List<KaizinCardDataCv>();
    #endregion
    
    
    // ================================================================
    // Function - Inheritance
    // ================================================================
    #region Function - Inheritance
    public override void Init(IUiInitData initData = null)
    {
        base.Init(initData);
        
        _uiId = UiId.Inventory_KaizinCardUi;

        // Entries are added in the order the sort control lists them, each pairing a sort method
        // with a caption id.
        List<ButtonContentsUiData> sortContentsUiDataList = new List<ButtonContentsUiData>();
        sortContentsUiDataList.Add(new KaizinCardContentsUiData(KaizinCardSortMethod.AcquireTime, "sort_kaizin_card_by_acquire_time"));
        sortContentsUiDataList.Add(new KaizinCardContentsUiData(KaizinCardSortMethod.KaizinType, "sort_kaizin_card_by_kaizin_type"));
        sortContentsUiDataList.Add(new KaizinCardContentsUiData(KaizinCardSortMethod.LvDesOrder, "sort_kaizin_card_by_lv_des"));
        sortContentsUiDataList.Add(new KaizinCardContentsUiData(KaizinCardSortMethod.LvAscOrder, "sort_kaizin_card_by_lv_asc"));
        sortContentsUiDataList.Add(new KaizinCardContentsUiData(KaizinCardSortMethod.RarityDesOrder, "sort_kaizin_card_by_rarity_des"));
        sortContentsUiDataList.Add(new KaizinCardContentsUiData(KaizinCardSortMethod.RarityAscOrder, "sort_kaizin_card_by_rarity_asc"));
        sortContentsUiDataList.Add(new KaizinCardContentsUiData(KaizinCardSortMethod.OffenseDesOrder, "sort_kaizin_card_by_offense_des"));
        sortContentsUiDataList.Add(new KaizinCardContentsUiData(KaizinCardSortMethod.GutsAscOrder, "sort_kaizin_card_by_guts_asc"));
        sortContentsUiDataList.Add(new KaizinCardContentsUiData(KaizinCardSortMethod.CostDesOrder, "sort_kaizin_card_by_cost_des"));
        sortContentsUiDataList.Add(new KaizinCardContentsUiData(KaizinCardSortMethod.Lock, "sort_kaizin_card_by_lock"));
        sortContentsUiDataList.Add(new KaizinCardContentsUiData(KaizinCardSortMethod.BuffActionType, "sort_kaizin_card_by_buff_action_type"));
        
        // The handler name given here matches the public HandleClickContentsUiEvent below, which
        // redraws through the loading coroutine.
        _sortUiCtrl.Init(new SortUiInitData(sortContentsUiDataList, "HandleClickContentsUiEvent"));
    }

    protected override void InitEventHandler()
    {
        base.InitEventHandler();

        // These three are plain assignments, so each replaces any handler set before instead of
        // adding to it; only the two += subscriptions are undone in UninitEventHandler.
        CvEventMgr.HandleClickKaizinCardThumbUiEvent = HandleClickKaizinCardThumbUiEvent;
        CvEventMgr.HandleSetCheckedSellCardEvent = HandleSetCheckedSellCardEvent;
        ClCvEventMgr.HandleResSellItemEvent += HandleResSellItemEvent;
        ClCvEventMgr.HandleResLockItemEvent += HandleResLockItemEvent;
        ClCvEventMgr.HandleResBreakDownItemEvent = HandleResBreakDownItemEvent;
    }

    protected override void UninitEventHandler()
    {
        // Unsubscribed before the base teardown; the delegates assigned with = in InitEventHandler
        // are left in place.
        ClCvEventMgr.HandleResSellItemEvent -= HandleResSellItemEvent;
        ClCvEventMgr.HandleResLockItemEvent -= HandleResLockItemEvent;
        
        base.UninitEventHandler();
    }

    public override void ActivateAndUpdateAfterMove(IUiData uiData)
    {
        base.ActivateAndUpdateAfterMove(uiData);
        
        // The lock and sell callbacks read _uiData._ownerCtrl, so they depend on the activation
        // data being an InventoryBaseUiData.
        _uiData = uiData as InventoryBaseUiData;

        // Every activation starts from the first page. The grid is not drawn until the list
        // response arrives in HandleResKaizinCardListEvent.
        _curPage = 0;
        _sortUiCtrl.ActivateAndUpdateUi(0);

        ClCvEventMgr.SendReqKaizinCardListEvent(HandleResKaizinCardListEvent);
    }

    public override void Deactivate()
    {
        _sortUiCtrl.Deactivate();
        // Each pooled slot is deactivated before the base deactivation runs.
        foreach (GameObject kaizinCardItemGo in _kaizinCardThumbUiList)
        {
            InventoryKaizinCardThumbUiCtrl kaizinCardItemUiCtrl = kaizinCardItemGo.GetComponent<InventoryKaizinCardThumbUiCtrl>();
            
            kaizinCardItemUiCtrl.Deactivate();
        }

        base.Deactivate();
    }
    #endregion

    
    // ================================================================
    // Function - Update Ui
    // ================================================================
    #region Function - Update Ui
    public void UpdateUi(List<KaizinCardDataCv> kaizinCardDataCvList = null)
    {
        // Clears any previous selection first, because the auto-selection loop below appends to
        // the selection lists and would otherwise add duplicate entries.
        ResetModeData();
        
        // Reloaded on every redraw since the filter depends on the current mode. In None mode the
        // AutoSell filter is loaded, but the selection loop ignores it.
        LoadSelectCardRarityTypeSaveData();

        // A null argument keeps the current list, which is how sort changes and page turns redraw
        // without a new request.
        if (kaizinCardDataCvList != null)
        {
            _kaizinCardDataCvList.Clear();
            _kaizinCardDataCvList.AddRange(kaizinCardDataCvList);
        }
        
        int totalKaizinCardCount = _kaizinCardDataCvList.Count;

        ButtonContentsUiData selectedButtonContentsUiData = _sortUiCtrl.GetSelectedContentsUiData();
        if (selectedButtonContentsUiData != null)
        {
            KaizinCardContentsUiData selectedButtonContentsUiDataCard = selectedButtonContentsUiData as KaizinCardContentsUiData;
            // In a mode, the first redraw after entering it uses SortAutoMode so cards that
            // qualify for selection come first. Later redraws use the chosen method, which in a
            // mode also pushes protected cards to the end.
            if (_curModeType == InvenKaizinUiModeType.SellMode || _curModeType == InvenKaizinUiModeType.BreakDownMode) 
            {
                if (_isAutoSort) 
                {
                    _kaizinCardDataCvList.Sort(SortAutoMode);
                    _isAutoSort = false;
                }
                else 
                {
                    Sort(selectedButtonContentsUiDataCard._kaizinCardSortMethod);
                }
            }
            else // KaizinCardSortingMethod
            {
                Sort(selectedButtonContentsUiDataCard._kaizinCardSortMethod);
            }
        }

        _kaizinCardThumbUiPl.GetGoList(_maxSlotCount, _kaizinCardThumbUiList);
        
        bool isUnaffectedMemberSellSelectCount = false;
        bool isAgreementCardListRarityType = false;
        int selectedSellCount = 0;
        // Worked paging with 100 cards on page 2: addSlotCount is 96 and endSlotCount 144 is
        // clamped to 100, so slots 0 to 3 are filled and the loop after this one deactivates slots
        // 4 to 47.
        int addSlotCount = _maxSlotCount * _curPage;
        int endSlotCount = addSlotCount + _maxSlotCount;
        if (endSlotCount >= totalKaizinCardCount)
        {
            endSlotCount = totalKaizinCardCount;
        }
        int kaizinCardThumbUiIndex = 0;
        for (; addSlotCount < endSlotCount; ++addSlotCount)
        {
            InventoryKaizinCardThumbUiCtrl kaizinCardThumbUiCtrl = _kaizinCardThumbUiList[kaizinCardThumbUiIndex].GetComponent<InventoryKaizinCardThumbUiCtrl>();
            kaizinCardThumbUiCtrl.Init(null);
            
            if (addSlotCount < totalKaizinCardCount)
            {
                KaizinCardDataCv kaizinCardDataCv = _kaizinCardDataCvList[addSlotCount];
                isUnaffectedMemberSellSelectCount = ClientCommonFunc.CheckKaizinCardUnaffected(kaizinCardDataCv); 
                isAgreementCardListRarityType = CheckAgreementCardListRarityType(kaizinCardDataCv);
                // Auto-selection in a mode: a card on this page is preselected when it passes the
                // unaffected check and the saved rarity filter, until MaxSellCardCount cards are
                // taken. The count starts at zero on each redraw and only cards on the current
                // page are visited.
                if (isUnaffectedMemberSellSelectCount && isAgreementCardListRarityType && selectedSellCount < ClientLogicConst._data.MaxSellCardCount 
                        && _curModeType != InvenKaizinUiModeType.None)
                {
                    _selectedKaizinCardDataCvList.Add(kaizinCardDataCv);
                    ++selectedSellCount;
                }

                kaizinCardThumbUiCtrl.ActivateAndUpdateUi(kaizinCardDataCv);
                // The slot keeps the absolute list index, not its slot position, and that index is
                // what the check-box event sends back.
                kaizinCardThumbUiCtrl._slotIndex = addSlotCount;

                // Since the selection lists were cleared at the start, only the cards just
                // auto-selected above match here. This gives them a checked box and an index-list
                // entry in the same order as the data list.
                if (IsSelectedKaizinCard(kaizinCardDataCv._no))
                {
                    _selectedKaizinCardIndexList.Add(addSlotCount);
                    kaizinCardThumbUiCtrl.isChecked = true;
                }
            }
            else
            {
                kaizinCardThumbUiCtrl.Deactivate();
            }
            
            ++kaizinCardThumbUiIndex;
        }

        // Slots past the last card on this page are hidden.
        for (; kaizinCardThumbUiIndex < _maxSlotCount; ++kaizinCardThumbUiIndex)
        {
            InventoryKaizinCardThumbUiCtrl kaizinCardThumbUiCtrl = _kaizinCardThumbUiList[kaizinCardThumbUiIndex].GetComponent<InventoryKaizinCardThumbUiCtrl>();
            kaizinCardThumbUiCtrl.Deactivate();
        }

        // Integer division: 100 cards gives 99 / 48 = 2, so three pages, and 48 cards gives page 0
        // only. An empty list gives -1 / 48 = 0 because C# division truncates toward zero, so the
        // label still reads 1 of 1.
        _maxPage = (totalKaizinCardCount - 1) / _maxSlotCount;
        
        _pageLb.text = CapDbMgr.GetCap("string_slash_string", _curPage + 1, _maxPage + 1);
        _countLb.text = CapDbMgr.GetCap("string_slash_string_no_space", _kaizinCardDataCvList.Count, _maxKaizinCardCount);
        
        // The rotation, mode visuals, selection numbers and buttons are refreshed after the slots
        // are filled because each reads the slots' new state.
        UpdateInfoRotation();
        UpdateMode();
        UpdateKaizinCardItemUiSelectedNo();
        UpdateModeBt();

        UIDraggablePanel kaizinCardThumbUiPl = _kaizinCardThumbUiPl.gameObject.GetComponent<UIDraggablePanel>();
        if (kaizinCardThumbUiPl != null)
        {
            kaizinCardThumbUiPl.ResetPosition();
        }
    }

    public override void Reset()
    {
        base.Reset();

        // Called by the page buttons before moving, so a selection made on one page does not carry
        // over to another.
        _clickedKaizinCardDataCv = null;
        _selectedKaizinCardIndexList.Clear();
        _selectedKaizinCardDataCvList.Clear();
    }
    
    /// <summary>
    /// Sorts the shared list in place with the comparer for the given method; any method without a
    /// case leaves the order unchanged before the mode step below.
    /// </summary>
    private void Sort(KaizinCardSortMethod kaizinCardSortMethod)
    {
        switch (kaizinCardSortMethod)
        {
            case KaizinCardSortMethod.AcquireTime:
                _kaizinCardDataCvList.Sort(ClientViewFunc.CompareKaizinCardByAcquireTime);
                break;
            case KaizinCardSortMethod.KaizinType:
                _kaizinCardDataCvList.Sort(ClientViewFunc.CompareKaizinCardByKaizinType);
                break;
            case KaizinCardSortMethod.LvDesOrder:
                _kaizinCardDataCvList.Sort(ClientViewFunc.CompareKaizinCardByLvDesOrder);
                break;
            case KaizinCardSortMethod.LvAscOrder:
                _kaizinCardDataCvList.Sort(ClientViewFunc.CompareKaizinCardByLvAscOrder);
                break;
            case KaizinCardSortMethod.RarityDesOrder:
                _kaizinCardDataCvList.Sort(ClientViewFunc.CompareKaizinCardByRarityDesOrder);
                break;
            case KaizinCardSortMethod.RarityAscOrder:
                _kaizinCardDataCvList.Sort(ClientViewFunc.CompareKaizinCardByRarityAscOrder);
                break;
            case KaizinCardSortMethod.OffenseDesOrder:
                _kaizinCardDataCvList.Sort(ClientViewFunc.CompareKaizinCardByOffenseDesOrder);
                break;
            case KaizinCardSortMethod.GutsAscOrder:
                _kaizinCardDataCvList.Sort(ClientViewFunc.CompareKaizinCardByGutsAscOrder);
                break;
            case KaizinCardSortMethod.CostDesOrder:
                _kaizinCardDataCvList.Sort(ClientViewFunc.CompareKaizinCardByCostDesOrder);
                break;
            case KaizinCardSortMethod.Lock:
                _kaizinCardDataCvList.Sort(ClientViewFunc.CompareKaizinCardByLock);
                break;
            case KaizinCardSortMethod.BuffActionType:
                _kaizinCardDataCvList.Sort(ClientViewFunc.CompareKaizinCardByBuffActionType);
                break;
        }

        // In sell or break-down mode, protected cards are moved behind the others so selectable
        // cards lead the grid. This step is skipped when sorting by lock.
        if (_curModeType != InvenKaizinUiModeType.None && kaizinCardSortMethod != KaizinCardSortMethod.Lock)
        {
            LinkedDeckOrLockKaizinCardBackSort();
        }
    }
    
    /// <summary>
    /// Comparer for the first redraw after entering a mode: a card passing both the unaffected
    /// check and the saved rarity filter sorts before one that fails. When both pass or both fail,
    /// the chosen sort method decides, and with no selected method the pair compares equal.
    /// </summary>
    private int SortAutoMode(KaizinCardDataCv left, KaizinCardDataCv right) 
    {
        // Constant true, so the two branches below simply test whether exactly one side qualifies.
        bool isLackOfMemberLeft = true;
        int sortComparison = 0; 
        
        bool isUnaffectedMemberLeft = ClientCommonFunc.CheckKaizinCardUnaffected(left);
        bool isAgreementCardListRarityTypeLeft = CheckAgreementCardListRarityType(left);
        bool isLeftCheck = isUnaffectedMemberLeft && isAgreementCardListRarityTypeLeft;
        
      
        bool isUnaffectedMemberRight = ClientCommonFunc.CheckKaizinCardUnaffected(right);
        bool isAgreementCardListRarityTypeRight = CheckAgreementCardListRarityType(right);
        bool isRightCheck = isUnaffectedMemberRight && isAgreementCardListRarityTypeRight;

        #region Member 정렬
        // Example: a qualifying left card against a non-qualifying right card returns -1, putting
        // left first; the reverse returns 1.
        if (isLeftCheck == isLackOfMemberLeft && isRightCheck == false)
        {
            sortComparison = -1;   
        }
        else if (isLeftCheck == false && isRightCheck == isLackOfMemberLeft)
        {
            sortComparison = 1;
        }
        #endregion
        else
        {
            ButtonContentsUiData selectedButtonContentsUiData = _sortUiCtrl.GetSelectedContentsUiData();
            if (selectedButtonContentsUiData != null)
            {
                KaizinCardContentsUiData selectedButtonContentsUiDataCard = selectedButtonContentsUiData as KaizinCardContentsUiData;

                switch (selectedButtonContentsUiDataCard._kaizinCardSortMethod)
                {
                    case KaizinCardSortMethod.AcquireTime:
                        sortComparison = ClientViewFunc.CompareKaizinCardByAcquireTime(left, right);
                        break;
                    case KaizinCardSortMethod.KaizinType:
                        sortComparison = ClientViewFunc.CompareKaizinCardByKaizinType(left, right);
                        break;
                    case KaizinCardSortMethod.LvDesOrder:
                        sortComparison = ClientViewFunc.CompareKaizinCardByLvDesOrder(left, right);
                        break;
                    case KaizinCardSortMethod.LvAscOrder:
                        sortComparison = ClientViewFunc.CompareKaizinCardByLvAscOrder(left, right);
                        break;
                    case KaizinCardSortMethod.RarityDesOrder:
                        sortComparison = ClientViewFunc.CompareKaizinCardByRarityDesOrder(left, right);
                        break;
                    case KaizinCardSortMethod.RarityAscOrder:
                        sortComparison = ClientViewFunc.CompareKaizinCardByRarityAscOrder(left, right);
                        break;
                    case KaizinCardSortMethod.OffenseDesOrder:
                        sortComparison = ClientViewFunc.CompareKaizinCardByOffenseDesOrder(left, right);
                        break;
                    case KaizinCardSortMethod.GutsAscOrder:
                        sortComparison = ClientViewFunc.CompareKaizinCardByGutsAscOrder(left, right);
                        break;
                    case KaizinCardSortMethod.CostDesOrder:
                        sortComparison = ClientViewFunc.CompareKaizinCardByCostDesOrder(left, right);
                        break;
                    case KaizinCardSortMethod.Lock:
                        sortComparison = ClientViewFunc.CompareKaizinCardByLock(left, right);
                        break;
                    case KaizinCardSortMethod.BuffActionType:
                        sortComparison = ClientViewFunc.CompareKaizinCardByBuffActionType(left, right);
                        break;
                }
            }
        }

        return sortComparison;
    }

    /// <summary>
    /// Shows or hides the per-slot selection controls. It runs before the redraw in
    /// ChangeInvenKaizinUiMode and again near the end of UpdateUi.
    /// </summary>
    private void UpdateMode() 
    {
        bool isVisible = false;
        
        if (_curModeType == InvenKaizinUiModeType.SellMode || _curModeType == InvenKaizinUiModeType.BreakDownMode) 
        {
            isVisible = true;
        }
        
        ButtonContentsUiData selectedButtonContentsUiData = _sortUiCtrl.GetSelectedContentsUiData();
        KaizinCardContentsUiData selectedButtonContentsUiDataKaizinCard = selectedButtonContentsUiData as KaizinCardContentsUiData;
        
        // Sorting by buff action type moves the info rotator to 2, the index of the buff caption,
        // which is the third entry InitInfoRotation adds.
        if (selectedButtonContentsUiDataKaizinCard._kaizinCardSortMethod == KaizinCardSortMethod.BuffActionType)
        {
            ChangeRotatorBt(2);
        }
        
        for (int i = 0; i < _kaizinCardThumbUiList.Count; i++) 
        {
            GameObject kaizinCardGo = _kaizinCardThumbUiList[i];
            InventoryKaizinCardThumbUiCtrl kaizinCardThumbUiCtrl = kaizinCardGo.GetComponent<InventoryKaizinCardThumbUiCtrl>();
            
            // The test compares the slot position with the total card count across all pages, not
            // with the number of cards on the current page.
            if (i < _kaizinCardDataCvList.Count) {
                kaizinCardThumbUiCtrl.SetMode(isVisible);
            }
        }
    }
    
    private void UpdateModeBt() 
    {
        // In a mode the mode-select buttons are swapped for confirm and cancel; in None the
        // reverse.
        if (_curModeType == InvenKaizinUiModeType.SellMode || _curModeType == InvenKaizinUiModeType.BreakDownMode)
        {
            _ModeSelectGo.SetActive(false);
            _ConfirmAndCancel.SetActive(true);
        }
        else
        {
            _ModeSelectGo.SetActive(true);
            _ConfirmAndCancel.SetActive(false);
        }
    }
    
    /// <summary>
    /// Labels each selected thumbnail with its 1-based selection order.
    /// </summary>
    private void UpdateKaizinCardItemUiSelectedNo()
    {
        for (int i = 0; i < _selectedKaizinCardIndexList.Count; i++)
        {
            int selectedNo = i + 1;
            int index = _selectedKaizinCardIndexList[i];
            // Converts the absolute list index to a slot position: on page 1 with 48 slots, index
            // 50 maps to slot 2. Entries must lie on the current page, which holds because page
            // changes clear the selection first.
            int selectedCardIndex = index - _maxSlotCount * _curPage;
            GameObject kaizinCardGo = _kaizinCardThumbUiList[selectedCardIndex];
            kaizinCardGo.GetComponent<InventoryKaizinCardThumbUiCtrl>().UpdateSelectedNo(selectedNo);
        }
    }

    /// <summary>
    /// Matches by card number, so a card is found wherever it sits in the list after sorting.
    /// </summary>
    public bool IsSelectedKaizinCard(long kaizinCardNo) 
    {
        int index = _selectedKaizinCardDataCvList.FindIndex(tempKaizinCardDataCv => tempKaizinCardDataCv._no == kaizinCardNo);
        return !(index == -1);
    }
    
    /// <summary>
    /// index is the absolute list index sent by the slot. The card object is read back from that
    /// slot so that the two selection lists stay parallel.
    /// </summary>
    private void AddSelectedSellKaizinCard(int index) 
    {
        _selectedKaizinCardIndexList.Add(index);
        int selectedCardIndex = index - _maxSlotCount * _curPage;
        GameObject kaizinCardGo = _kaizinCardThumbUiList[selectedCardIndex];
        InventoryKaizinCardThumbUiCtrl kaizinCardThumbUiCtrl = kaizinCardGo.GetComponent<InventoryKaizinCardThumbUiCtrl>();
        _selectedKaizinCardDataCvList.Add(kaizinCardThumbUiCtrl._kaizinCardItemUiCtrl._kaizinCardDataCv);
        kaizinCardThumbUiCtrl.isChecked = true;
    }
    
    /// <summary>
    /// Finds the position of the index in the index list and removes that same position from the
    /// data list; an index that was never selected is ignored.
    /// </summary>
    private void RemoveSelectedSellKaizinCard(int removedSellKaizinCardIndex)
    {
        int index = _selectedKaizinCardIndexList.FindIndex(tempIndex => tempIndex == removedSellKaizinCardIndex);

        if (index != -1)
        {
            _selectedKaizinCardIndexList.RemoveAt(index);
            _selectedKaizinCardDataCvList.RemoveAt(index);
        }
    }
    
    private void ResetAllKaizinCardThumbUiSelectedNo() 
    {
        foreach(GameObject kaizinCardGo in _kaizinCardThumbUiList) 
        {
            InventoryKaizinCardThumbUiCtrl kaizinCardThumbUiCtrl = kaizinCardGo.GetComponent<InventoryKaizinCardThumbUiCtrl>();
            kaizinCardThumbUiCtrl.ResetSelectedNo();
        }
    }

    /// <summary>
    /// Clears both selection lists, the selection numbers and every slot's check box. It does
    /// nothing when no card is selected, and it leaves the mode itself unchanged.
    /// </summary>
    private void ResetModeData()
    {
        if (_selectedKaizinCardDataCvList.Count > 0) 
        {
            _selectedKaizinCardIndexList.Clear();
            _selectedKaizinCardDataCvList.Clear();
            ResetAllKaizinCardThumbUiSelectedNo();

            foreach(GameObject kaizinCardGo in _kaizinCardThumbUiList) 
            {
                InventoryKaizinCardThumbUiCtrl kaizinCardThumbUiCtrl = kaizinCardGo.GetComponent<InventoryKaizinCardThumbUiCtrl>();
                kaizinCardThumbUiCtrl.isChecked = false;
            }
        }
    }
    #endregion


    // ================================================================
    // Event Handler
    // ================================================================
    #region Event Handler
    protected void HandleResKaizinCardListEvent(System.EventArgs eventArgs)
    {
        ClCvEventMgr.ResKaizinCardListEventArgs resKaizinCardListEventArgs = eventArgs as ClCvEventMgr.ResKaizinCardListEventArgs;

        _kaizinCardThumbUiPl.gameObject.GetComponent<UIDraggablePanel>().ResetPosition();
        _maxKaizinCardCount = resKaizinCardListEventArgs._maxKaizinCardCount;
        // Each fresh list response returns the screen to normal browsing before the redraw.
        _curModeType = InvenKaizinUiModeType.None;
        UpdateUi(resKaizinCardListEventArgs._kaizinCardEquipDataCvList);
    }

    private void HandleResSellItemEvent(System.EventArgs eventArgs)
    {
        // After a sale the selection is cleared and the top menu refreshed; the mode is left as it
        // was.
        ResetModeData();
        CvEventMgr.SendUpdateTopMenuUiEvent();
    }

    private void HandleResLockItemEvent(System.EventArgs eventArgs)
    {
        ResetModeData();
    }

    public void HandleResBreakDownItemEvent(System.EventArgs eventArgs) 
    {
        // Unlike the sell response, this one leaves the mode. It then shows a popup listing the
        // item stacks from the response.
        _curModeType = InvenKaizinUiModeType.None;
        ClCvEventMgr.ResBreakDownItemEventArgs resEventArgs = eventArgs as ClCvEventMgr.ResBreakDownItemEventArgs;
        
        ResetModeData();
        CvEventMgr.SendUpdateTopMenuUiEvent();

        PopUpUiData popUpUiData = new BreakDownResultPopUpUiData(resEventArgs._normalItemStacks);
        CvEventMgr.SendActivateQueuedPopUpUiEvent(new CvEventMgr.ActivateQueuedPopUpUiEventArgs(popUpUiData));
    }

    private void HandleClickKaizinCardThumbUiEvent(System.EventArgs eventArgs)
    {
        CvEventMgr.ClickKaizinCardThumbUiEventArgs clickKaizinCardThumbUiEventArgs = eventArgs as CvEventMgr.ClickKaizinCardThumbUiEventArgs;
        _clickedKaizinCardDataCv = clickKaizinCardThumbUiEventArgs._kaizinCardDataCv;
        List<BtData> btDataList = new List<BtData>();
        // Lock and unlock share ClickLockBtCb; only the button caption depends on the card's
        // current lock state.
        if (_clickedKaizinCardDataCv._isLock) 
        {
            btDataList.Add(new BtData("card_unlock", ClickLockBtCb, true));
        }
        else 
        {
            btDataList.Add(new BtData("card_lock", ClickLockBtCb, true));
        }
        bool useBottomBackgroundIcon = false;
        
        PopUpUiData popUpUiData = new KaizinCardDetailInfoUiData(GetRootUiCtrl()._curSceneUiId, _clickedKaizinCardDataCv, btDataList, false, useBottomBackgroundIcon);
        CvEventMgr.SendActivateQueuedPopUpUiEvent(new CvEventMgr.ActivateQueuedPopUpUiEventArgs(popUpUiData));
    }
    
    private void HandleSetCheckedSellCardEvent(System.EventArgs eventArgs)
    {
        CvEventMgr.SetCheckedSellCardEventArgs setCheckedSellCardEventArgs = eventArgs as CvEventMgr.SetCheckedSellCardEventArgs;
        
        if (setCheckedSellCardEventArgs._isChecked)
        {
            // The cap is checked against the index list. When it is full, the slot is told the
            // check failed and a full-selection message is queued instead.
            if (_selectedKaizinCardIndexList.Count < ClientLogicConst._data.MaxSellCardCount)
            {
                AddSelectedSellKaizinCard(setCheckedSellCardEventArgs._index);
            }
            else
            {
                CvEventMgr.SendResCheckFailSellCardEvent();
                string msg = CapDbMgr.GetCap("material_cards_are_full");
                ClientViewFunc.ActivateQueuedSimpleMsgPopUpUi(msg);
            }
        }
        else
        {
            RemoveSelectedSellKaizinCard(setCheckedSellCardEventArgs._index);
        }
        
        // All numbers are cleared and rewritten, so removing the second of three selected cards
        // renumbers the third to 2.
        ResetAllKaizinCardThumbUiSelectedNo();
        UpdateKaizinCardItemUiSelectedNo();
    }

    public void HandleClickContentsUiEvent()
    {
        // Sort changes always redraw through the loading coroutine, never directly.
        StartCoroutine(UpdateUiAfterLoading());
    }
    
    private System.Collections.IEnumerator UpdateUiAfterLoading()
    {
        // Shows the connecting popup, waits the configured display time, redraws with the current
        // list and then hides the popup, so the redraw happens at least that long after the
        // trigger.
        CvEventMgr.SendActivateSceneConnectingPopUpUiEvent();
        
        yield return new WaitForSeconds(ClientViewConst._setting._DisplayConnectingUiTime);
       
        UpdateUi();

        CvEventMgr.SendDeactivateSceneConnectingPopUpUiEvent();
    }

    public void HandleClickSellModeBtEvent()
    {
        // 현재 mode 작동 중인 상태에서 다른 카드 사용은 불가
        if (_curModeType == InvenKaizinUiModeType.None)
        {
            // The mode changes inside the callback handed to the rarity selection popup, not here;
            // the popup also identifies which saved filter it edits.
            SelectCardRarityTypePopUpUiData popUpUiData = new SelectCardRarityTypePopUpUiData(UserConvenienceMode.AutoSell,
                () => 
                {
                    ChangeInvenKaizinUiMode(InvenKaizinUiModeType.SellMode);
                });
            CvEventMgr.SendActivateQueuedPopUpUiEvent(new CvEventMgr.ActivateQueuedPopUpUiEventArgs(popUpUiData));
            
        }
    }
    
    public void HandleClickBreakDownModeBtEvent()
    {
        // 현재 mode 작동 중인 상태에서 다른 카드 사용은 불가
        if (_curModeType == InvenKaizinUiModeType.None)
        {
            // Same flow as the sell button, but for the break-down filter and mode.
            SelectCardRarityTypePopUpUiData popUpUiData = new SelectCardRarityTypePopUpUiData(UserConvenienceMode.AutoBreakDown,
                () => 
                {
                    ChangeInvenKaizinUiMode(InvenKaizinUiModeType.BreakDownMode);
                });
            CvEventMgr.SendActivateQueuedPopUpUiEvent(new CvEventMgr.ActivateQueuedPopUpUiEventArgs(popUpUiData));
        }
    }
    
    private void ChangeInvenKaizinUiMode(InvenKaizinUiModeType mode)
    {
        ClientViewConst._soundMgrCtrl.OneShotPlay("system_comfirm");
        _curModeType = mode;
        // Makes the next UpdateUi order cards with SortAutoMode.
        _isAutoSort = true;
        UpdateMode();   
        // Clears any leftover selection; the coroutine's UpdateUi then auto-selects qualifying
        // cards for the new mode.
        ResetModeData();
        StartCoroutine(UpdateUiAfterLoading());
    }
    
    private void HandleClickResetSellItemsBt() 
    {
        ResetModeData();
    }
    
    private void HandleClickConfirmBtEvent()
    {
        ClientViewConst._soundMgrCtrl.OneShotPlay("system_comfirm");
        // The confirm sound plays even when nothing is selected, and an empty selection then does
        // nothing.
        if (_selectedKaizinCardDataCvList.Count == 0)
        {
            return;
        }
        
        if (_curModeType == InvenKaizinUiModeType.SellMode)
        {
            HandleClickConfirmBtBySellMode();
        }
        else if (_curModeType == InvenKaizinUiModeType.BreakDownMode)
        {
            HandleClickConfirmBtByBreakDownMode();
        }
    }
    
    public void HandleClickCancelBtEvent() 
    {
        // Leaves the mode without redrawing the grid; only the slot controls, the selection and
        // the buttons are reset.
        _curModeType = InvenKaizinUiModeType.None;
        UpdateMode();

        ResetModeData();
        UpdateModeBt();
    }
    
    private void HandleClickConfirmBtBySellMode()
    {
        bool isIncludeEquipedCard = false;
        bool isHighRarityWarning = false;
        int totalSellPrice = 0;
        // The loop stops at the first equipped, deck-linked or locked card, and the whole sale is
        // then refused with a message. Otherwise it sums each card's level-adjusted sell price and
        // flags whether any card's max rarity reaches the warning threshold.
        foreach (KaizinCardDataCv card in _selectedKaizinCardDataCvList)
        {
            if (card._isEquipped || card._isLinkedByDeck || card._isLock)
            {
                isIncludeEquipedCard = true;
                break;
            }

            KaizinCardDbData cardDbData = KaizinCardDbMgr.Instance.GetKaizinCardDbData(card._id);
            
            if (cardDbData.maxRarityType >= ClientLogicConst._data.RarityToWarning)
            {
                isHighRarityWarning = true;
            }

            totalSellPrice += KaizinCardDbMgr.GetSellPriceIncludeLv(card._id, card._extLv, card._accCal);
        }

        if (false == isIncludeEquipedCard)
        {
            // sell status
            // bt
            List<BtData> confirmPopUpBtDataList = new List<BtData>();
            confirmPopUpBtDataList.Add(new BtData("confirm", HandleClickSellConfirmBtCb));
            confirmPopUpBtDataList.Add(new BtData("cancel"));
            string msg = CapDbMgr.GetCap("confirm_sell_inventory_item", totalSellPrice.ToString());
            if (isHighRarityWarning)
            {
                // The NGUI color tag makes the appended high-rarity warning line red.
                msg += string.Format("\n[FF0000]{0}", CapDbMgr.GetCap("warning_high_rarity"));
            }
                
            // Confirm runs HandleClickSellConfirmBtCb, which sends the selected card numbers;
            // cancel has no callback.
            PopUpUiData popUpUiData = new MsgPopUpUiData(UiId.PopUpUi_Msg, msg, confirmPopUpBtDataList);
            CvEventMgr.SendActivateQueuedPopUpUiEvent(new CvEventMgr.ActivateQueuedPopUpUiEventArgs(popUpUiData));
        }
        else
        {
            string msg = CapDbMgr.GetCap("can_not_sell_equipped_card");
            ClientViewFunc.ActivateQueuedSimpleMsgPopUpUi(msg);
        }
    }
    
    private void HandleClickConfirmBtByBreakDownMode() 
    {
        bool isIncludeEquipedCard = false;
        bool isHighRarityWarning = false;
        // Same refusal and warning rules as selling, but the message shows the number of cards
        // instead of a total price.
        foreach (KaizinCardDataCv card in _selectedKaizinCardDataCvList)
        {
            if (card._isEquipped || card._isLinkedByDeck || card._isLock)
            {
                isIncludeEquipedCard = true;
                break;
            }

            KaizinCardDbData cardDbData = KaizinCardDbMgr.Instance.GetKaizinCardDbData(card._id);

            if (cardDbData.maxRarityType >= ClientLogicConst._data.RarityToWarning)
            {
                isHighRarityWarning = true;
            }
        }

        if (false == isIncludeEquipedCard)
        {
            // Break Down
            List<BtData> breakDownConfirmPopUpBtDataList = new List<BtData>();
            breakDownConfirmPopUpBtDataList.Add(new BtData("confirm", HandleClickBreakDownConfirmBtCb));
            breakDownConfirmPopUpBtDataList.Add(new BtData("cancel"));
            string msg = CapDbMgr.GetCap("do_break_down_card", _selectedKaizinCardDataCvList.Count);
            if (isHighRarityWarning)
            {
                msg += string.Format("\n[FF0000]{0}", CapDbMgr.GetCap("warning_high_rarity"));
            }
            
            PopUpUiData breakDownConfirmPopUpUiData = new MsgPopUpUiData(UiId.PopUpUi_Msg, msg, breakDownConfirmPopUpBtDataList);
            CvEventMgr.SendActivateQueuedPopUpUiEvent(new CvEventMgr.ActivateQueuedPopUpUiEventArgs(breakDownConfirmPopUpUiData));

            return;
        }
        else
        {
            string msg = CapDbMgr.GetCap("can_not_break_down_equipped_card");
            ClientViewFunc.ActivateQueuedSimpleMsgPopUpUi(msg);
        }
    }
    
    public void HandleClickInvenExtesionBt()
    {
        // Opens the inventory extension popup through the queued popup event.
        PopUpUiData popUpUiData = new PopUpUiData(UiId.PopUpUi_InvenExtensionUi, false);
        CvEventMgr.SendActivateQueuedPopUpUiEvent(new CvEventMgr.ActivateQueuedPopUpUiEventArgs(popUpUiData));
    }
    
    public void HandleClickPrevPageBt()
    {
        // Reset clears the selection first because selection indexes are tied to the page they
        // were made on. The target page is clamped at 0.
        Reset();

        int targetPage = _curPage - 1;
        if (targetPage < 0)
        {
            targetPage = 0;
        }

        _curPage = targetPage;
        
        UpdateUi();
    }

    public void HandleClickNextPageBt()
    {
        Reset();

        int targetPage = _curPage + 1;
        // Clamped to _maxPage, so on the last page the button redraws the same page.
        if (targetPage > _maxPage)
        {
            targetPage = _maxPage;
        }
        
        _curPage = targetPage;
        
        UpdateUi();
    }
    #endregion

    
    // ================================================================
    // Function - Callback
    // ================================================================
     
    #region Function - Callback
    private void ClickEquipBtCb() 
    {
        // Toggles equipment for the clicked card by sending an unequip or equip request with its
        // number.
        if (_clickedKaizinCardDataCv._isEquipped)
        {
            ClCvEventMgr.SendUnequipKaizinCardEvent(new ClCvEventMgr.UnequipKaizinCardEventArgs(_clickedKaizinCardDataCv._no));
        }
        else
        {
            ClCvEventMgr.SendEquipKaizinCardEvent(new ClCvEventMgr.EquipKaizinCardEventArgs(_clickedKaizinCardDataCv._no, -1, true));
        }
    }

    protected void ClickDetailInfoBtCb()
    {
        // Opens the detail popup for the clicked card through the direct activate event rather
        // than the queued one.
        PopUpUiData popUpUiData = new KaizinCardDetailInfoUiData(GetRootUiCtrl()._curSceneUiId, _clickedKaizinCardDataCv);
        CvEventMgr.SendActivatePopUpEvent(new CvEventMgr.ActivatePopUpEventArgs(popUpUiData));
    }

    private void ClickSellBtCb()
    {
        // A single clicked card may be sold only when it is not equipped, not deck-linked, not
        // locked, not a supporter base and has no lock type. The confirm button shares the
        // multi-sell callback, which outside sell mode sends just this card.
        if (_clickedKaizinCardDataCv._isEquipped == false 
            && _clickedKaizinCardDataCv._isLinkedByDeck == false
            && _clickedKaizinCardDataCv._isLock == false
            && _clickedKaizinCardDataCv._supporterType == SupporterType.None
            && _clickedKaizinCardDataCv._lockType == KaizinCardLockType.None)
        {
            List<BtData> confirmPopUpBtDataList = new List<BtData>();
            confirmPopUpBtDataList.Add(new BtData("confirm", HandleClickSellConfirmBtCb));
            confirmPopUpBtDataList.Add(new BtData("cancel"));
            
            int sellPrice = KaizinCardDbMgr.GetSellPriceIncludeLv(_clickedKaizinCardDataCv._id, _clickedKaizinCardDataCv._extLv, _clickedKaizinCardDataCv._accCal);
            string msg = CapDbMgr.GetCap("confirm_sell_inventory_item", sellPrice.ToString());
            PopUpUiData popUpUiData = new MsgPopUpUiData(UiId.PopUpUi_Msg, msg, confirmPopUpBtDataList);
            CvEventMgr.SendActivatePopUpEvent(new CvEventMgr.ActivatePopUpEventArgs(popUpUiData));
        }
        else
        {
            // Refusal message priority: supporter base card first, then supporter lock. Any other
            // case, such as equipped, linked, locked or another lock type, uses the equipped-card
            // message.
            string capId = null;
            if (_clickedKaizinCardDataCv._supporterType != SupporterType.None)
            {
                capId = "can_not_sell_supporter_base_card";
            }
            else if (_clickedKaizinCardDataCv._lockType == KaizinCardLockType.Supporter)
            {
                capId = "can_not_sell_supporter";
            }
            else
            {
                capId = "can_not_sell_equipped_card";
            }

            string msg = CapDbMgr.GetCap(capId);
            PopUpUiData popUpUiData = new MsgPopUpUiData(UiId.PopUpUi_Msg, msg);
            CvEventMgr.SendActivatePopUpEvent(new CvEventMgr.ActivatePopUpEventArgs(popUpUiData));
        }
    }
    
    private void ClickLockBtCb() 
    {
        // Locking goes through the owning scene controller; the response reaches
        // HandleResLockItemEvent, which clears the selection.
        InventorySceneUiCtrl inventorySceneUiCtrl = _uiData._ownerCtrl as InventorySceneUiCtrl;
        inventorySceneUiCtrl.HandleLockItem(_clickedKaizinCardDataCv._no);
    }
    #endregion
    
    
    // ================================================================
    // 자동호출 Function 
    // ================================================================
    #region 자동호출 Function : Update = [period] Life Function 
    protected override void InitInfoRotation()
    {
        // Three captions (default, attack and defense, buff); their positions are the values
        // _currentInfoRotation takes.
        _infoCategoryLbCapIdList.Add(CapDbMgr.GetCap("inven_info_rotation_default"));
        _infoCategoryLbCapIdList.Add(CapDbMgr.GetCap("inven_info_rotation_atk_def"));
        _infoCategoryLbCapIdList.Add(CapDbMgr.GetCap("kaizin_card_buff"));
        // The rotation count follows the list length, so adding a caption here extends the
        // rotation.
        _maxInfoRotationCount = _infoCategoryLbCapIdList.Count;
        _currentInfoRotation = 0;
    }
    
    protected override void UpdateInfoRotation()
    {
        _infoRotatorBt._infoCategoryLb.text = _infoCategoryLbCapIdList[_currentInfoRotation];
        
        // Only active slots are updated, so hidden slots get the current rotation when UpdateUi
        // fills them and calls this again.
        for (int i = 0; i < _kaizinCardThumbUiList.Count; i++)
        {
            InventoryKaizinCardThumbUiCtrl kaizinCardThumbUiCtrl = _kaizinCardThumbUiList[i].GetComponent<InventoryKaizinCardThumbUiCtrl>();
        
            if (kaizinCardThumbUiCtrl.IsActive())
            {
                kaizinCardThumbUiCtrl._kaizinCardItemUiCtrl.UpdateUiByInfoRotation(_currentInfoRotation);
            }
        }
    }
    #endregion
    
    
    // ================================================================
    // Function - Callback
    // ================================================================
    #region Function - Callback
    private void HandleClickSellConfirmBtCb()
    {
        ClientViewConst._soundMgrCtrl.OneShotPlay("item_money");
        List<long> sellItemNoList = new List<long>();
        
        // Shared by multi-sell and single-card sell: in SellMode it sends every selected card,
        // otherwise only the clicked card.
        if (_curModeType == InvenKaizinUiModeType.SellMode)
        {
            foreach (KaizinCardDataCv card in _selectedKaizinCardDataCvList)
            {
                sellItemNoList.Add(card._no);
            }
        }
        else 
        {
            sellItemNoList.Add(_clickedKaizinCardDataCv._no);
        }

        InventorySceneUiCtrl inventorySceneUiCtrl = _uiData._ownerCtrl as InventorySceneUiCtrl;
        // The owning scene controller performs the sale; its response arrives in
        // HandleResSellItemEvent.
        inventorySceneUiCtrl.HandleSellItem(sellItemNoList);
    }
    
    private void HandleClickBreakDownConfirmBtCb()
    {
        ClientViewConst._soundMgrCtrl.OneShotPlay("item_buy");
        List<long> itemNoList = new List<long>();
        foreach (KaizinCardDataCv card in _selectedKaizinCardDataCvList)
        {
            itemNoList.Add(card._no);
        }
        
        // Break-down is sent straight as a request event; its response is handled by
        // HandleResBreakDownItemEvent.
        ClCvEventMgr.SendReqBreakDownItemEvent(new ClCvEventMgr.ReqBreakDownItemEventArgs(itemNoList));
    }
    
    /// <summary>
    /// Stable partition: cards with no deck link, lock, supporter type or lock type keep their
    /// sorted order at the front, and protected cards keep theirs at the back. Example: sorted A
    /// (locked), B, C (linked), D becomes B, D, A, C.
    /// </summary>
    private void LinkedDeckOrLockKaizinCardBackSort()
    {
        List<KaizinCardDataCv> linkedDeckOrLockKaizinCardDataCvList = new List<KaizinCardDataCv>();
        List<KaizinCardDataCv> noLockKaizinCardDataCvList = new List<KaizinCardDataCv>();
        
        foreach (KaizinCardDataCv card in _kaizinCardDataCvList)
        {
            if (card._isLinkedByDeck == false && card._isLock == false && card._supporterType == SupporterType.None && card._lockType == KaizinCardLockType.None)
            {
                noLockKaizinCardDataCvList.Add(card);
            }
            else 
            {
                linkedDeckOrLockKaizinCardDataCvList.Add(card); 
            }
        }

        // When no card is protected, the field keeps its existing list and order.
        if (linkedDeckOrLockKaizinCardDataCvList.Count > 0)
        {
            noLockKaizinCardDataCvList.AddRange(linkedDeckOrLockKaizinCardDataCvList);
            _kaizinCardDataCvList = noLockKaizinCardDataCvList;
        }
    }
    #endregion


    // ================================================================
    // Function - extra
    // ================================================================
    #region Function - extra
    private void LoadSelectCardRarityTypeSaveData()
    {
        // The mode decides which saved filter is read; see GetUserConvenienceCurrentInvenModeType
        // for the None case.
        UserConvenienceMode userConvenienceMode = GetUserConvenienceCurrentInvenModeType(_curModeType);
        
        _selectCardRarityTypeSaveData = SaveMgr.LoadSelectCardRarityType(userConvenienceMode);
    }
    
    private bool CheckAgreementCardListRarityType(KaizinCardDataCv kaizinCardDataCv)
    {
        bool isAgreementCardListRarityType = false;
        // Compares the card with the filter loaded by the last UpdateUi, so it follows a mode
        // change only after that reload.
        isAgreementCardListRarityType = ClientCommonFunc.CheckAgreementCardRarityTypeSaveData(kaizinCardDataCv, _selectCardRarityTypeSaveData);
        
        return isAgreementCardListRarityType;
    }

    private UserConvenienceMode GetUserConvenienceCurrentInvenModeType(InvenKaizinUiModeType curMode)
    {
        // None falls back to AutoSell, so a filter is always loaded, even while browsing.
        UserConvenienceMode userConvenienceMode = UserConvenienceMode.AutoSell;
        switch (curMode)
        {
            case InvenKaizinUiModeType.SellMode :
                userConvenienceMode = UserConvenienceMode.AutoSell;
                break;
            case InvenKaizinUiModeType.BreakDownMode :
                userConvenienceMode = UserConvenienceMode.AutoBreakDown;
                break;
        }

        return userConvenienceMode;
    }
    #endregion
    
    
    // ================================================================
    // Function - Test
    // ================================================================
    #region Function - Test
    protected override void InitForTest()
    {
        base.InitForTest();

        // Set Inventory Item Data
        ClCvEventMgr.HandleReqKaizinCardListEvent = (eventArgs) => 
        {
            //Get Inventory Kaizin Card List
            List<KaizinCardDataCv> kaizinCardDataCvList = new List<KaizinCardDataCv>();
            // Six cards numbered 1 to 6 and a capacity of 6 are returned at once through the list
            // response.
            kaizinCardDataCvList.Add(new KaizinCardDataCv(1, 11000001, true, null, 0,  1));
            kaizinCardDataCvList.Add(new KaizinCardDataCv(2, 13100001, false, null, 0,  2));
            kaizinCardDataCvList.Add(new KaizinCardDataCv(3, 13200001, false, null, 0,  3));
            kaizinCardDataCvList.Add(new KaizinCardDataCv(4, 13100002, false, null, 0, 4));
            kaizinCardDataCvList.Add(new KaizinCardDataCv(5, 11000001, false, null, 0, 5));
            kaizinCardDataCvList.Add(new KaizinCardDataCv(6, 11000001, false, null, 0, 6)); 
            ClCvEventMgr.SendResKaizinCardListEvent(new ClCvEventMgr.ResKaizinCardListEventArgs(kaizinCardDataCvList, 6));
        };
        
        // Init runs first, then activation with null data sends the request, which the handler
        // above answers immediately.
        Init();
        
        ActivateAndUpdateAfterMove(null);
    }
    #endregion
    
    
}
