/*
 * Shows the player's parts cards as a grid of thumbnails, sorted by the option chosen in the sort
 * control, and lets the player act on one card through a popup (equip or unequip, sell) or, in
 * sell mode, pick several cards and sell them together. Activation requests the card list, and the
 * response handler passes it to UpdateUi, which sorts it, fills the thumbnail slots and rebuilds
 * the selection. Picks are kept in two parallel lists, slot indexes and card data, which must grow
 * and shrink together so that position i in both refers to the same pick. Thumbnail clicks and
 * check changes arrive as events, and sales are handed to the owning inventory scene controller.
 */
using System;
using System.Collections.Generic;

using UnityEngine;


public class InventoryPartsCardUiCtrl : InventoryBaseUiCtrl
{
	public PrefabLoader _partsCardThumbUiPl = null;
	public SortUiCtrl _sortUiCtrl = null;
	public UILabel _countLb = null;
	public UICheckbox _sellModeBt = null;
	public UIImageButton _confirmBt = null;

	/// <summary>
	/// Slot index of each picked card, in pick order; it always has the same length as
	/// _selectedPartsCardDataCvList.
	/// </summary>
	private List<int> _selectedPartsCardIndexList = new List<int>();
	/// <summary>
	/// Data of each picked card, in pick order; this list, not the index list, survives a resort or
	/// a new card list.
	/// </summary>
	private List<PartsCardDataCv> _selectedPartsCardDataCvList = new List<PartsCardDataCv>();

	/// <summary>
	/// Card from the last thumbnail click; the popup callbacks (equip, sell, confirm outside sell
	/// mode) act on it.
	/// </summary>
	private PartsCardDataCv _clickedPartsCardDataCv = null;

	/// <summary>
	/// Thumbnail objects; the position in this list is the slot index used by the selection lists.
	/// </summary>
	private List<GameObject> _partsCardThumbUiList = new List<GameObject>();
	/// <summary>
	/// Current cards in display order, so entry i is shown in thumbnail slot i.
	/// </summary>
	private List<PartsCardDataCv> _partsCardDataCvList = new List<PartsCardDataCv>();

	/// <summary>
	/// Needed by HandleClickConfirmBtCb to reach the owning InventorySceneUiCtrl.
	/// </summary>
	private InventoryBaseUiData _uiData = null;

	public override void Init(IUiInitData initData = null)
	{
		base.Init(initData);

		// Five sort options, each tied to a caption id; their order is the order the sort control
		// receives them.
		List<ButtonContentsUiData> sortUiContentsDataList = new List<ButtonContentsUiData>();

		sortUiContentsDataList.Add(new PartsCardContentsUiData(PartsCardSortMethod.AcquireTime, "sort_kaizin_card_by_acquire_time" ));
		sortUiContentsDataList.Add(new PartsCardContentsUiData(PartsCardSortMethod.Offense, "sort_kaizin_card_by_offense_first" ));
		sortUiContentsDataList.Add(new PartsCardContentsUiData(PartsCardSortMethod.Defense, "sort_kaizin_card_by_defense_first" ));
		sortUiContentsDataList.Add(new PartsCardContentsUiData(PartsCardSortMethod.Bc, "sort_kaizin_card_by_bc_first" ));
		sortUiContentsDataList.Add(new PartsCardContentsUiData(PartsCardSortMethod.Category, "sort_kaizin_card_by_category_first" ));

		// The handler is named by string, so renaming HandleClickContentsUiEvent means changing
		// this string too.
		_sortUiCtrl.Init(new SortUiInitData(sortUiContentsDataList, "HandleClickContentsUiEvent"));
		_sellModeBt.isChecked =  false;
	}

	protected override void InitEventHandler()
	{
		base.InitEventHandler();

		// These two handlers are assigned with =, replacing whatever was set before, while the
		// sell response below uses += and is removed again in UninitEventHandler.
		CvEventMgr.HandleClickPartsCardThumbUiEvent = HandleClickPartsCardThumbUiEvent;
		CvEventMgr.HandleSetCheckedSellPartsEvent = HandleSetCheckedSellPartsEvent;

		ClCvEventMgr.HandleResSellItemEvent += HandleResSellItemEvent;
	}

	protected override void UninitEventHandler()
	{
		ClCvEventMgr.HandleResSellItemEvent -= HandleResSellItemEvent;

		base.UninitEventHandler();
	}

	public override void ActivateAndUpdateAfterMove(IUiData uiData)
	{
		base.ActivateAndUpdateAfterMove(uiData);

		// Every activation starts sorted by acquire time.
		_sortUiCtrl.ActivateAndUpdateUi((int)PartsCardSortMethod.AcquireTime);
		_uiData = uiData as InventoryBaseUiData;

		// The reply arrives in HandleResPartsCardListEvent, which resets the scroll position and
		// calls UpdateUi.
		ClCvEventMgr.SendReqPartsCardListEvent(HandleResPartsCardListEvent);
	}

	public override void Deactivate()
	{
		_sortUiCtrl.Deactivate();

		base.Deactivate();
	}

	/// <summary>
	/// With a null list the current cards are kept and only resorted and redrawn, which is how a
	/// sort change uses it.
	/// </summary>
	public void UpdateUi(List<PartsCardDataCv> partsCardDataCvList = null)
	{
		// Only slot indexes are dropped here; the picked card data stays so that picks can be
		// found again at their new slots below.
		_selectedPartsCardIndexList.Clear();

		if(partsCardDataCvList != null)
		{
			_partsCardDataCvList.Clear();
			_partsCardDataCvList.AddRange(partsCardDataCvList);
		}

		ButtonContentsUiData buttonContentsUiData = _sortUiCtrl.GetSelectedContentsUiData();

		// Without a selected sort option the list keeps its current order.
		if(buttonContentsUiData != null)
		{
			PartsCardContentsUiData partsCardContentsUiData = buttonContentsUiData as PartsCardContentsUiData;

			Sort(partsCardContentsUiData._partsCardSortMethod);
		}

		_partsCardThumbUiPl.GetGoList(_partsCardDataCvList.Count, _partsCardThumbUiList);

		// The loop covers every thumbnail object in the list; any beyond the card count are
		// deactivated rather than left showing old data.
		for(int index = 0; index < _partsCardThumbUiList.Count; ++index)
		{
			InventoryPartsCardThumbUiCtrl partsCardThumbUiCtrl = _partsCardThumbUiList[index].GetComponent<InventoryPartsCardThumbUiCtrl>();

			if(index < _partsCardDataCvList.Count)
			{
				PartsCardDataCv partsCardDataCv = _partsCardDataCvList[index];

				partsCardThumbUiCtrl.Init();
				partsCardThumbUiCtrl.ActivateAndUpdateUi(partsCardDataCv);
				// Set after ActivateAndUpdateUi, so the slot index is the card's position in the
				// sorted list.
				partsCardThumbUiCtrl._slotIndex = index;

				// Matches by _no; if several cards share a number, all of them are checked.
				if(IsSelectedPartsCard(partsCardDataCv._no))
				{
					partsCardThumbUiCtrl.isChecked =  true;
				}
			}
			else
			{
				partsCardThumbUiCtrl.Deactivate();
			}
		}

		// Rebuilt in pick order so that entry i still matches entry i of the data list.
		for(int selIndex = 0; selIndex < _selectedPartsCardDataCvList.Count; )
		{
			long selectedNo = _selectedPartsCardDataCvList[selIndex]._no;
			// FindIndex returns the first card with that number. Example: picks with numbers 7
			// then 3, and the new order puts 3 at slot 0 and 7 at slot 5, give the index list [5,
			// 0].
			int slotIndex = _partsCardDataCvList.FindIndex(
																delegate(PartsCardDataCv tempPartsCardDataCv)
																{
																	return tempPartsCardDataCv._no == selectedNo;
																}
															);

			// A picked card that is no longer in the list is dropped; selIndex stays put because
			// RemoveAt shifts the next pick into this position.
			if(slotIndex == -1)
			{
				_selectedPartsCardDataCvList.RemoveAt(selIndex);
			}
			else
			{
				_selectedPartsCardIndexList.Add(slotIndex);
				++selIndex;
			}
		}

		_countLb.text =  CapDbMgr.GetCap("string_slash_string_no_space", _partsCardDataCvList.Count, 60) ;

		// These run after the thumbnails are filled, since info rotation and sell mode only touch
		// active thumbnails and numbering needs the rebuilt indexes.
		UpdateInfoRotation();
		UpdateSellMode();
		UpdatePartsCardThumbUiSelectedNo();
	}

	public override void Reset()
	{
		base.Reset();

		_clickedPartsCardDataCv = null;

		_selectedPartsCardIndexList.Clear();
		_selectedPartsCardDataCvList.Clear();
	}

	/// <summary>
	/// Sorts _partsCardDataCvList in place with the comparer chosen for the method; an unlisted
	/// method leaves the order unchanged.
	/// </summary>
	void Sort(PartsCardSortMethod partsCardSortMethod)
	{
		switch(partsCardSortMethod)
		{
			case PartsCardSortMethod.AcquireTime:
				_partsCardDataCvList.Sort(ClientViewFunc.ComparePartsCardByAcquireTime);
				break;

			case PartsCardSortMethod.Offense:
				_partsCardDataCvList.Sort(ClientViewFunc.ComparePartsCardByOffenseFirst);
				break;

			case PartsCardSortMethod.Defense:
				_partsCardDataCvList.Sort(ClientViewFunc.ComparePartsCardByDefenseFirst);
				break;

			case PartsCardSortMethod.Bc:
				_partsCardDataCvList.Sort(ClientViewFunc.ComparePartsCardByCategoryFirst);
				break;

			case PartsCardSortMethod.Category:
				_partsCardDataCvList.Sort(ClientViewFunc.ComparePartsCardByCategory);
				break;
		}
	}

	/// <summary>
	/// The confirm button is visible only in sell mode, and every thumbnail active in the hierarchy
	/// gets the same mode.
	/// </summary>
	void UpdateSellMode()
	{
		if(_sellModeBt.isChecked)
		{
			NGUITools.SetActive(_confirmBt.gameObject, true);
		}
		else
		{
			NGUITools.SetActive(_confirmBt.gameObject, false);
		}

		for(int index = 0; index < _partsCardThumbUiList.Count; ++index)
		{
			InventoryPartsCardThumbUiCtrl partsCardThumbUiCtrl = _partsCardThumbUiList[index].GetComponent<InventoryPartsCardThumbUiCtrl>();

			if(index < _partsCardThumbUiList.Count && partsCardThumbUiCtrl.gameObject.activeInHierarchy)
			{
				partsCardThumbUiCtrl.SetSellMode(_sellModeBt.isChecked);
			}
		}
	}

	/// <summary>
	/// Searches the picked data by card number, so it works after slots have moved.
	/// </summary>
	public bool IsSelectedPartsCard(long partsCardNo)
	{
		int searchedIndex = _selectedPartsCardDataCvList.FindIndex(
																	delegate(PartsCardDataCv tempPartsCardDataCv) 
																	{
																		return tempPartsCardDataCv._no == partsCardNo;
																	} 
																);

		return !(searchedIndex == -1);
	}

	/// <summary>
	/// Appends to both selection lists together, keeping them parallel; there is no check against
	/// picking the same slot twice.
	/// </summary>
	void AddSelectedSellPartsCard(int index)
	{
		_selectedPartsCardIndexList.Add(index);

		GameObject go = _partsCardThumbUiList[index];
		InventoryPartsCardThumbUiCtrl partsCardThumbUiCtrl = go.GetComponent<InventoryPartsCardThumbUiCtrl>();
		_selectedPartsCardDataCvList.Add(partsCardThumbUiCtrl._partsCardDataCv);
	}

	/// <summary>
	/// Finds where the slot sits in pick order and removes that same position from both lists; a
	/// slot that was not picked changes nothing.
	/// </summary>
	void RemoveSelectedSellPartsCard(int removedSellKaizinCardIndex)
	{
		int searchedIndex = _selectedPartsCardIndexList.FindIndex(
																	delegate(int tempIndex) 
																	{
																		return tempIndex == removedSellKaizinCardIndex;
																	}
																 );

		if(searchedIndex != -1)
		{
			_selectedPartsCardIndexList.RemoveAt(searchedIndex);
			_selectedPartsCardDataCvList.RemoveAt(searchedIndex);
		}
	}

	/// <summary>
	/// Numbers are 1-based in pick order. Example: picking slot 4, then slot 1, shows 1 on slot 4
	/// and 2 on slot 1.
	/// </summary>
	void UpdatePartsCardThumbUiSelectedNo()
	{
		for(int index = 0; index < _selectedPartsCardIndexList.Count; ++index)
		{
			int tempIndex = index + 1;

			int listIndex = _selectedPartsCardIndexList[index];
			GameObject go = _partsCardThumbUiList[listIndex];

			go.GetComponent<InventoryPartsCardThumbUiCtrl>().UpdateSelectedNo(tempIndex);
		}
	}

	void ResetAllPartsCardThumbUiSelectedNo()
	{
		foreach(GameObject go in _partsCardThumbUiList)
		{
			InventoryPartsCardThumbUiCtrl partsCardThumbUiCtrl = go.GetComponent<InventoryPartsCardThumbUiCtrl>();

			partsCardThumbUiCtrl.ResetSelectedNo();
		}
	}

	/// <summary>
	/// Does nothing when no card is picked; otherwise clears both lists, every number and every
	/// check mark.
	/// </summary>
	void ResetSellModeData()
	{
		if(_selectedPartsCardDataCvList.Count > 0)
		{
			_selectedPartsCardIndexList.Clear();
			_selectedPartsCardDataCvList.Clear();

			ResetAllPartsCardThumbUiSelectedNo();

			foreach(GameObject go in _partsCardThumbUiList)
			{
				InventoryPartsCardThumbUiCtrl partsCardThumbUiCtrl = go.GetComponent<InventoryPartsCardThumbUiCtrl>();

				partsCardThumbUiCtrl.isChecked =  false;
			}
		}
	}

	protected void HandleResPartsCardListEvent(EventArgs eventArgs)
	{
		ClCvEventMgr.ResPartsCardListEventArgs resSellEquipPartsListEventArgs = eventArgs as ClCvEventMgr.ResPartsCardListEventArgs;

		_partsCardThumbUiPl.GetComponent<UIDraggablePanel>().ResetPosition();

		UpdateUi(resSellEquipPartsListEventArgs._partsCardEquipDataCvList);
	}

	void HandleResSellItemEvent(EventArgs eventArgs)
	{
		ResetSellModeData();
	}

	/// <summary>
	/// The popup offers equip or unequip depending on the card's state, then sell and close; the
	/// clicked card is stored for those callbacks.
	/// </summary>
	void HandleClickPartsCardThumbUiEvent(EventArgs eventArgs)
	{
		CvEventMgr.ClickPartsCardThumbUiEventArgs clickPartsCardThumbUiEventArgs = eventArgs as CvEventMgr.ClickPartsCardThumbUiEventArgs;

		_clickedPartsCardDataCv = clickPartsCardThumbUiEventArgs._partsCardDataCv;

		string equipCapId = string.Empty;

		if(_clickedPartsCardDataCv._isEquipped)
		{
			equipCapId = "inven_popup_bt_unlock_unequip";
		}
		else
		{
			equipCapId = "inven_popup_bt_equip";
		}

		List<BtData> btDataList = new List<BtData>();
		
		btDataList.Add(new BtData(equipCapId, ClickEquipBtCb, true));
		btDataList.Add(new BtData("sell_bt_name", ClickSellBtCb, true));
		btDataList.Add(new BtData("close", null, true));

		PopUpUiData popUpUiData = new PartsCardSimpleInfoUiData(UiId.PopUpUi_PartsCardSimpleInfoUi, _clickedPartsCardDataCv, btDataList);
		CvEventMgr.SendActivateQueuedPopUpUiEvent(new CvEventMgr.ActivateQueuedPopUpUiEventArgs(popUpUiData));
	}

	/// <summary>
	/// A check adds the slot only while fewer than MaxSellCardCount cards are picked; at the limit
	/// the thumbnail is told the check failed and a message is queued. An uncheck removes the slot.
	/// </summary>
	void HandleSetCheckedSellPartsEvent(EventArgs eventArgs)
	{
		CvEventMgr.SetCheckedSellPartsEventArgs setCheckedSellPartsEventArgs = eventArgs as CvEventMgr.SetCheckedSellPartsEventArgs;

		if(setCheckedSellPartsEventArgs._isChecked)
		{
			if(_selectedPartsCardIndexList.Count < ClientLogicConst._data.MaxSellCardCount)
			{
				AddSelectedSellPartsCard(setCheckedSellPartsEventArgs._index);
			}
			else
			{
				CvEventMgr.SendResCheckFailSellPartsEvent();

				string capText = CapDbMgr.GetCap("material_cards_are_full");
				ClientViewFunc.ActivateQueuedSimpleMsgPopUpUi(capText);
			}
		}
		else
		{
			RemoveSelectedSellPartsCard(setCheckedSellPartsEventArgs._index);
		}

		// Clearing first matters: after a removal the unpicked thumbnail would otherwise keep its
		// old number, and later picks move up one.
		ResetAllPartsCardThumbUiSelectedNo();
		UpdatePartsCardThumbUiSelectedNo();
	}

	public void HandleClickContentsUiEvent()
	{
		UpdateUi();
	}

	/// <summary>
	/// Applies the new mode to the thumbnails and drops any picks.
	/// </summary>
	void HandleClickSellModeBt()
	{
		ClientViewConst._soundMgrCtrl.OneShotPlay("menu_open");

		UpdateSellMode();
		ResetSellModeData();
	}

	void HandleClickResetSellItemsBt()
	{
		ResetSellModeData();
	}

	void HandleClickSellItemsBt()
	{
		ClientViewConst._soundMgrCtrl.OneShotPlay("system_comfirm");

		// With nothing picked no popup is shown.
		if(_selectedPartsCardDataCvList.Count <= 0)
		{
			return;
		}

		bool canNotSellEquippedCard = false;
		int totalSellPrice = 0;

		// Sums the sell price of each picked card; the first equipped card stops the loop, and an
		// error message replaces the confirm popup. Example: prices 100, 200 and 50 give 350.
		foreach(PartsCardDataCv selectedPartsCardDataCv in _selectedPartsCardDataCvList)
		{
			if(selectedPartsCardDataCv._isEquipped)
			{
				canNotSellEquippedCard = true;
				break;
			}

			PartsCardDataDb partsCardDataDb = PartsCardDbMgr.Instance.GetPartsCardDataDb(selectedPartsCardDataCv._id);
			totalSellPrice += partsCardDataDb.sellPrice;
		}

		if(!canNotSellEquippedCard)
		{
			List<BtData> btDataList = new List<BtData>();

			btDataList.Add(new BtData("confirm", HandleClickConfirmBtCb, true));
			btDataList.Add(new BtData("cancel", null, true));

			string msg = CapDbMgr.GetCap("confirm_sell_inventory_item", totalSellPrice.ToString());

			PopUpUiData popUpUiData = new MsgPopUpUiData(UiId.PopUpUi_Msg, msg, btDataList);
			CvEventMgr.SendActivateQueuedPopUpUiEvent(new CvEventMgr.ActivateQueuedPopUpUiEventArgs(popUpUiData));
		}
		else
		{
			string msg = CapDbMgr.GetCap("can_not_sell_equipped_card");
			ClientViewFunc.ActivateQueuedSimpleMsgPopUpUi(msg);
		}
	}

	/// <summary>
	/// Shared by the bulk and the single sell: in sell mode it sells every picked card, otherwise
	/// only the card from the last thumbnail click.
	/// </summary>
	void HandleClickConfirmBtCb()
	{
		List<long> sellPartsNoList = new List<long>();

		if(_sellModeBt.isChecked)
		{
			foreach(PartsCardDataCv partsCardDataCv in _selectedPartsCardDataCvList)
			{
				sellPartsNoList.Add(partsCardDataCv._no);
			}
		}
		else
		{
			sellPartsNoList.Add(_clickedPartsCardDataCv._no);
		}

		// Relies on the ui data passed on activation having an InventorySceneUiCtrl as owner.
		InventorySceneUiCtrl inventorySceneUiCtrl = _uiData._ownerCtrl as InventorySceneUiCtrl;
		inventorySceneUiCtrl.HandleSellItem(sellPartsNoList);

		ClientViewConst._soundMgrCtrl.OneShotPlay("item_money");
	}

	/// <summary>
	/// Sends unequip for an equipped card and equip otherwise, keyed by card number.
	/// </summary>
	void ClickEquipBtCb()
	{
		if(_clickedPartsCardDataCv._isEquipped)
		{
			ClCvEventMgr.SendUnequipPartsCardEvent(new ClCvEventMgr.UnequipPartsCardEventArgs(_clickedPartsCardDataCv._no));
		}
		else
		{
			ClCvEventMgr.SendEquipPartsCardEvent(new ClCvEventMgr.EquipPartsCardEventArgs(_clickedPartsCardDataCv._no));
		}

		ClientViewConst._soundMgrCtrl.OneShotPlay("inventory_equip");
	}

	void ClickDetailInfoBtCb()
	{
		PopUpUiData popUpUiData = new PartsCardDetailInfoUiData(UiId.PopUpUi_PartsCardDetailInfoUi, _clickedPartsCardDataCv._id);
		CvEventMgr.SendActivatePopUpEvent(new CvEventMgr.ActivatePopUpEventArgs(popUpUiData));
	}

	/// <summary>
	/// Offers a confirm popup showing the card's sell price unless the card is equipped, in which
	/// case only a message is queued; the sound plays in both cases.
	/// </summary>
	void ClickSellBtCb()
	{
		if(!_clickedPartsCardDataCv._isEquipped)
		{
			List<BtData> btDataList = new List<BtData>();

			btDataList.Add(new BtData("confirm", HandleClickConfirmBtCb, true));
			btDataList.Add(new BtData("cancel", null, true));

			PartsCardDataDb partsCardDataDb = PartsCardDbMgr.Instance.GetPartsCardDataDb(_clickedPartsCardDataCv._id);
			string msg = CapDbMgr.GetCap("confirm_sell_inventory_item", partsCardDataDb.sellPrice.ToString());
			PopUpUiData popUpUiData = new MsgPopUpUiData(UiId.PopUpUi_Msg, msg, btDataList);
			CvEventMgr.SendActivatePopUpEvent(new CvEventMgr.ActivatePopUpEventArgs(popUpUiData));
		}
		else
		{
			string msg = CapDbMgr.GetCap("can_not_sell_equipped_card");
			PopUpUiData popUpUiData = new MsgPopUpUiData(UiId.PopUpUi_Msg, msg);
			CvEventMgr.SendActivateQueuedPopUpUiEvent(new CvEventMgr.ActivateQueuedPopUpUiEventArgs(popUpUiData));
		}
		
		ClientViewConst._soundMgrCtrl.OneShotPlay("item_money");
	}

	/// <summary>
	/// Two modes; the caption list is indexed by _currentInfoRotation, so its order must follow the
	/// InfoRotation values.
	/// </summary>
	protected override void InitInfoRotation()
	{
		_maxInfoRotationCount = 2;

		_infoCategoryLbCapIdList.Add(CapDbMgr.GetCap("inven_info_rotation_default"));
		_infoCategoryLbCapIdList.Add(CapDbMgr.GetCap("inven_info_rotation_atk_def"));

		_currentInfoRotation = (int)InfoRotation.Default;
	}

	protected override void UpdateInfoRotation()
	{
		_infoRotatorBt._infoCategoryLb.text = _infoCategoryLbCapIdList[_currentInfoRotation];

		// Only active thumbnails are updated, so UpdateUi calls this after filling the slots.
		for(int index = 0; index < _partsCardThumbUiList.Count; ++index)
		{
			InventoryPartsCardThumbUiCtrl partsCardThumbUiCtrl = _partsCardThumbUiList[index].GetComponent<InventoryPartsCardThumbUiCtrl>();

			if(partsCardThumbUiCtrl.IsActive())
			{
				partsCardThumbUiCtrl.UpdateUiByInfoRotation(_currentInfoRotation);
			}
		}
	}

	protected override void InitForTest()
	{
		base.InitForTest();

		// Replaces the list request with a local reply of thirty cards, six identical groups of
		// five, then runs the normal init and activation with no ui data.
		ClCvEventMgr.HandleReqPartsCardListEvent = (EventArgs eventArgs)=>
		{
			List<PartsCardDataCv> partsCardDataCvList = new List<PartsCardDataCv>();

			partsCardDataCvList.Add(new PartsCardDataCv(1, 20000001, false, 1));
			partsCardDataCvList.Add(new PartsCardDataCv(2, 20000002, false, 2));
			partsCardDataCvList.Add(new PartsCardDataCv(3, 20000003, false, 3));
			partsCardDataCvList.Add(new PartsCardDataCv(4, 20000001, false, 1));
			partsCardDataCvList.Add(new PartsCardDataCv(5, 20000002, false, 2));

			partsCardDataCvList.Add(new PartsCardDataCv(1, 20000001, false, 1));
			partsCardDataCvList.Add(new PartsCardDataCv(2, 20000002, false, 2));
			partsCardDataCvList.Add(new PartsCardDataCv(3, 20000003, false, 3));
			partsCardDataCvList.Add(new PartsCardDataCv(4, 20000001, false, 1));
			partsCardDataCvList.Add(new PartsCardDataCv(5, 20000002, false, 2));

			partsCardDataCvList.Add(new PartsCardDataCv(1, 20000001, false, 1));
			partsCardDataCvList.Add(new PartsCardDataCv(2, 20000002, false, 2));
			partsCardDataCvList.Add(new PartsCardDataCv(3, 20000003, false, 3));
			partsCardDataCvList.Add(new PartsCardDataCv(4, 20000001, false, 1));
			partsCardDataCvList.Add(new PartsCardDataCv(5, 20000002, false, 2));

			partsCardDataCvList.Add(new PartsCardDataCv(1, 20000001, false, 1));
			partsCardDataCvList.Add(new PartsCardDataCv(2, 20000002, false, 2));
			partsCardDataCvList.Add(new PartsCardDataCv(3, 20000003, false, 3));
			partsCardDataCvList.Add(new PartsCardDataCv(4, 20000001, false, 1));
			partsCardDataCvList.Add(new PartsCardDataCv(5, 20000002, false, 2));

			partsCardDataCvList.Add(new PartsCardDataCv(1, 20000001, false, 1));
			partsCardDataCvList.Add(new PartsCardDataCv(2, 20000002, false, 2));
			partsCardDataCvList.Add(new PartsCardDataCv(3, 20000003, false, 3));
			partsCardDataCvList.Add(new PartsCardDataCv(4, 20000001, false, 1));
			partsCardDataCvList.Add(new PartsCardDataCv(5, 20000002, false, 2));

			partsCardDataCvList.Add(new PartsCardDataCv(1, 20000001, false, 1));
			partsCardDataCvList.Add(new PartsCardDataCv(2, 20000002, false, 2));
			partsCardDataCvList.Add(new PartsCardDataCv(3, 20000003, false, 3));
			partsCardDataCvList.Add(new PartsCardDataCv(4, 20000001, false, 1));
			partsCardDataCvList.Add(new PartsCardDataCv(5, 20000002, false, 2));

			ClCvEventMgr.SendResPartsCardListEvent(new ClCvEventMgr.ResPartsCardListEventArgs(partsCardDataCvList));
		};

		Init();
		ActivateAndUpdateAfterMove(null);
	}
}
