/*
 * Wraps a KaizinCardInfoThumbUiCtrl from a prefab slot, passes updates to it, and on click sends
 * an event with the card it shows, which may be null.
 */
using UnityEngine;

public class KaizinCardThumbUiCtrlOld : UiCtrl
{
	public PrefabSlot _KaizinCardItemUi;
	private KaizinCardInfoThumbUiCtrl _kaizinCardItemUiCtrl;

	public override void Init (IUiInitData initData = null) 
	{
		base.Init (initData);

		_kaizinCardItemUiCtrl = _KaizinCardItemUi._go.GetComponent<KaizinCardInfoThumbUiCtrl> ();
		_kaizinCardItemUiCtrl.Init ();
	}

	public void ActivateAndUpdateUi(KaizinCardDataCv kaizinCardDataCv)
	{
		Activate ();
		UpdateUi (kaizinCardDataCv);
	}

	public void UpdateUi(KaizinCardDataCv kaizinCardDataCv)
	{

		_kaizinCardItemUiCtrl.UpdateUi (kaizinCardDataCv);

	}

	void OnClick()
	{
		CvEventMgr.SendClickKaizinCardThumbUiEvent (new CvEventMgr.ClickKaizinCardThumbUiEventArgs(_kaizinCardItemUiCtrl._kaizinCardDataCv));
	}

}
