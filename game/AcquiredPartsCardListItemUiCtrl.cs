using UnityEngine;

/// <summary>
/// Wraps a parts-card thumbnail; Init must run before UpdateUi.
/// </summary>
public class AcquiredPartsCardListItemUiCtrl : UiCtrl
{
	public PrefabSlot _PartsCardThumbUiPs;
	
	private PartsCardThumbUiCtrl _partsCardThumbUiCtrl;

	public override void Init (IUiInitData initData = null)
	{
		base.Init (initData);
		
		_partsCardThumbUiCtrl = _PartsCardThumbUiPs._go.GetComponent<PartsCardThumbUiCtrl> ();
	}

	public void ActivateAndUpdateUi (int partsCardDbId)
	{
		Activate ();
		UpdateUi (partsCardDbId);
	}

	public void UpdateUi (int partsCardDbId)
	{
		// -1 and a zero long describe a card that is not owned, for display by database id only.
		var partsCardDataCv = new PartsCardDataCv (-1, partsCardDbId, false, default(long));
		_partsCardThumbUiCtrl.UpdateUi (partsCardDataCv);
	}
}
