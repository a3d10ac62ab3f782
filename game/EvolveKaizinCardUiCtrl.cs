/*
 * Holds one Kaizin card and hands it to a full-card view. UpdateAndActivate stores the card before
 * rendering it, and Reset clears it.
 */
using UnityEngine;

public class EvolveKaizinCardUiCtrl : UiCtrl {
	public PrefabSlot	_KaizinCardFullUiPs ;
	
	private KaizinCardDataCv _kaizinCardDataCv;
	
	private KaizinCardFullUiCtrl	_kaizinCardFullUiCtrl ;
	
	public override void Init(IUiInitData initData = null) {
		base.Init(initData);
		
		_kaizinCardFullUiCtrl = _KaizinCardFullUiPs._go.GetComponent<KaizinCardFullUiCtrl>() ;
	}
	
	public void UpdateAndActivate(KaizinCardDataCv kaizinCardDataCv) {
		Activate();
		
		UpdateData(kaizinCardDataCv);
		UpdateUi();
	}
	
	public void UpdateData(KaizinCardDataCv kaizinCardDataCv) {
		_kaizinCardDataCv = kaizinCardDataCv;
	}
	
	/// <summary>
	/// Forwards whatever UpdateData stored last; after Reset that value is null.
	/// </summary>
	public void UpdateUi() {
		_kaizinCardFullUiCtrl.ActivateAndUpdateUi(_kaizinCardDataCv) ;
	}
	
	public override void Reset() {
		base.Reset();
		
		_kaizinCardDataCv = null;
	}
	
	private void OnClick() {
		Deactivate();
	}
}
