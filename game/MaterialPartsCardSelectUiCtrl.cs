/*
 * Lets the player pick material parts cards for training a base card. Entering via
 * ActivateAndUpdateAfterMove stores the screen data, presets the sort tab from the target category
 * and requests the card list. The reply, HandleResPartsCardListEvent, rebuilds the view. Picks are
 * kept as positions into the sorted list and its item objects, and their order gives each pick its
 * displayed number. Check events from thumbnails edit the picks, and the totals label shows summed
 * cost, experience and energy. Confirm, cancel, back and escape each return to the owner's
 * training view, and only confirm hands over the picked cards.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class MaterialPartsCardSelectUiCtrl : InventoryBaseUiCtrl
{
	public UILabel _cardCountLb;

	public GameObject _draggablePanel;

	public PrefabLoader _cardItemUiPl;

	public SortUiCtrl _sortUiCtrl;

	public UILabel _selectedCountLb;

	public UILabel _requiredMoneyLb;

	public UILabel _sumExpLb;

	public UILabel _reqEnergyLb;

	private MaterialPartsCardSelectUiData _uiData;

	/// <summary>
	/// Positions into _partsCardDataCvList and _cardItemListUi, in the order the cards were picked.
	/// They are only valid until the list is re-sorted or replaced.
	/// </summary>
	private List<int> _selectedMaterialPartsCardIndexList = new List<int>();

	protected List<GameObject> _cardItemListUi = new List<GameObject>();

	protected List<PartsCardDataCv> _partsCardDataCvList = new List<PartsCardDataCv>();

	private void Awake()
	{
		AwakeUi(UiId.KaizinCardTrainingScene_SelectMatUi);
	}

	/// <summary>
	/// The order of the entries sets the sort tab indexes used by
	/// ChangePartsCategoryToSortMethodIndex: 0 acquire time, 1 offense, 2 defense, 3 the Bc entry,
	/// 4 category. The method name string is the callback the sort UI calls on a tab choice.
	/// </summary>
	public override void Init(IUiInitData initData = null)
	{
		base.Init(initData);
		List<ButtonContentsUiData> list = new List<ButtonContentsUiData>();
		list.Add(new PartsCardContentsUiData(PartsCardSortMethod.AcquireTime, "sort_kaizin_card_by_acquire_time"));
		list.Add(new PartsCardContentsUiData(PartsCardSortMethod.Offense, "sort_kaizin_card_by_offense_first"));
		list.Add(new PartsCardContentsUiData(PartsCardSortMethod.Defense, "sort_kaizin_card_by_defense_first"));
		list.Add(new PartsCardContentsUiData(PartsCardSortMethod.Bc, "sort_kaizin_card_by_bc_first"));
		list.Add(new PartsCardContentsUiData(PartsCardSortMethod.Category, "sort_kaizin_card_by_category_first"));
		_sortUiCtrl.Init(new SortUiInitData(list, "HandleClickContentsUiEvent"));
	}

	public override void Uninit()
	{
		foreach (GameObject item in _cardItemListUi)
		{
			item.GetComponent<UiCtrl>().Uninit();
		}
		base.Uninit();
	}

	/// <summary>
	/// The handlers are assigned, not added, so they replace any handler another screen set before.
	/// </summary>
	protected override void InitEventHandler()
	{
		base.InitEventHandler();
		CvEventMgr.HandleReqSetCheckedMaterialEvent = HandleSetCheckedMaterialEvent;
		CvEventMgr.HandleClickBackBtEvent = HandleClickBackBtEvent;
	}

	/// <summary>
	/// The totals are drawn before the card list arrives, from whatever picks remain. The real
	/// refresh comes when the list reply reaches HandleResPartsCardListEvent.
	/// </summary>
	public override void ActivateAndUpdateAfterMove(IUiData uiData)
	{
		base.ActivateAndUpdateAfterMove(uiData);
		_uiData = uiData as MaterialPartsCardSelectUiData;
		UpdateTrainingInfoUi();
		int indexBySortMethod = ChangePartsCategoryToSortMethodIndex(_uiData._targetTrainingPartsCategory);
		_sortUiCtrl.ActivateAndUpdateUi(indexBySortMethod);
		ClCvEventMgr.SendReqPartsCardListEvent(HandleResPartsCardListEvent);
	}

	/// <summary>
	/// The bottom menu is hidden while this screen is active and shown again in Deactivate.
	/// </summary>
	public override void Activate()
	{
		base.Activate();
		CvEventMgr.SendSetActiveBottomMenuUiEvent(new CvEventMgr.SetActiveBottomMenuUiEventArgs(false));
	}

	public override void Deactivate()
	{
		_sortUiCtrl.Deactivate();
		foreach (GameObject item in _cardItemListUi)
		{
			item.GetComponent<UiCtrl>().Deactivate();
		}
		CvEventMgr.SendSetActiveBottomMenuUiEvent(new CvEventMgr.SetActiveBottomMenuUiEventArgs(true));
		base.Deactivate();
	}

	/// <summary>
	/// Called with a new list when the server reply arrives, or with null to only re-sort the
	/// current list. The null case needs the picks kept by card number.
	/// </summary>
	public virtual void UpdateUi(List<PartsCardDataCv> cardDataCvList = null)
	{
		// Card numbers are read before the list is replaced or re-sorted, because the stored
		// positions refer to the old order.
		List<long> pickedNoList = null;
		if (cardDataCvList == null)
		{
			pickedNoList = new List<long>();
			foreach (int pickedIndex in _selectedMaterialPartsCardIndexList)
			{
				pickedNoList.Add(_partsCardDataCvList[pickedIndex]._no);
			}
		}
		if (cardDataCvList != null)
		{
			_partsCardDataCvList.Clear();
			_partsCardDataCvList.AddRange(cardDataCvList);
		}
		ButtonContentsUiData selectedContentsUiData = _sortUiCtrl.GetSelectedContentsUiData();
		if (selectedContentsUiData != null)
		{
			PartsCardContentsUiData partsCardContentsUiData = selectedContentsUiData as PartsCardContentsUiData;
			Sort(partsCardContentsUiData._partsCardSortMethod);
		}
		// Each item object is re-initialised on every refresh, before the thumbnails are filled.
		_cardItemUiPl.GetGoList(_partsCardDataCvList.Count, _cardItemListUi);
		foreach (GameObject cardItemUi in _cardItemListUi)
		{
			cardItemUi.GetComponent<UiCtrl>().Init();
		}
		UpdatePartsCardThumbUiList();
		int count = _partsCardDataCvList.Count;
		if ((bool)_cardCountLb)
		{
			_cardCountLb.text = CapDbMgr.GetCap("string_slash_string_no_space", count, 60);
		}
		_draggablePanel.GetComponent<UIDraggablePanel>().ResetPosition();
		UpdateInfoRotation();
		// Picks are rebuilt by card number, from the current picks after a re-sort or else from the
		// owner's selection, because sorting may have moved the old positions.
		_selectedMaterialPartsCardIndexList.Clear();
		// pickedNoList is non-null only when no new list was passed in. A picked card missing from
		// the current list is dropped silently.
		if (pickedNoList != null)
		{
			foreach (long pickedNo in pickedNoList)
			{
				int newIndex = _partsCardDataCvList.FindIndex((PartsCardDataCv tempCv) => tempCv._no == pickedNo);
				if (newIndex != -1)
				{
					_selectedMaterialPartsCardIndexList.Add(newIndex);
					_cardItemListUi[newIndex].GetComponent<MaterialPartsCardStatThumbUiCtrl>().isChecked = true;
				}
			}
		}
		else if (_partsCardDataCvList != null)
		{
			// With a new list, the owner decides which cards start as picked. Nothing is picked
			// while _uiData is unset.
			for (int i = 0; i < _partsCardDataCvList.Count; i++)
			{
				PartsCardDataCv partsCardDataCv = _partsCardDataCvList[i];
				if (_uiData != null && _uiData._ownedUiCtrl.IsSelectedMaterialPartsCard(partsCardDataCv._no))
				{
					_selectedMaterialPartsCardIndexList.Add(i);
					GameObject gameObject = _cardItemListUi[i];
					MaterialPartsCardStatThumbUiCtrl component = gameObject.GetComponent<MaterialPartsCardStatThumbUiCtrl>();
					component.isChecked = true;
				}
			}
		}
		UpdateMaterialPartsCardItemUiSelectedNo();
		if (_uiData != null)
		{
			UpdateTrainingInfoUi();
		}
	}

	/// <summary>
	/// Item objects past the card count are deactivated. Cards whose category differs from the
	/// target category are drawn as not selectable, and their thumbnails then ignore clicks.
	/// </summary>
	public void UpdatePartsCardThumbUiList()
	{
		for (int i = 0; i < _cardItemListUi.Count; i++)
		{
			GameObject gameObject = _cardItemListUi[i];
			MaterialPartsCardStatThumbUiCtrl component = gameObject.GetComponent<MaterialPartsCardStatThumbUiCtrl>();
			if (i < _partsCardDataCvList.Count)
			{
				PartsCardDataCv partsCardDataCv = _partsCardDataCvList[i];
				PartsCardDataDb partsCardDataDb = PartsCardDbMgr.Instance.GetPartsCardDataDb(partsCardDataCv._id);
				PartsCategory partsCategory = PartsCardDbMgr.GetPartsCategory(partsCardDataDb.partsCategory);
				bool isUnableSelect = false;
				if (_uiData._targetTrainingPartsCategory != partsCategory)
				{
					isUnableSelect = true;
				}
				component.ActivateAndUpdateUi(i, partsCardDataCv, isUnableSelect);
			}
			else
			{
				component.Deactivate();
			}
		}
	}

	public override void Reset()
	{
		base.Reset();
		_selectedMaterialPartsCardIndexList.Clear();
		_partsCardDataCvList.Clear();
	}

	/// <summary>
	/// Resets the scroll position, then re-sorts and redraws the current list while keeping the
	/// picks.
	/// </summary>
	private void KaizinTypeFilterUi_SelectTypeCb()
	{
		_draggablePanel.GetComponent<UIDraggablePanel>().ResetPosition();
		UpdateUi();
	}

	private void Sort(PartsCardSortMethod partsCardSortMethod)
	{
		switch (partsCardSortMethod)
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
	/// Maps the target category to a sort tab index from Init's list: Weapon to 1 (offense), Armor
	/// to 2 (defense), Accessory to 3. Any other category maps to 0 (acquire time), so for example
	/// a Weapon training opens on the offense sort.
	/// </summary>
	private int ChangePartsCategoryToSortMethodIndex(PartsCategory category)
	{
		int result = 0;
		switch (category)
		{
		case PartsCategory.Weapon:
			result = 1;
			break;
		case PartsCategory.Armor:
			result = 2;
			break;
		case PartsCategory.Accessory:
			result = 3;
			break;
		default:
			result = 0;
			break;
		}
		return result;
	}

	/// <summary>
	/// Receives the card list reply and replaces the shown list with it.
	/// </summary>
	protected void HandleResPartsCardListEvent(EventArgs eventArgs)
	{
		ClCvEventMgr.ResPartsCardListEventArgs resPartsCardListEventArgs = eventArgs as ClCvEventMgr.ResPartsCardListEventArgs;
		UpdateUi(resPartsCardListEventArgs._partsCardEquipDataCvList);
	}

	private void HandleClickBackBtEvent(EventArgs eventArgs)
	{
		_uiData._ownedUiCtrl.MoveToTrainingUi();
	}

	/// <summary>
	/// Triggered by the sort UI on a tab choice. It re-sorts the current list and keeps the picks.
	/// </summary>
	public void HandleClickContentsUiEvent()
	{
		UpdateUi();
	}

	/// <summary>
	/// Two display modes; each caption is looked up once and indexed by _currentInfoRotation.
	/// </summary>
	protected override void InitInfoRotation()
	{
		_maxInfoRotationCount = 2;
		_infoCategoryLbCapIdList.Add(CapDbMgr.GetCap("inven_info_rotation_default"));
		_infoCategoryLbCapIdList.Add(CapDbMgr.GetCap("inven_info_rotation_atk_def"));
		_currentInfoRotation = 0;
	}

	/// <summary>
	/// Only thumbnails that are currently active are updated to the current display mode.
	/// </summary>
	protected override void UpdateInfoRotation()
	{
		_infoRotatorBt._infoCategoryLb.text = _infoCategoryLbCapIdList[_currentInfoRotation];
		for (int i = 0; i < _cardItemListUi.Count; i++)
		{
			PartsCardStatThumbUiCtrl component = _cardItemListUi[i].GetComponent<PartsCardStatThumbUiCtrl>();
			if (component.IsActive())
			{
				component.UpdateUiByInfoRotation(_currentInfoRotation);
			}
		}
	}

	protected override void HandleEscapeKeyEvent()
	{
		base.HandleEscapeKeyEvent();
		_uiData._ownedUiCtrl.MoveToTrainingUi();
	}

	/// <summary>
	/// Linear scan over the picks, comparing card numbers through each picked thumbnail's card
	/// data.
	/// </summary>
	public bool IsSelectedMaterialPartsCard(long partsCardNo)
	{
		bool result = false;
		foreach (int selectedMaterialPartsCardIndex in _selectedMaterialPartsCardIndexList)
		{
			GameObject gameObject = _cardItemListUi[selectedMaterialPartsCardIndex];
			PartsCardStatThumbUiCtrl component = gameObject.GetComponent<PartsCardStatThumbUiCtrl>();
			if (component._partsCardDataCv._no == partsCardNo)
			{
				result = true;
				break;
			}
		}
		return result;
	}

	/// <summary>
	/// Numbers follow pick order, starting at 1. For picks [4, 7, 2], items 4, 7 and 2 show 1, 2
	/// and 3.
	/// </summary>
	private void UpdateMaterialPartsCardItemUiSelectedNo()
	{
		for (int i = 0; i < _selectedMaterialPartsCardIndexList.Count; i++)
		{
			int selectedNo = i + 1;
			int index = _selectedMaterialPartsCardIndexList[i];
			GameObject gameObject = _cardItemListUi[index];
			gameObject.GetComponent<MaterialPartsCardStatThumbUiCtrl>().UpdateSelectedNo(selectedNo);
		}
	}

	/// <summary>
	/// Sums sell price as the required money, plus training experience and training energy, over
	/// the picked cards. Each card is read from its thumbnail's data. The experience sum is then
	/// passed through the base card's GetTrainingExpBySupporter, so _uiData and its base card must
	/// be set.
	/// </summary>
	private void UpdateTrainingInfoUi()
	{
		_selectedCountLb.text = _selectedMaterialPartsCardIndexList.Count.ToString();
		int num = 0;
		int num2 = 0;
		int num3 = 0;
		foreach (int selectedMaterialPartsCardIndex in _selectedMaterialPartsCardIndexList)
		{
			GameObject gameObject = _cardItemListUi[selectedMaterialPartsCardIndex];
			PartsCardStatThumbUiCtrl component = gameObject.GetComponent<PartsCardStatThumbUiCtrl>();
			PartsCardDataDb partsCardDataDb = PartsCardDbMgr.Instance.GetPartsCardDataDb(component._partsCardDataCv._id);
			num2 += partsCardDataDb.trainingExp;
			num += partsCardDataDb.sellPrice;
			num3 += partsCardDataDb.trainingEnergy;
		}
		num2 = _uiData._baseKaizinCardDataCv.GetTrainingExpBySupporter(num2);
		_requiredMoneyLb.text = num.ToString();
		_sumExpLb.text = num2.ToString();
		_reqEnergyLb.text = num3.ToString();
	}

	/// <summary>
	/// Gathers the picked cards in pick order and hands them to the owner when returning to the
	/// training view.
	/// </summary>
	public void HandleClickEndSelectBt()
	{
		List<PartsCardDataCv> list = new List<PartsCardDataCv>();
		foreach (int selectedMaterialPartsCardIndex in _selectedMaterialPartsCardIndexList)
		{
			GameObject gameObject = _cardItemListUi[selectedMaterialPartsCardIndex];
			PartsCardStatThumbUiCtrl component = gameObject.GetComponent<PartsCardStatThumbUiCtrl>();
			list.Add(component._partsCardDataCv);
		}
		_uiData._ownedUiCtrl.MoveToTrainingUi(list);
	}

	/// <summary>
	/// Returns without passing a list, unlike the confirm button.
	/// </summary>
	public void HandleClickCancelSelectBt()
	{
		_uiData._ownedUiCtrl.MoveToTrainingUi();
	}

	/// <summary>
	/// Handles a thumbnail's check toggle. Checking appends its index, so it gets the next number;
	/// unchecking removes it, and later picks move down. For example, with picks [4, 7, 2],
	/// unchecking 7 leaves [4, 2], numbered 1 and 2.
	/// </summary>
	private void HandleSetCheckedMaterialEvent(EventArgs eventArgs)
	{
		CvEventMgr.SetReqCheckedMaterialEventArgs setReqCheckedMaterialEventArgs = eventArgs as CvEventMgr.SetReqCheckedMaterialEventArgs;
		if (setReqCheckedMaterialEventArgs._isChecked)
		{
			// Past MaxMaterialCount the pick is refused, a popup is queued and the thumb's own
			// checked flag is turned back off.
			if (_selectedMaterialPartsCardIndexList.Count < ClientLogicConst._data.MaxMaterialCount)
			{
				_selectedMaterialPartsCardIndexList.Add(setReqCheckedMaterialEventArgs._index);
			}
			else
			{
				_cardItemListUi[setReqCheckedMaterialEventArgs._index].GetComponent<MaterialPartsCardStatThumbUiCtrl>().isChecked = false;
				string capId = CapDbMgr.GetCap("material_cards_are_full");
				ClientViewFunc.ActivateQueuedSimpleMsgPopUpUi(capId);
			}
		}
		else
		{
			int num = _selectedMaterialPartsCardIndexList.FindIndex((int tempIndex) => tempIndex == setReqCheckedMaterialEventArgs._index);
			if (num != -1)
			{
				_selectedMaterialPartsCardIndexList.RemoveAt(num);
			}
			else
			{
				string capId2 = CapDbMgr.GetCap("material_cards_are_full");
				ClientViewFunc.ActivateQueuedSimpleMsgPopUpUi(capId2);
			}
		}
		// Every badge is cleared before renumbering, so a removed pick loses its number and tint.
		foreach (GameObject cardItemUi in _cardItemListUi)
		{
			MaterialPartsCardStatThumbUiCtrl component = cardItemUi.GetComponent<MaterialPartsCardStatThumbUiCtrl>();
			component.ResetSelectedNo();
		}
		UpdateMaterialPartsCardItemUiSelectedNo();
		UpdateTrainingInfoUi();
	}

	protected override void InitForTest()
	{
		base.InitForTest();
	}
}
