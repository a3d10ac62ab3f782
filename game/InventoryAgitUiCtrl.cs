/*
 * Shows the player's AgitDataCv list as a grid of thumbnails with a sort bar, a count label and an
 * info rotator. ActivateAndUpdateAfterMove selects the first sort entry and requests the list. The
 * response handler then stores, sorts and renders the list through UpdateUi. A thumbnail click,
 * routed through CvEventMgr, remembers that entry and queues a simple-info popup whose equip
 * button toggles equipment via ClCvEventMgr. Init must run before activation, because it builds
 * the sort entries that UpdateUi reads back.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class InventoryAgitUiCtrl : InventoryBaseUiCtrl
{
	public PrefabLoader			_agitThumbUiPl	= null;
	public SortUiCtrl			_sortUiCtrl		= null;
	public UILabel				_countLb		= null;

	/// <summary>
	/// Entry picked in the last thumbnail click. The popup's button callbacks read it, and Reset
	/// clears it.
	/// </summary>
	private AgitDataCv			_clickedAgitDataCv	= null;

	/// <summary>
	/// Thumbnail objects filled by _agitThumbUiPl. UpdateInfoRotation walks this list after each
	/// refresh.
	/// </summary>
	private List<GameObject> 	_agitThumbUiList	= new List<GameObject>();
	/// <summary>
	/// Own copy of the last received list, kept so that a sort change can re-render without a new
	/// request.
	/// </summary>
	private List<AgitDataCv> 	_agitDataCvList		= new List<AgitDataCv>();

	public override void Init (IUiInitData initData = null)
	{
		base.Init (initData);

		List<ButtonContentsUiData> contentsUiDataList = new List<ButtonContentsUiData>();
		// This is the only sort entry, so selecting index 0 on activation always means
		// acquire-time order.
		contentsUiDataList.Add(new AgitContentsUiData(AgitSortMethod.AcquireTime, CapDbKey.sort_kaizin_card_by_acquire_time));
		// The string matches the name of HandleClickContentsUiEvent below, which re-sorts the
		// stored list.
		_sortUiCtrl.Init(new SortUiInitData(contentsUiDataList, "HandleClickContentsUiEvent"));
	}

	protected override void InitEventHandler ()
	{
		base.InitEventHandler ();

		// Assigning replaces whatever handler the static hook held, so agit thumbnail clicks reach
		// this screen.
		CvEventMgr.HandleClickAgitThumbUiEvent = HandleClickAgitThumbUiEvent;
	}

	public override void ActivateAndUpdateAfterMove (IUiData uiData)
	{
		base.ActivateAndUpdateAfterMove(uiData);

		// Resets the sort bar to its first entry before the list arrives, so the reply is sorted
		// by that entry.
		_sortUiCtrl.ActivateAndUpdateUi(0);
		// The reply arrives in HandleResAgitListEvent, which passes the new list to UpdateUi.
		ClCvEventMgr.SendReqAgitListEvent(HandleResAgitListEvent, null);
	}

	public override void Deactivate ()
	{
		_sortUiCtrl.Deactivate();

		base.Deactivate ();
	}

	public void UpdateUi (List<AgitDataCv> agitDataCvList = null)
	{
		// Null keeps the stored list, as when a sort entry is picked. A non-null list replaces it
		// wholesale, so an empty list clears the grid.
		if (agitDataCvList != null)
		{
			_agitDataCvList.Clear();
			_agitDataCvList.AddRange(agitDataCvList);
		}

		ButtonContentsUiData selectedContentsUiData = _sortUiCtrl.GetSelectedContentsUiData();
		if (selectedContentsUiData != null)
		{
			AgitContentsUiData agitContentsUiData = selectedContentsUiData as AgitContentsUiData;
			// Sorts the stored list in place. With no selected entry, the stored order is kept.
			Sort(agitContentsUiData._agitSortMethod);
		}

		// Objects past the entry count are deactivated below. For example, with 30 entries and 32
		// objects, indexes 0–29 show and 30–31 hide.
		_agitThumbUiPl.GetGoList(_agitDataCvList.Count, _agitThumbUiList);

		for (int i = 0; i < _agitThumbUiList.Count; i++)
		{
			InventoryAgitThumbUiCtrl inventoryAgitThumbUiCtrl = _agitThumbUiList[i].GetComponent<InventoryAgitThumbUiCtrl>();

			if (i < _agitDataCvList.Count)
			{
				AgitDataCv agitDataCv = _agitDataCvList[i];
				// Init runs before every fill, since the same object may already have shown a
				// different entry.
				inventoryAgitThumbUiCtrl.Init();
				inventoryAgitThumbUiCtrl.ActivateAndUpdateUi(agitDataCv);
			}
			else
			{
				inventoryAgitThumbUiCtrl.Deactivate();
			}
		}

		// 「currentNum/finalNum」の表示
		_countLb.text = CapDbMgr.GetCap(CapDbKey.string_slash_string_no_space, _agitDataCvList.Count, 60);

		// Reapplies the current rotation view to the freshly filled thumbnails.
		UpdateInfoRotation();
	}

	public override void Reset ()
	{
		base.Reset ();

		// Forgets the clicked entry together with the base state.
		_clickedAgitDataCv	= null;
	}

	private void Sort (AgitSortMethod agitSortMethod)
	{
		switch (agitSortMethod)
		{
		case AgitSortMethod.AcquireTime:
			// List.Sort is not stable, so entries that compare equal may change places between
			// refreshes.
			_agitDataCvList.Sort(ClientViewFunc.CompareAgitByAcquireTime);
			break;
		}
	}

	protected void HandleResAgitListEvent (EventArgs eventArgs)
	{
		// Assumes the reply is a ResAgitListEventArgs. UpdateUi copies its list into
		// _agitDataCvList.
		ClCvEventMgr.ResAgitListEventArgs resAgitListEventArgs = eventArgs as ClCvEventMgr.ResAgitListEventArgs;

		UpdateUi(resAgitListEventArgs._agitDataCvList);
	}

	private void HandleClickAgitThumbUiEvent (EventArgs eventArgs)
	{
		CvEventMgr.ClickAgitThumbUiEventArgs clickAgitThumbUiEventArgs = eventArgs as CvEventMgr.ClickAgitThumbUiEventArgs;

		// クリックしたアジトを記憶
		_clickedAgitDataCv = clickAgitThumbUiEventArgs._agitDataCv;

		// ボタン
		List<BtData> btDataList = new List<BtData>();

		// 装備ボタン
		BtData eqipBtData = new BtData("inven_popup_bt_equip", ClickEquipBtCb, !_clickedAgitDataCv._isEquipped);
		// The third argument is false when the clicked agit is already equipped. ClickEquipBtCb
		// itself handles both states.
		btDataList.Add(eqipBtData);

		// 閉じるボタン
		btDataList.Add(new BtData("close"));

		// The popup shows the remembered entry, so the popup and its button callback refer to the
		// same object.
		PopUpUiData popUpUiData = new AgitSimpleInfoUiData(UiId.PopUpUi_AgitSimpleInfoUi, _clickedAgitDataCv, btDataList);
		CvEventMgr.SendActivateQueuedPopUpUiEvent(new CvEventMgr.ActivateQueuedPopUpUiEventArgs(popUpUiData));
	}

	public void HandleClickContentsUiEvent ()
	{
		// Re-sorts and re-renders the stored list with the newly selected entry, without sending a
		// new request.
		UpdateUi();
	}

	private void ClickEquipBtCb ()
	{
		// Toggles by the remembered object's flag at click time: an unequipped agit sends an equip
		// request, and an equipped one sends an unequip request, both by _id.
		if (!_clickedAgitDataCv._isEquipped)
		{
			ClCvEventMgr.SendEquipAgitEvent(new ClCvEventMgr.EquipAgitEventArgs(_clickedAgitDataCv._id));
		}
		else
		{
			ClCvEventMgr.SendUnequipAgitEvent(new ClCvEventMgr.UnequipAgitEventArgs(_clickedAgitDataCv._id));
		}
	}

	private void ClickDetailInfoBtCb ()
	{
		PopUpUiData popUpUiData = new AgitDetailInfoUiData(UiId.PopUpUi_AgitDetailInfoUi, _clickedAgitDataCv);
		CvEventMgr.SendActivatePopUpEvent(new CvEventMgr.ActivatePopUpEventArgs(popUpUiData));
	}

	// 情報ローテーション用
	protected override void InitInfoRotation ()
	{
		// Agits have a single category, the default label at index 0.
		_maxInfoRotationCount = 1;
	
		// 情報ローテーションのカテゴリ初期値
		_infoCategoryLbCapIdList.Add(CapDbMgr.GetCap(CapDbKey.inven_info_rotation_default));

		_currentInfoRotation = 0;
	}

	protected override void UpdateInfoRotation ()
	{	
		// _currentInfoRotation indexes the label list, so it must stay below the number of labels
		// added in InitInfoRotation.
		_infoRotatorBt._infoCategoryLb.text = _infoCategoryLbCapIdList[_currentInfoRotation];

		for (int i = 0; i < _agitThumbUiList.Count; i++)
		{
			InventoryAgitThumbUiCtrl inventoryAgitThumbUiCtrl = _agitThumbUiList[i].GetComponent<InventoryAgitThumbUiCtrl>();
			
			// 情報 UI 非表示
			if (inventoryAgitThumbUiCtrl.IsActive())
			{
				// Every info overlay is hidden first, then the switch turns on only the one for
				// the current category. Case 0 leaves all of them hidden.
				inventoryAgitThumbUiCtrl.DeactivateInfoUi();

				// 切り替わった情報を表示
				switch (_currentInfoRotation)
				{
					// デフォルト
					case 0:
						break;

					// ユニットスロット数
					case 1:
						inventoryAgitThumbUiCtrl._unitSlotCountLb.gameObject.SetActive(true);
						break;
				}
			}
		}
	}
		
	protected override void InitForTest ()
	{
		base.InitForTest();
		
		// Test stub that answers a list request immediately with 30 agits alternating ids 1 and 2.
		// This lets the grid, sort and count label run without a real reply.
		ClCvEventMgr.HandleReqAgitListEvent = (EventArgs eventArgs) =>
		{
			List<AgitDataCv> agitDataCvList = new List<AgitDataCv>();
			agitDataCvList.Add(new AgitDataCv(1));
			agitDataCvList.Add(new AgitDataCv(2));
			agitDataCvList.Add(new AgitDataCv(1));
			agitDataCvList.Add(new AgitDataCv(2));
			agitDataCvList.Add(new AgitDataCv(1));
			agitDataCvList.Add(new AgitDataCv(2));
			agitDataCvList.Add(new AgitDataCv(1));
			agitDataCvList.Add(new AgitDataCv(2));
			agitDataCvList.Add(new AgitDataCv(1));
			agitDataCvList.Add(new AgitDataCv(2));
			agitDataCvList.Add(new AgitDataCv(1));
			agitDataCvList.Add(new AgitDataCv(2));
			agitDataCvList.Add(new AgitDataCv(1));
			agitDataCvList.Add(new AgitDataCv(2));
			agitDataCvList.Add(new AgitDataCv(1));
			agitDataCvList.Add(new AgitDataCv(2));
			agitDataCvList.Add(new AgitDataCv(1));
			agitDataCvList.Add(new AgitDataCv(2));
			agitDataCvList.Add(new AgitDataCv(2));
			agitDataCvList.Add(new AgitDataCv(1));
			agitDataCvList.Add(new AgitDataCv(1));
			agitDataCvList.Add(new AgitDataCv(2));
			agitDataCvList.Add(new AgitDataCv(1));
			agitDataCvList.Add(new AgitDataCv(2));
			agitDataCvList.Add(new AgitDataCv(1));
			agitDataCvList.Add(new AgitDataCv(2));
			agitDataCvList.Add(new AgitDataCv(1));
			agitDataCvList.Add(new AgitDataCv(2));
			agitDataCvList.Add(new AgitDataCv(2));
			agitDataCvList.Add(new AgitDataCv(1));

			ClCvEventMgr.SendResAgitListEvent(new ClCvEventMgr.ResAgitListEventArgs(agitDataCvList));
		};
		
		// 予め SortUiCtrl 内 InventoryContentsUiCtrl の ButtonCtrl の ButtonUiCtrl の
		// UIButton の StartsActive を True にしておく
		Init();
		// Runs the normal activation path, whose request now reaches the stub above.
		ActivateAndUpdateAfterMove(null);
	}
}
