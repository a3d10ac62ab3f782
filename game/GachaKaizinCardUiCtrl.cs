/*
 * Shows one card with a front face, a back face and the flipper that turns between them. Init must
 * run before Activate: it takes both face controllers from their prefab slots and gives them to
 * the flipper component. ActivateAndUpdateUi fills both faces with the same card and lets the
 * flipper start on the front.
 */
using UnityEngine;



public class GachaKaizinCardUiCtrl : UiCtrl {
	public KaizinCardFrontBackFlipper _flipper;
	public PrefabSlot _KaizinCardFullUiPs;
	public PrefabSlot _KaizinCardBackUiCtrlPs;
	private KaizinCardFullUiCtrl _kaizinCardFullUiCtrl;
	private KaizinCardBackUiCtrl _KaizinCardBackUiCtrl;
	private KaizinCardDataCv _kaizinCardDataCv;

	public override void Init(IUiInitData initData=null) {
		base.Init(initData);
		_kaizinCardFullUiCtrl =  _KaizinCardFullUiPs._go.GetComponent<KaizinCardFullUiCtrl>();
		_KaizinCardBackUiCtrl =_KaizinCardBackUiCtrlPs._go.GetComponent<KaizinCardBackUiCtrl>();
		GetComponent<KaizinCardFrontBackFlipper>()._KaizinCardFullUiCtrl = _kaizinCardFullUiCtrl;
		GetComponent<KaizinCardFrontBackFlipper>()._KaizinCardBackUiCtrl = _KaizinCardBackUiCtrl;

		Deactivate();
	}
	
	public override void Activate() {
		base.Activate();
		_kaizinCardFullUiCtrl.Activate();
		_KaizinCardBackUiCtrl.Activate();
	}
	public void ActivateAndUpdateUi(KaizinCardDataCv kaizinCardDataCv) {
		_kaizinCardDataCv = kaizinCardDataCv;
		Activate();
		_kaizinCardFullUiCtrl.ActivateAndUpdateUi(_kaizinCardDataCv);
		_KaizinCardBackUiCtrl.ActivateAndUpdateUi(_kaizinCardDataCv);
		_flipper.UpdateUi(kaizinCardDataCv);
	}
}
