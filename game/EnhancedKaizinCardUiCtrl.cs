/*
 * Shows the enhanced card by forwarding its data and level to the full-card UI taken from the
 * prefab slot in Init. Init must therefore run before UpdateData or UpdateAndActivate, since both
 * go through _kaizinCardFullUiCtrl. A click on this view deactivates it.
 */
using UnityEngine;

/// <summary>현자의 돌 연성 Ui</summary>
public class EnhancedKaizinCardUiCtrl: UiCtrl {
    public PrefabSlot _KaizinCardFullUiPs;
    public KaizinCardFullUiCtrl _kaizinCardFullUiCtrl;

    private KaizinCardDataCv _kaizinCardDataCv;

    public override void Init(IUiInitData initData = null) {
        base.Init(initData);

        _kaizinCardFullUiCtrl = _KaizinCardFullUiPs._go.GetComponent<KaizinCardFullUiCtrl>();
    }

    public void UpdateAndActivate(KaizinCardDataCv kaizinCardDataCv) {
        Activate();
        UpdateData(kaizinCardDataCv);
        _kaizinCardFullUiCtrl.ActivateAndUpdateUi(_kaizinCardDataCv);
    }

    public void UpdateData(KaizinCardDataCv kaizinCardDataCv) {
        _kaizinCardDataCv = kaizinCardDataCv;
        _kaizinCardFullUiCtrl.UpdateData(_kaizinCardDataCv);
    }

    /// <summary>
    /// Passes the level to show before the slider raises it step by step.
    /// </summary>
    public void UpdateUi(int prevLevel) {
        _kaizinCardFullUiCtrl.UpdateUi(prevLevel);
    }

    public override void Reset() {
        base.Reset();

        _kaizinCardDataCv = null;
    }

    private void OnClick() {
        Deactivate();
    }
}
