/*
 * Shows one equipped parts card slot. Init must run before any update, because it caches the
 * thumbnail controller from the prefab slot. An id of -1 marks an empty slot.
 */
using UnityEngine;

public class LeaderInfo_PartsCardUiCtrl :UiCtrl
{
	public PrefabSlot _PartsCardThumbUiPs;

	private PartsCardThumbUiCtrl _partsCardThumbUiCtrl;

	private int _partsCardDbId;

	public override void Init(IUiInitData initData = null)
	{
		base.Init (initData);

		_partsCardThumbUiCtrl = _PartsCardThumbUiPs._go.GetComponent<PartsCardThumbUiCtrl> ();
	}

	public void ActivateAndUpdateUi(int partsCardDbId)
	{
		Activate ();

		_partsCardDbId = partsCardDbId;

		UpdateUi (_partsCardDbId);
	}

	public void UpdateUi(int partsCardDbId)
	{
		// -1 deactivates the thumbnail instead of loading a card.
		if (partsCardDbId != -1) {
			_partsCardThumbUiCtrl.ActivateAndUpdateUi (partsCardDbId);
		} else {
			_partsCardThumbUiCtrl.Deactivate();
		}
	}

	public void OnClick()
	{
		// A filled slot opens the card's detail popup; an empty one moves to the inventory scene
		// on its parts-card tab.
		if(_partsCardDbId != -1)
		{
			PopUpUiData popUpUiData = new PartsCardDetailInfoUiData(UiId.PopUpUi_PartsCardDetailInfoUi, _partsCardDbId);
			
			CvEventMgr.SendActivateQueuedPopUpUiEvent(new CvEventMgr.ActivateQueuedPopUpUiEventArgs(popUpUiData));

		}
		else
		{
			InventorySceneUiData uiData = new InventorySceneUiData(UiId.Inventory_PartsCardUi);
			CvEventMgr.MoveUiEventArgs args = new CvEventMgr.MoveUiEventArgs(UiId.InventorySceneUi , uiData);
			
			CvEventMgr.SendMoveUiEvent(this, args);
		}
	}

}
