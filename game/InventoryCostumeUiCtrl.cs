/*
 * Lists the player's costumes as a sorted grid of InventoryCostumeThumbUiCtrl cells, with a sort
 * bar, a count label and an info rotator that can show attack and defense. Activation selects the
 * first sort entry and requests the list through ClCvEventMgr. HandleResCostumeListEvent hands the
 * reply to UpdateUi, which copies, sorts and renders it. A thumbnail click arrives through
 * CvEventMgr, is remembered in _clickedCostumeDataCv, and opens a queued simple-info popup whose
 * equip button can only equip. Init must run before activation so the sort bar has its entries.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class InventoryCostumeUiCtrl : InventoryBaseUiCtrl
{
	public PrefabLoader			_costumeThumbUiPl	= null;
	public SortUiCtrl			_sortUiCtrl			= null;
	public UILabel				_countLb			= null;

	/// <summary>
	/// Costume from the last thumbnail click. The popup button callbacks read it later, and Reset
	/// clears it.
	/// </summary>
	private CostumeDataCv		_clickedCostumeDataCv	= null;

	private List<GameObject> 	_costumeThumbUiList	= new List<GameObject>();
	/// <summary>
	/// Last received list, kept so that picking a sort entry re-renders without another request.
	/// </summary>
	private List<CostumeDataCv> _costumeDataCvList	= new List<CostumeDataCv>();

	public override void Init (IUiInitData initData = null)
	{
		base.Init (initData);

		List<ButtonContentsUiData> contentsUiDataList = new List<ButtonContentsUiData>();
		// Single entry, so the index 0 selected on activation always means acquire-time order.
		contentsUiDataList.Add(new CostumeContentsUiData(CostumeSortMethod.AcquireTime, CapDbKey.sort_kaizin_card_by_acquire_time));
		_sortUiCtrl.Init(new SortUiInitData(contentsUiDataList, "HandleClickContentsUiEvent"));
	}

	protected override void InitEventHandler ()
	{
		base.InitEventHandler ();

		// Replaces whatever handler the static hook held, so costume thumbnail clicks come to this
		// screen.
		CvEventMgr.HandleClickCostumeThumbUiEvent = HandleClickCostumeThumbUiEvent;
	}

	public override void ActivateAndUpdateAfterMove(IUiData uiData)
	{
		base.ActivateAndUpdateAfterMove(uiData);

		// Selects the first sort entry before requesting, so the incoming list is sorted by it.
		_sortUiCtrl.ActivateAndUpdateUi(0);
		ClCvEventMgr.SendReqCostumeListEvent(HandleResCostumeListEvent);
	}

	public override void Deactivate()
	{
		_sortUiCtrl.Deactivate();

		base.Deactivate();
	}

	public void UpdateUi (List<CostumeDataCv> costumeDataCvList = null)
	{
		// Null reuses the stored list, as on a sort change. A non-null list, even an empty one,
		// replaces it.
		if (costumeDataCvList != null)
		{
			_costumeDataCvList.Clear();
			_costumeDataCvList.AddRange(costumeDataCvList);
		}

		ButtonContentsUiData selectedContentsUiData = _sortUiCtrl.GetSelectedContentsUiData();
		if (selectedContentsUiData != null)
		{
			CostumeContentsUiData costumeContentsUiData = selectedContentsUiData as CostumeContentsUiData;
			// Sorts in place. With no selected entry, the stored order stays as received.
			Sort(costumeContentsUiData._costumeSortMethod);
		}

		// Objects past the entry count are hidden below. For example, 3 entries with 5 objects
		// show indexes 0–2 and hide 3–4.
		_costumeThumbUiPl.GetGoList(_costumeDataCvList.Count, _costumeThumbUiList);

		for (int i = 0; i < _costumeThumbUiList.Count; i++)
		{
			InventoryCostumeThumbUiCtrl inventoryCostumeThumbUiCtrl = _costumeThumbUiList[i].GetComponent<InventoryCostumeThumbUiCtrl>();

			if (i < _costumeDataCvList.Count)
			{
				CostumeDataCv costumeDataCv = _costumeDataCvList[i];
				// Re-initialized on each fill, because the object may have shown another costume
				// before.
				inventoryCostumeThumbUiCtrl.Init();
				inventoryCostumeThumbUiCtrl.ActivateAndUpdateUi(costumeDataCv);
			}
			else
			{
				inventoryCostumeThumbUiCtrl.Deactivate();
			}
		}

		// 「currentNum/finalNum」の表示
		_countLb.text = CapDbMgr.GetCap(CapDbKey.string_slash_string_no_space, _costumeDataCvList.Count, 60);

		// Reapplies the active rotation category to the newly filled cells.
		UpdateInfoRotation();
	}

	public override void Reset ()
	{
		base.Reset ();

		_clickedCostumeDataCv	= null;
	}

	private void Sort (CostumeSortMethod costumeSortMethod)
	{
		switch (costumeSortMethod)
		{
			case CostumeSortMethod.AcquireTime:
				// List.Sort is not stable, so costumes that compare equal may swap places between
				// refreshes.
				_costumeDataCvList.Sort(ClientViewFunc.CompareCostumeByAcquireTime);
				break;
		}
	}

	protected void HandleResCostumeListEvent (EventArgs eventArgs)
	{
		// Assumes the reply is a ResCostumeListEventArgs, whose list UpdateUi copies.
		ClCvEventMgr.ResCostumeListEventArgs resCostumeListEventArgs = eventArgs as ClCvEventMgr.ResCostumeListEventArgs;

		UpdateUi(resCostumeListEventArgs._costumeDataCvList);
	}

	private void HandleClickCostumeThumbUiEvent (EventArgs eventArgs)
	{
		CvEventMgr.ClickCostumeThumbUiEventArgs	clickCostumeThumbUiEventArgs = eventArgs as CvEventMgr.ClickCostumeThumbUiEventArgs;

		// クリックしたコスチュームを記憶
		_clickedCostumeDataCv = clickCostumeThumbUiEventArgs._costumeDataCv;

		// ＵＩ PopUp を呼び出し、ボタンを設定
		string equipBtCapId = CapDbKey.inven_popup_bt_equip;
		// The equip button is built with true whatever the state. ClickEquipBtCb sends nothing for
		// an already equipped costume.
		List<BtData> btDataList = new List<BtData>();
		
		// 装備ボタン
		btDataList.Add(new BtData(equipBtCapId, ClickEquipBtCb, true));

		// 閉じるボタン
		btDataList.Add(new BtData(CapDbKey.close));

		// The popup is built from the remembered costume, the same object the equip callback
		// checks.
		PopUpUiData popUpUiData = new CostumeSimpleInfoUiData(UiId.PopUpUi_CostumeSimpleInfoUi, _clickedCostumeDataCv, btDataList);
		CvEventMgr.SendActivateQueuedPopUpUiEvent(new CvEventMgr.ActivateQueuedPopUpUiEventArgs(popUpUiData));
	}

	public void HandleClickContentsUiEvent ()
	{
		// Re-sorts and re-renders the stored list with the new sort entry, without a new request.
		UpdateUi();
	}

	private void ClickEquipBtCb ()
	{
		// Only equips: clicking an already equipped costume sends no request.
		if (!_clickedCostumeDataCv._isEquipped)
		{
			ClCvEventMgr.SendEquipCostumeEvent(new ClCvEventMgr.EquipCostumeEventArgs(_clickedCostumeDataCv._id));
		}
	}
	
	private void ClickDetailInfoBtCb ()
	{
		PopUpUiData popUpUiData = new CostumeDetailInfoUiData(UiId.PopUpUi_CostumeDetailInfoUi, _clickedCostumeDataCv);
		CvEventMgr.SendActivatePopUpEvent(new CvEventMgr.ActivatePopUpEventArgs(popUpUiData));
	}

	// 情報ローテーション用
	protected override void InitInfoRotation ()
	{
		// Two categories: index 0 shows nothing extra, and index 1 shows attack and defense.
		_maxInfoRotationCount = 2;
		
		// 情報ローテーションのカテゴリ初期値
		_infoCategoryLbCapIdList.Add(CapDbMgr.GetCap(CapDbKey.inven_info_rotation_default));
		_infoCategoryLbCapIdList.Add(CapDbMgr.GetCap(CapDbKey.inven_info_rotation_atk_def));
		
		_currentInfoRotation = 0;
	}
	
	protected override void UpdateInfoRotation ()
	{
		// The rotation index reads the label list, so it must stay below the two labels added
		// above.
		_infoRotatorBt._infoCategoryLb.text = _infoCategoryLbCapIdList[_currentInfoRotation];
		
		for (int i = 0; i < _costumeThumbUiList.Count; i++)
		{
			InventoryCostumeThumbUiCtrl inventoryCostumeThumbUiCtrl = _costumeThumbUiList[i].GetComponent<InventoryCostumeThumbUiCtrl>();
			
			// 情報 UI 非表示
			if (inventoryCostumeThumbUiCtrl.IsActive())
			{
				// Hides attack and defense on each active cell, then case 1 turns all four parts
				// back on. Cycling from 1 to 0 therefore leaves them hidden.
				inventoryCostumeThumbUiCtrl.DeactivateInfoUi();

				// 切り替わった情報を表示
				switch (_currentInfoRotation)
				{
					// デフォルト
					case 0:
						break;
						
					// 攻守
					case 1:
						inventoryCostumeThumbUiCtrl._attackLb.gameObject.SetActive(true);
						inventoryCostumeThumbUiCtrl._attackSp.gameObject.SetActive(true);

						inventoryCostumeThumbUiCtrl._defenseLb.gameObject.SetActive(true);
						inventoryCostumeThumbUiCtrl._defenseSp.gameObject.SetActive(true);
						break;
				}
			}
		}
	}
	
	protected override void InitForTest ()
	{
		base.InitForTest();
		
		// Test stub that replies at once with three costumes, ids 1, 2 and 3, all with leader id
		// 1.
		ClCvEventMgr.HandleReqCostumeListEvent = (EventArgs eventArgs) =>
		{
			List<CostumeDataCv> costumeDataCv = new List<CostumeDataCv>();
			costumeDataCv.Add(new CostumeDataCv(1, false, 0, 1));
			costumeDataCv.Add(new CostumeDataCv(2, false, 0, 1));
			costumeDataCv.Add(new CostumeDataCv(3, false, 0, 1));

			ClCvEventMgr.SendResCostumeListEvent(new ClCvEventMgr.ResCostumeListEventArgs(costumeDataCv));
		};

		// 予め SortUiCtrl 内 InventoryContentsUiCtrl の ButtonCtrl の ButtonUiCtrl の
		// UIButton の StartsActive を True にしておく
		Init();
		// Normal activation path; its list request now reaches the stub above.
		ActivateAndUpdateAfterMove(null);
	}
}
