/*
 * Shows the all-out-attack gauge and its button, and lights the button only when the button has
 * been enabled and the gauge value is at least 1. BattleUiCtrl passes itself in through
 * AllOutAttackUiInitData at Init, pushes gauge values through UpdateUi, and turns clicking on and
 * off with HandleActivateEvent and HandleDeactivateEvent. A valid click is sent back to
 * BattleUiCtrl.HandleClickAllOutBt, which asks for confirmation.
 */
using UnityEngine;

public class AllOutAttackUiCtrl : UiCtrl {
    public UISlider _AllOutAttackGaugeSl;
    public UISprite _AllOutAttackBtSp;

    private bool _isClickable;           // クリック可能かどうか。({@link SlotMachControlType}==Auto、または、{@link SmUiState_Index}==SPIN_READYの時はtrue)
    private float _allOutAttackValue;
    private AllOutAttackUiInitData _allOutAttackUiInitData;
    private BattleUiCtrl _BattleUiCtrl;
    private SfxContainer _sfx;

    public override void Init (IUiInitData initData = null) {
        base.Init (initData);

        // Init needs an AllOutAttackUiInitData; with null or any other type the cast yields null
        // and reading _battleUiCtrl on the next line throws.
        this._allOutAttackUiInitData = initData as AllOutAttackUiInitData;
        this._BattleUiCtrl = this._allOutAttackUiInitData._battleUiCtrl;
    }

    protected override void InitEventHandler () {
        base.InitEventHandler();
    }

    public void ActivateAndUpdateUi (float allOutAttackValue) {
        this.Activate ();
        this.UpdateUi (allOutAttackValue);
    }

    public void UpdateUi (float allOutAttackValue) {
        // The stored value is also read by HandleClickAllOutBt, so the gauge and the click check
        // always agree.
        this._allOutAttackValue = allOutAttackValue;
        this._AllOutAttackGaugeSl.sliderValue = this._allOutAttackValue;
        this.UpdateBt ();
    }

    // ゲームが始まるまでは反応しないようにする。
    public void HandleActivateEvent () {
        this._isClickable = true;
        this.UpdateBt ();
    }

    public void HandleDeactivateEvent () {
        this._isClickable = false;
        this.UpdateBt ();
    }

    public void UpdateBt () {
        // Both conditions must hold: a value of 0.99 shows all_out_max00 even when clickable. The
        // effect is loaded only if none is held and unloaded when ready is lost, so repeated calls
        // never stack effects.
        if (this._isClickable && this._allOutAttackValue >= 1f) {
            this._AllOutAttackBtSp.spriteName = "all_out_max01";
            if (this._sfx == null) {
                this._sfx = SfxManager.instance.LoadSfxBySfxId("AllOutAttackUi");
                this._sfx.SetGameObjectSlot("allOutAttackUi", this.gameObject);
            }
        } else {
            this._AllOutAttackBtSp.spriteName = "all_out_max00";
            if (this._sfx != null) {
                SfxManager.instance.UnloadSfx(this._sfx);
                this._sfx = null;
            }
        }
    }

    public void HandleClickAllOutBt () {
        // During the all-out tutorial the click is forwarded whatever the gauge value or clickable
        // state.
        if (ClCvCommonInterface._sceneEvtUiCtrl._isDoingAlloutTutorial) {
            this._BattleUiCtrl.HandleClickAllOutBt ();
        } else {
            if (this._isClickable && this._allOutAttackValue >= 1f) {
                this._BattleUiCtrl.HandleClickAllOutBt ();
            }
        }
    }
}

public class AllOutAttackUiInitData : IUiInitData {
    public BattleUiCtrl _battleUiCtrl { get; private set; }

    public AllOutAttackUiInitData (BattleUiCtrl battleUiCtrl) {
        this._battleUiCtrl = battleUiCtrl;
    }
}
