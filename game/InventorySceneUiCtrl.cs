/*
 * Inventory scene hosting five child UIs reached by tab index 0 to 4: kaizin cards, parts cards,
 * costumes, agit and normal items. After a move it picks the child named by InventorySceneUiData,
 * or the kaizin card UI when no data is given. It then checks that tab and moves to the child,
 * passing itself as owner. The chosen index plus one is sent as the category in sell and lock
 * requests, and a sell response refreshes the top menu.
 */
using System.Collections.Generic;
using UnityEngine;

public class InventorySceneUiCtrl : SceneUiCtrl 
{
	// common
	public InventoryTabBtListCtrl	_inventoryTabBtListCtrl;

	// private  
	private int						_currentMenuIndex = -1;

	private void Awake()
	{
		AwakeUi(UiId.InventorySceneUi);
	}
	
	public override void Init(IUiInitData initData = null)
	{
		base.Init(initData);
	}

	protected override void InitEventHandler()
	{
		base.InitEventHandler();
		// The removal creates a new delegate, which still matches the one added because delegate
		// equality compares target and method.
		ClCvEventMgr.HandleResSellItemEvent += new EventHandlerWithArgs(HandleResSellItemEvent);
	}

	protected override void UninitEventHandler()
	{
		ClCvEventMgr.HandleResSellItemEvent -= new EventHandlerWithArgs(HandleResSellItemEvent);
		base.UninitEventHandler();
	}
	
	public override void Uninit()
	{
		base.Uninit();
	}
	
	public override void Activate()
	{
		base.Activate();
		
		// Every child UI is hidden on activation; ActivateAndUpdateAfterMove then moves to one of
		// them.
		foreach (UiCtrl uiCtrl in _uiCtrlDic.Values) {
			uiCtrl.Deactivate();
		}
	}
	
	public override void ActivateAndUpdateAfterMove(IUiData uiData)
	{
		base.ActivateAndUpdateAfterMove(uiData);

		UiId initChildUiId = UiId.InvalidId;
		if (uiData != null) {
			InventorySceneUiData	inventorySceneUiData	= uiData as InventorySceneUiData;
			initChildUiId	= inventorySceneUiData._initChildUiId;
		} else {
			initChildUiId = UiId.Inventory_KaizinCardUi;
		}
		
		// Ids outside these five leave the previous index unchanged.
		switch (initChildUiId) {
			case UiId.Inventory_KaizinCardUi:
				_currentMenuIndex = 0;
				break;
			case UiId.Inventory_PartsCardUi:
				_currentMenuIndex = 1;
				break;
			case UiId.Inventory_CostumeUi:
				_currentMenuIndex = 2;
				break;
			case UiId.Inventory_AgitUi:
				_currentMenuIndex = 3;
				break;
			case UiId.Inventory_NormalItemUi:
				_currentMenuIndex = 4;
				break;
		}
		
		_inventoryTabBtListCtrl.SetChecked(_currentMenuIndex);
		HandleSelectSceneMenuBtEvent(_currentMenuIndex);
	}

	public override void Deactivate()
	{
		base.Deactivate();

		RbResources.Instance.UnloadUnusedAssets();
	}
	public override void Reset()
	{
		base.Reset();
	}
	
	protected override void HandleEscapeKeyEvent()
	{
		base.HandleEscapeKeyEvent();
		
		// Escape returns home only when the root UI allows moving by the escape key.
		if (GetRootUiCtrl().CanMoveUiByEscapeKey()) {

			CvEventMgr.SendMoveUiEvent(this, new CvEventMgr.MoveUiEventArgs(UiId.HomeUi, null, null));
		}
	}
	
	public void HandleSelectSceneMenuBtEvent(int menuIndex)
	{
		UiId targetUiId = UiId.InvalidId;
	
		// Must stay in step with the mapping above; an index outside 0 to 4 leaves the target
		// invalid but is still recorded.
		switch (menuIndex) {
			case 0:
				targetUiId = UiId.Inventory_KaizinCardUi;
				break;
			case 1:
				targetUiId = UiId.Inventory_PartsCardUi;
				break;
			case 2:
				targetUiId = UiId.Inventory_CostumeUi;
				break;
			case 3:
				targetUiId = UiId.Inventory_AgitUi;
				break;
			case 4:
				targetUiId = UiId.Inventory_NormalItemUi;
				break;
		}
		
		_currentMenuIndex = menuIndex;
		MoveUi(targetUiId, new InventoryBaseUiData(this));
	}

	public void HandleSellItem(List<long> sellItemNoList)
	{
		// The category is the menu index plus one, e.g. the agit tab (3) sends 4.
		ClCvEventMgr.SendSellItemEvent(new ClCvEventMgr.SellItemEventArgs(sellItemNoList, _currentMenuIndex + 1, 1));
	}

	public void HandleLockItem(long lockItemNo)
	{
		ClCvEventMgr.SendLockItemEvent(new ClCvEventMgr.LockItemEventArgs(lockItemNo, _currentMenuIndex + 1));
	}

	private void HandleResSellItemEvent(System.EventArgs eventArgs)
	{
		CvEventMgr.SendUpdateTopMenuUiEvent(null);
	}
}
