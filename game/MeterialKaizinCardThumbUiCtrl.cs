/*
 * Shows one selected material card through a thumbnail UI taken from the prefab slot in Init, so
 * Init must run before UpdateAndActivate. The card set by UpdateData is what UpdateUi shows and
 * what a click sends in its event.
 */
using UnityEngine;

/// <summary>재료 현자의 돌 이미지 Ui</summary>
public class MeterialKaizinCardThumbUiCtrl: UiCtrl {
    public PrefabSlot _KaizinCardThumbUiPs;
    public KaizinCardThumbUiCtrl _kaizinCardThumbUiCtrl { get; private set; }

    private KaizinCardDataCv _kaizinCardDataCv;

    public override void Init(IUiInitData initData = null) {
        base.Init(initData);

        _kaizinCardThumbUiCtrl = _KaizinCardThumbUiPs._go.GetComponent<KaizinCardThumbUiCtrl>();
        _kaizinCardThumbUiCtrl.Init(null);
    }

    public void UpdateAndActivate(KaizinCardDataCv kaizinCardDataCv) {
        Activate();
        UpdateData(kaizinCardDataCv);
        UpdateUi();
    }

    public void UpdateData(KaizinCardDataCv kaizinCardDataCv) {
        _kaizinCardDataCv = kaizinCardDataCv;
    }

    public void UpdateUi() {
        _kaizinCardThumbUiCtrl.UpdateUi(_kaizinCardDataCv);
    }

    public override void Reset() {
        base.Reset();

        // After Reset, a click sends event args holding a null card.
        _kaizinCardDataCv = null;
    }

    private void OnClick() {
        CvEventMgr.SendClickDeleteMaterialKaizinCardUiEvent(new CvEventMgr.ClickMeterialKaizinCardThumbUiCtrlEventArgs(_kaizinCardDataCv));
    }
}
