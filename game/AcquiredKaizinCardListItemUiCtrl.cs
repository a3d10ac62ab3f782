using UnityEngine;

/// <summary>
/// Wraps a card thumbnail for reward lists; Init must run before UpdateUi.
/// </summary>
public class AcquiredKaizinCardListItemUiCtrl : UiCtrl
{
	public PrefabSlot _KaizinCardThumbUiPs;
	
	public KaizinCardThumbUiCtrl _kaizinCardThumbUiCtrl { get; private set; }

	public override void Init (IUiInitData initData = null)
	{
		base.Init (initData);
		
		_kaizinCardThumbUiCtrl = _KaizinCardThumbUiPs._go.GetComponent<KaizinCardThumbUiCtrl> ();
	}

	public void ActivateAndUpdateUi (int kaizinCardDbId)
	{
		Activate ();
		UpdateUi (kaizinCardDbId);
	}

	public void UpdateUi (int kaizinCardDbId)
	{
		// -1 and the default flags describe a card that is not owned, so only the database id
		// drives the thumbnail.
		var kaizinCardDataCv = new KaizinCardDataCv (-1, kaizinCardDbId, false, null, 0, 0, 0, 0, false, SupporterType.None, null, KaizinCardLockType.None);
		_kaizinCardThumbUiCtrl.UpdateUi (kaizinCardDataCv);
	}
}
