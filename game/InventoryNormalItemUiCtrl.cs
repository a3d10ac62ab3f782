/*
 * Drives the normal item inventory screen. On arrival it requests the item list, and the response
 * handler copies the list, sorts it and spreads it over pooled thumbnails, then applies the
 * current info rotation. Clicking a thumbnail stores that item and queues a detail popup. The
 * popup's use button dispatches on the item's use type: it sends a use request, asks for
 * confirmation first, or moves to another screen. A successful use refreshes the top menu and
 * requests the list again, so the grid redraws through the same response path.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class InventoryNormalItemUiCtrl : InventoryBaseUiCtrl
{
	public PrefabLoader _normalItemThumbUiPl;
	/// <summary>
	/// Pooled thumbnail objects filled by the prefab loader. This list can be longer than the data
	/// list, and UpdateUi deactivates the extra entries.
	/// </summary>
	List<GameObject> _normalItemThumbUiList = new List<GameObject>();
    /// <summary>
    /// Cached copy of the last received list. It is sorted in place and reused when UpdateUi is
    /// called with no argument.
    /// </summary>
    List<NormalItemCvData> _normalItemCvDataList = new List<NormalItemCvData>();
	
	public SortUiCtrl _sortUiCtrl;
	public UILabel _countLb;

	static EventHandlerWithArgs HandleClickContentsUiEventDelegator;

	public override void Init(IUiInitData initData = null)
	{
		base.Init(initData);
		
		List<ButtonContentsUiData> buttonContentsUiDataList = new List<ButtonContentsUiData>();
		// Acquire time is the only sort option registered here.
		buttonContentsUiDataList.Add(new NormalItemContentsUiData(NormalItemSortMethod.AcquireTime, "sort_kaizin_card_by_acquire_time"));
		// The handler is passed by name as a string, which matches the public
		// HandleClickContentsUiEvent method below.
		_sortUiCtrl.Init(new SortUiInitData(buttonContentsUiDataList, "HandleClickContentsUiEvent"));
	}

	protected override void InitEventHandler()
	{
		base.InitEventHandler();
		// This is assigned with =, so it replaces any handler set earlier and sends thumbnail
		// clicks to this instance.
		CvEventMgr.HandleClickNormalItemThumbUiEvent = HandleClickNormalItemThumbUiEvent;
	}

	public override void ActivateAndUpdateAfterMove(IUiData uiData)
    {
        base.ActivateAndUpdateAfterMove(uiData);
		_sortUiCtrl.ActivateAndUpdateUi();
        // HandleResNormalItemListEvent handles the response and fills the grid.
        ClCvEventMgr.SendReqNormalItemListEvent(HandleResNormalItemListEvent);
	}
	
	public override void Deactivate()
	{
		_sortUiCtrl.Deactivate();
		base.Deactivate();
	}

	public override void Reset()
	{
		base.Reset();

		_clickedNormalItemDataCv = null;
	}

	public void UpdateUi(List<NormalItemCvData> normalItemDataCvList = null)
	{
        // A null argument keeps the cached list. This is how a sort change redraws without making
        // a new request.
        if (normalItemDataCvList != null)
        {
            _normalItemCvDataList.Clear();
            _normalItemCvDataList.AddRange(normalItemDataCvList);
        }
        
        ButtonContentsUiData selectedContentsUiData = _sortUiCtrl.GetSelectedContentsUiData();
        // If no sort button is selected, the list keeps its received order.
        if (selectedContentsUiData != null)
        {
            NormalItemContentsUiData normalItemContentsUiData = selectedContentsUiData as NormalItemContentsUiData;
            Sort(normalItemContentsUiData._normalItemSortMethod);
        }

        // Extra pooled objects past the data count are deactivated in the loop below.
        _normalItemThumbUiPl.GetGoList(_normalItemCvDataList.Count, _normalItemThumbUiList);
        for (int i = 0; i < _normalItemThumbUiList.Count; i++)
        {
            GameObject normalItemThumbUi = _normalItemThumbUiList[i];
            
            InventoryNormalItemThumbUiCtrl inventoryNormalItemThumbUiCtrl = normalItemThumbUi.GetComponent<InventoryNormalItemThumbUiCtrl>();
            
            if (i < _normalItemCvDataList.Count )
            {
                NormalItemCvData normalItemCvData = _normalItemCvDataList[i];
                
                // Init runs on every redraw, before activation, so each thumbnail has its inner
                // control before UpdateUi uses it.
                inventoryNormalItemThumbUiCtrl.Init();
                inventoryNormalItemThumbUiCtrl.ActivateAndUpdateUi(normalItemCvData);
            }
            else
            {
                inventoryNormalItemThumbUiCtrl.Deactivate();
            }
        }

		// The caption is filled with the item count and the fixed 60.
		_countLb.text = CapDbMgr.GetCap("string_slash_string_no_space", _normalItemCvDataList.Count, 60);
        // This runs last because it only touches thumbnails that are already active.
        UpdateInfoRotation();
    }

    void Sort(NormalItemSortMethod normalItemSortMethod)
    {
        switch (normalItemSortMethod)
        {
            // Sorts in place. Any other sort method leaves the order unchanged.
            case NormalItemSortMethod.AcquireTime: _normalItemCvDataList.Sort(ClientViewFunc.CompareNormalItemByAcquireTime); break;
        }
    }

	void SendUseItem(long normalItemId)
	{
		// The response's error code goes to UpdateTopMenuOrError, which refreshes the screen on
		// success.
		ClCvEventMgr.SendUseItemEvent(new ClCvEventMgr.UseItemEventArgs(Entity.ContentType.Inventory, normalItemId), (EventArgs eventArgs) =>
		{
			ClCvEventMgr.ResUseItemEventArgs resArgs = eventArgs as ClCvEventMgr.ResUseItemEventArgs;
			UpdateTopMenuOrError(resArgs._errorCode);
        
		});
	}

    protected void HandleResNormalItemListEvent(EventArgs eventArgs)
    {
        ClCvEventMgr.ResNormalItemListEventArgs resArgs = eventArgs as ClCvEventMgr.ResNormalItemListEventArgs;
        
        UpdateUi(resArgs._normalItemCvDataList);
    }
    
    /// <summary>
    /// Set by the last thumbnail click and read later by the use button callbacks.
    /// </summary>
    NormalItemCvData _clickedNormalItemDataCv;
    
    void HandleClickNormalItemThumbUiEvent(EventArgs eventArgs)
    {
        CvEventMgr.ClickNormalItemThumbUiEventArgs args = eventArgs as CvEventMgr.ClickNormalItemThumbUiEventArgs;
        _clickedNormalItemDataCv = args._normalItemDataCv;
        
        List<BtData> buttonInfoList = new List<BtData>();
        buttonInfoList.Add(new BtData("close", null, true, false));
        // Item id 2 gets only the close button. Every other id also gets a use button that runs
        // ClickUseBtCb.
        if (_clickedNormalItemDataCv._id != 2)
        {
            buttonInfoList.Add(new BtData("use_normal_item_bt_name", ClickUseBtCb, true, false));
        }
        
        PopUpUiData popUpUiData = new NormalItemSimpleInfoUiData(UiId.PopUpUi_NormalItemSimpleInfoUi, _clickedNormalItemDataCv
            , buttonInfoList);
        CvEventMgr.SendActivateQueuedPopUpUiEvent(new CvEventMgr.ActivateQueuedPopUpUiEventArgs(popUpUiData, null));
    }

    public void HandleClickContentsUiEvent()
    {
        UpdateUi();
    }
    
    void ClickUseBtCb()
    {
        long normalItemId = _clickedNormalItemDataCv._id;
		NormalItemDbData normalItemDbData = NormalItemDbMgr.Instance.GetNormalItemDbData(normalItemId);

		// Use types without a case here do nothing.
		switch (normalItemDbData.useType)
		{
		case ItemUseType.Potion:
			SendUseItem(_clickedNormalItemDataCv._id);
			break;
		
		case ItemUseType.BattlePotion:
			int curBattleEnergy = ClCvCommonInterface.Instance._clCtrl.GetCurBattleEnergy();
			// Energy from 1 to 4 asks for confirmation first, while 0, or 5 and above, sends the
			// use at once. For example, energy 3 shows the warning popup and energy 5 does not.
			if (curBattleEnergy > 0 && curBattleEnergy < 5)
			{
				List<BtData> buttonInfoList = new List<BtData>();
				// The lambda reads _clickedNormalItemDataCv when the player confirms, not when the
				// button is built, so it uses whichever item was clicked last.
				buttonInfoList.Add(new BtData("confirm", () => { SendUseItem(_clickedNormalItemDataCv._id);} , true, false));
				buttonInfoList.Add(new BtData("cancel", null, true, false));
				
				string pupUpMsg = CapDbMgr.GetCap("warning_remained_battle_energy");
				
				PopUpUiData popUpUiData = new MsgPopUpUiData(UiId.PopUpUi_Msg
				                                             , pupUpMsg, buttonInfoList
				                                             , MsgPopUpUiType.CloseByTouch);
				
				CvEventMgr.SendActivateQueuedPopUpUiEvent(new CvEventMgr.ActivateQueuedPopUpUiEventArgs(popUpUiData, null));
			}
			else
			{
			    SendUseItem(_clickedNormalItemDataCv._id);
			}
			break;
		case ItemUseType.Trap:
            // Trap items send no use request. Instead the button moves to the PVP scene's DNA info
            // page.
            PvpSceneUiData pvpSceneUiData = new PvpSceneUiData(UiId.Pvp_DnaInfoPageUi);
            CvEventMgr.SendMoveUiEvent(this, new CvEventMgr.MoveUiEventArgs(UiId.PvpSceneUi, pvpSceneUiData, null));
			break;
		
		case ItemUseType.MissionBuff:
		case ItemUseType.BattleBuff:
			// If this buff item is already active, the player must confirm before another use is
			// sent.
			bool isActiveBuffItem = ClCvCommonInterface.Instance._clCtrl.IsActiveBuffItem(_clickedNormalItemDataCv._id);
			if (isActiveBuffItem)
			{
				List<BtData> buttonInfoList = new List<BtData>();
				buttonInfoList.Add(new BtData("confirm", () => { SendUseItem(_clickedNormalItemDataCv._id); } , true, false));
				buttonInfoList.Add(new BtData("cancel", null, true, false));
				
				string pupUpMsg = CapDbMgr.GetCap("match_strengthening_effect_confirm");
				
				PopUpUiData popUpUiData = new MsgPopUpUiData(UiId.PopUpUi_Msg
				                                             , pupUpMsg, buttonInfoList
				                                             , MsgPopUpUiType.CloseByTouch);
				
				CvEventMgr.SendActivateQueuedPopUpUiEvent(new CvEventMgr.ActivateQueuedPopUpUiEventArgs(popUpUiData, null));
			}
			else
			{
				SendUseItem(_clickedNormalItemDataCv._id);
			}
			break;
		
		case ItemUseType.SkillPowder:
        	// Skill powder opens the shop at its skill item view instead of sending a use request.
        	ShopItemUiData shopItemUiData = new ShopItemUiData(ShopItemCategoryView.SkillItemView);
            ShopSceneUiData shopSceneUiData = new ShopSceneUiData(UiId.Shop_ItemUi, shopItemUiData);
            {
                CvEventMgr.SendMoveUiEvent(this, new CvEventMgr.MoveUiEventArgs(UiId.ShopSceneUi, shopSceneUiData, null));
            }
			
			break;
		
		case ItemUseType.SkillCrystals:
			// Both enhance cases open the same scene and differ only in the second constructor
			// argument, 3 here and 1 below.
			KaizinCardEnhanceSceneUiData kaizinCardEnhanceSceneUiData1 = new KaizinCardEnhanceSceneUiData(null, 3);
            CvEventMgr.SendMoveUiEvent(this, new CvEventMgr.MoveUiEventArgs(UiId.KaizinCardEnhanceSceneUi, kaizinCardEnhanceSceneUiData1, null));
			
			break;
		
		case ItemUseType.AllEvolveMaterial:
        	KaizinCardEnhanceSceneUiData kaizinCardEnhanceSceneUiData2 = new KaizinCardEnhanceSceneUiData(null, 1);
            CvEventMgr.SendMoveUiEvent(this, new CvEventMgr.MoveUiEventArgs(UiId.KaizinCardEnhanceSceneUi, kaizinCardEnhanceSceneUiData2, null));
			break;
		}
    }
    
    void ClickSellBtCb()
    {
    }

    void UpdateTopMenuOrError(ClientErrorCode clientErroCode)
	{
		// On success, the refreshed list comes back through HandleResNormalItemListEvent and
		// redraws both the grid and the count.
		if (clientErroCode == ClientErrorCode.NoError)
        {
            CvEventMgr.SendUpdateTopMenuUiEvent(null);

            ClCvEventMgr.SendReqNormalItemListEvent(HandleResNormalItemListEvent);
		}
        else
        {
	        ClientViewFunc.ActivateErrorPopUpUi(clientErroCode);
        }
    }

	protected override void InitInfoRotation()
	{
		// There are two modes. Index 0 shows count and name, and index 1 shows sell price and
		// money icon, matching the switch in UpdateInfoRotation.
		_maxInfoRotationCount = 2;
		// The list holds caption text returned by GetCap, in rotation index order.
		_infoCategoryLbCapIdList.Add(CapDbMgr.GetCap("inven_info_rotation_default"));
		_infoCategoryLbCapIdList.Add(CapDbMgr.GetCap("inven_info_rotation_sell_price"));
		
		_currentInfoRotation = 0;
	}
	
	protected override void UpdateInfoRotation()
	{
		// The header caption is looked up by index, so _currentInfoRotation must stay below the
		// two entries added in InitInfoRotation.
		_infoRotatorBt._infoCategoryLb.text = _infoCategoryLbCapIdList[_currentInfoRotation];
		
		// 정보 변경 시, 단일 UI들을 다 끄고 UI를 설정해준다
		for (int i = 0; i < _normalItemThumbUiList.Count; i++) {
			InventoryNormalItemThumbUiCtrl normalItemUi = _normalItemThumbUiList[i].GetComponent<InventoryNormalItemThumbUiCtrl>();
			// Inactive thumbnails past the data count are skipped.
			if (normalItemUi.IsActive())
			{
				normalItemUi.DeactivateInfoUi();
				switch (_currentInfoRotation)
				{
				case 0:
					normalItemUi._countLb.gameObject.SetActive(true);
					normalItemUi._nameLb.gameObject.SetActive(true);
					break;
				case 1:
					normalItemUi._sellPriceLb.gameObject.SetActive(true);
					normalItemUi._moneyIconsp.gameObject.SetActive(true);
					break;
				}
			}
		}
	}

	protected override void InitForTest()
	{
		base.InitForTest();

		// Replaces the request handler with one that answers at once with 30 fixed entries, so the
		// screen fills without a real request.
		ClCvEventMgr.HandleReqNormalItemListEvent = (EventArgs eventArgs) =>
		{
			List<NormalItemCvData> normalItemDataCvList = new List<NormalItemCvData> {
				new NormalItemCvData(1, 1, 1),
				new NormalItemCvData(2, 2, 2),
				new NormalItemCvData(3, 3, 3),
				new NormalItemCvData(4, 1, 1),
				new NormalItemCvData(5, 2, 2),
				new NormalItemCvData(6, 3, 3),
				new NormalItemCvData(1, 1, 1),
				new NormalItemCvData(2, 2, 2),
				new NormalItemCvData(3, 3, 3),
				new NormalItemCvData(4, 1, 1),
				new NormalItemCvData(5, 2, 2),
				new NormalItemCvData(6, 3, 3),
				new NormalItemCvData(1, 1, 1),
				new NormalItemCvData(2, 2, 2),
				new NormalItemCvData(3, 3, 3),
				new NormalItemCvData(4, 1, 1),
				new NormalItemCvData(5, 2, 2),
				new NormalItemCvData(6, 3, 3),
				new NormalItemCvData(1, 1, 1),
				new NormalItemCvData(2, 2, 2),
				new NormalItemCvData(3, 3, 3),
				new NormalItemCvData(4, 1, 1),
				new NormalItemCvData(5, 2, 2),
				new NormalItemCvData(6, 3, 3),
				new NormalItemCvData(1, 1, 1),
				new NormalItemCvData(2, 2, 2),
				new NormalItemCvData(3, 3, 3),
				new NormalItemCvData(4, 1, 1),
				new NormalItemCvData(5, 2, 2),
				new NormalItemCvData(6, 3, 3),
			};

			ClCvEventMgr.SendResNormalItemListEvent(new ClCvEventMgr.ResNormalItemListEventArgs(normalItemDataCvList));
		};
		
		// Runs the normal arrival path against the test handler set above.
		Init();
		ActivateAndUpdateAfterMove(null);
	}
}
