/*
 * Base for paged card selection panels. It keeps the card list, sorts it by the method chosen in
 * the sort control, then moves cards tied to the running scene event to the front before
 * subclasses fill the thumbnail slots. UpdateUi is the single refresh path: list responses, sort
 * clicks, the filter callback and the page buttons all end there. Item objects come from a prefab
 * loader, and they are deactivated and uninitialised along with the panel.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public abstract class KaizinCardSelectUiCtrl : InventoryBaseUiCtrl 
{
	public GameObject _draggablePanel;
	public PrefabLoader _kaizinCardItemUiPl;

	public SortUiCtrl _sortUiCtrl;	

	public UILabel _pageLb;
	
	public int _maxSlotCount = 48;

	/// <summary>
	/// Zero-based current page; it stays -1 until ActivateAndUpdateAfterMove sets it to 0.
	/// </summary>
	protected int _curPage = -1;
	/// <summary>
	/// Last valid zero-based page index, recomputed by each UpdateUi.
	/// </summary>
	int _maxPage = -1;

	protected List<GameObject> _kaizinCardItemListUi = new List<GameObject>();
	protected List<KaizinCardDataCv> _kaizinCardDataCvList = new List<KaizinCardDataCv>();
	protected List<KeyValuePair<KaizinCardSortMethod, string>> _kaizinCardSortMethodCapIdList = new List<KeyValuePair<KaizinCardSortMethod, string>>();

	public override void Init(IUiInitData initData = null)
	{
		base.Init(initData);
	}

	public override void Uninit()
	{
		foreach(GameObject kaizinCardItemUi in _kaizinCardItemListUi) {
			kaizinCardItemUi.GetComponent<UiCtrl>().Uninit();
		}
		base.Uninit();
	}

	public override void ActivateAndUpdateAfterMove(IUiData uiData)
	{
		base.ActivateAndUpdateAfterMove(uiData);
		
		// Each arrival through a UI move starts on the first page. The sort control is activated
		// here so that UpdateUi can read its selected entry.
		_curPage = 0;
		_sortUiCtrl.ActivateAndUpdateUi(0);
	}

	public override void Activate()
	{
		base.Activate();
	}
	
	public override void Deactivate()
	{
		// The sort control and every pooled item are shut down before the base, so none stays
		// visible after the panel closes.
		_sortUiCtrl.Deactivate();
		
		foreach (GameObject kaizinCardItemUi in _kaizinCardItemListUi) {
			kaizinCardItemUi.GetComponent<UiCtrl>().Deactivate();
		}
		base.Deactivate();
	}

	/// <summary>
	/// Works on a snapshot, because the field is cleared and rebuilt in place. While a scene event
	/// runs, cards whose _id is in its indicator id list go first in their current order, then the
	/// rest follow. For example, [A(id 5), B(id 7), C(id 5)] with ids [5] becomes [A, C, B]. With
	/// no running event, the snapshot is restored unchanged.
	/// </summary>
	void SetKaizinCardDataCvList()
	{
		List<KaizinCardDataCv> tempKaizinCardDataCvList = new List<KaizinCardDataCv>();
		tempKaizinCardDataCvList.AddRange(_kaizinCardDataCvList);
		_kaizinCardDataCvList.Clear();

		SceneEventUiNewCtrl sceneEventUiCtrl = GetSceneEventUiCtrl();

		bool existDoingEvent = false;
		if( sceneEventUiCtrl != null && sceneEventUiCtrl.IsDoingSceneEvent(true) ) {
			RbSceneEvent rbSceneEvent = sceneEventUiCtrl._cmdExecuteUiCtrl.GetCurrrentSceneEvent();;
			if (rbSceneEvent != null) {
				existDoingEvent = true;
				// 진행중인 sceneEvent가 있다면 해당 sceneEvent에 할당된 카이진 카드 리스트를 가장 위로 올려준다.
				foreach( KaizinCardDataCv kaizinCardDataCv in tempKaizinCardDataCvList) {
					foreach( int thumbUiIndicatorItemId in rbSceneEvent.thumbUiIndicatorItemIdList ) {
						if( thumbUiIndicatorItemId == kaizinCardDataCv._id ) {
							_kaizinCardDataCvList.Add(kaizinCardDataCv);
							break;
						}
					}
				}
				
				foreach( KaizinCardDataCv kaizinCardDataCv in tempKaizinCardDataCvList) {
					// Contains skips cards already promoted above, so they are not added twice.
					if(_kaizinCardDataCvList.Contains(kaizinCardDataCv) == false) {
						_kaizinCardDataCvList.Add(kaizinCardDataCv);
					}
				}
			}
		}

		if( existDoingEvent == false ) {
			_kaizinCardDataCvList.AddRange(tempKaizinCardDataCvList);
		}
	}

	/// <summary>
	/// A null argument keeps the current list, so the call only re-sorts, reorders and redraws it.
	/// </summary>
	public virtual void UpdateUi(List<KaizinCardDataCv> kaizinCardDataCvList = null)
	{
		if( kaizinCardDataCvList != null ) {
			_kaizinCardDataCvList.Clear();
			_kaizinCardDataCvList.AddRange(kaizinCardDataCvList);
		}

		int kaizinCardDataCvListCount = _kaizinCardDataCvList.Count;
		
		ButtonContentsUiData selectedButtonContentsUiData = _sortUiCtrl.GetSelectedContentsUiData();
		if( selectedButtonContentsUiData != null ) {
			KaizinCardContentsUiData kaizinCardContentsUiData = selectedButtonContentsUiData as KaizinCardContentsUiData;
			Sort(kaizinCardContentsUiData._kaizinCardSortMethod);
		}

		// This runs after Sort, so cards tied to the running scene event stay at the top whatever
		// sort is chosen.
		SetKaizinCardDataCvList();

		_kaizinCardItemUiPl.GetGoList(_maxSlotCount, _kaizinCardItemListUi);

		UpdateKaizinCardThumbUiList(kaizinCardDataCvListCount);

		// Integer division gives the last page index. For example, 100 cards with 48 slots give 99
		// / 48 = 2, which is three pages. An empty list gives -1 / 48, which truncates to 0, so
		// the label reads page 1 of 1.
		_maxPage = (kaizinCardDataCvListCount - 1) / (_maxSlotCount) ;
		
		if( _pageLb != null ) {
			_pageLb.text = CapDbMgr.GetCap("string_slash_string", _curPage + 1, _maxPage + 1);
		}

		_draggablePanel.GetComponent<UIDraggablePanel>().ResetPosition();
		
		UpdateInfoRotation();
	}

	public override void Reset()
	{
		base.Reset();

		_kaizinCardDataCvList.Clear();
	}

	/// <summary>
	/// Builds one button entry per sort method, in list order. It names HandleClickContentsUiEvent
	/// as the click handler by string, so this string has to follow that method's name.
	/// </summary>
	protected void InitSortUi(List<KaizinCardSortMethod> sortMethodList)
	{
		List<ButtonContentsUiData> buttonContentsUiDataList = new List<ButtonContentsUiData>();
		foreach( KaizinCardSortMethod kaizinCardSortMethod in sortMethodList) {
			buttonContentsUiDataList.Add(GetKaizinCardContentsUiData(kaizinCardSortMethod));
		}
		_sortUiCtrl.Init(new SortUiInitData(buttonContentsUiDataList, "HandleClickContentsUiEvent"));
	}
	
	/// <summary>
	/// Maps a sort method to its caption id; a method with no case here keeps an empty caption id.
	/// </summary>
	KaizinCardContentsUiData GetKaizinCardContentsUiData(KaizinCardSortMethod kaizinCardSortMethod)
	{
		string cap = string.Empty; 
		switch(kaizinCardSortMethod) {
		case KaizinCardSortMethod.LvDesOrder:
			cap = "sort_kaizin_card_by_lv_des";
			break;
		case KaizinCardSortMethod.LvAscOrder:
			cap = "sort_kaizin_card_by_lv_asc";
			break;
		case KaizinCardSortMethod.KaizinType:				
			cap = "sort_kaizin_card_by_kaizin_type";
			break;
		case KaizinCardSortMethod.RarityDesOrder:		
			cap = "sort_kaizin_card_by_rarity_des";
			break;
		case KaizinCardSortMethod.RarityAscOrder:		
			cap = "sort_kaizin_card_by_rarity_asc";
			break;
		case KaizinCardSortMethod.OffenseDesOrder:
			cap = "sort_kaizin_card_by_offense_des";
			break;
		case KaizinCardSortMethod.GutsAscOrder:
			cap = "sort_kaizin_card_by_guts_asc";
			break;
		case KaizinCardSortMethod.AcquireTime:
			cap = "sort_kaizin_card_by_acquire_time";
			break;
		default:
			break;
		}
		return new KaizinCardContentsUiData(kaizinCardSortMethod, cap);
	}

	void KaizinTypeFilterUi_SelectTypeCb()
	{
		_draggablePanel.GetComponent<UIDraggablePanel>().ResetPosition();
		// A copy is passed, since UpdateUi clears its own list before adding from the argument.
		UpdateUi(new List<KaizinCardDataCv>(_kaizinCardDataCvList));
	}

	string GetKaizinCardSortMethodCap(KaizinCardSortMethod kaizinCardSortMethod)
	{
		string cap = string.Empty;
		int pos = _kaizinCardSortMethodCapIdList.FindIndex(tempKvp => tempKvp.Key == kaizinCardSortMethod);
		if( pos != -1 ) {
			KeyValuePair<KaizinCardSortMethod, string> kvp = _kaizinCardSortMethodCapIdList[pos];
			cap = CapDbMgr.GetCap(kvp.Value);
		}
		return cap;
	}

	public virtual void Sort(KaizinCardSortMethod kaizinCardSortMethod)
	{
		// List.Sort is not stable, so cards that compare equal may swap order between refreshes. A
		// method without a case leaves the list as it is.
		switch(kaizinCardSortMethod) {
		case KaizinCardSortMethod.KaizinType:				// 카이진 타입 순으로 정렬
			_kaizinCardDataCvList.Sort(ClientViewFunc.CompareKaizinCardByKaizinType);
			break;
		case KaizinCardSortMethod.LvDesOrder:				// 레벨 내림차 순으로 정렬
			_kaizinCardDataCvList.Sort(ClientViewFunc.CompareKaizinCardByLvDesOrder);
			break;
		case KaizinCardSortMethod.LvAscOrder:				// 레벨 오름차 순으로 정렬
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
		case KaizinCardSortMethod.AcquireTime:
			_kaizinCardDataCvList.Sort(ClientViewFunc.CompareKaizinCardByAcquireTime);
			break;
		default:
			break;
		}
	}

	#region Handler

	/// <summary>
	/// Replaces the whole list with the card list carried by the response, then redraws.
	/// </summary>
	protected void HandleResKaizinCardListEvent(EventArgs eventArgs)
	{
		ClCvEventMgr.ResKaizinCardListEventArgs resKaizinCardListEventArgs = eventArgs as ClCvEventMgr.ResKaizinCardListEventArgs;
		UpdateUi(resKaizinCardListEventArgs._kaizinCardEquipDataCvList);
	}


	void HandleUpdateKaizinCardListUiEvent(object eventSender, EventArgs eventArgs)
	{
		// Resets the draggable panel on this object itself rather than _draggablePanel, then
		// redraws the current list.
		gameObject.GetComponent<UIDraggablePanel>().ResetPosition();
		UpdateUi();
	}

	#endregion

	#region On Click

	// sortBtnUiCtrl에 할당된 sortMethod에 따라 UpdateUi
	public void HandleClickContentsUiEvent()
	{
		UpdateUi();
	}

	public virtual void HandleClickPrevPageBt()
	{
		int prevPage = _curPage - 1;
		if( prevPage < 0 ) {
			prevPage = 0;
		}
		
		_curPage = prevPage;
		UpdateUi();
	}

	/// <summary>
	/// Moves forward one page, clamped at _maxPage; for example, with _maxPage 2, a click on page 2
	/// stays on page 2.
	/// </summary>
	public virtual void HandleClickNextPageBt()
	{
		int nextPage = _curPage + 1;
		if( nextPage > _maxPage ) {
			nextPage = _maxPage;
		}
		
		_curPage = nextPage;
		UpdateUi();
	}
	#endregion

	#region for info rotation

	protected override void InitInfoRotation()
	{
		// Sets up two info views, indexed 0 and 1, whose caption texts are stored in this order
		// and chosen by _currentInfoRotation.
		_maxInfoRotationCount = 2;
		_infoCategoryLbCapIdList.Add(CapDbMgr.GetCap("inven_info_rotation_default"));
		_infoCategoryLbCapIdList.Add(CapDbMgr.GetCap("inven_info_rotation_atk_def"));

		_currentInfoRotation = 0;
	}

	protected override void UpdateInfoRotation()
	{
		_infoRotatorBt._infoCategoryLb.text = _infoCategoryLbCapIdList[_currentInfoRotation];

		// Only active thumbnails are updated. Each pooled item must carry an
		// AKaizinCardThumbUiCtrl component for this loop to work.
		for(int i = 0; i < _kaizinCardItemListUi.Count; ++i) {
			AKaizinCardThumbUiCtrl kaizinCardThumbUiCtrl = _kaizinCardItemListUi[i].GetComponent<AKaizinCardThumbUiCtrl>();
			if( kaizinCardThumbUiCtrl.IsActive() == true ) {
				kaizinCardThumbUiCtrl.UpdateUiByInfoRotation(_currentInfoRotation);
			}
		}
	}
	#endregion

	/// <summary>
	/// Subclasses fill the item slots here; the count passed in is taken at the start of UpdateUi.
	/// </summary>
	public abstract void UpdateKaizinCardThumbUiList(int kaizinCardDataCvCount);
}
