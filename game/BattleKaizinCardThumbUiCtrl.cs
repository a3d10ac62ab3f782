/*
 * Wraps a KaizinCardThumbUiCtrl taken from a prefab slot and feeds it a battle card's data. It
 * also exposes that card's number and database id. Init must run before ActivateAndUpdateUi,
 * because UpdateUi goes through the inner controller that Init fetches. The buff start methods
 * load a buff effect and a highlight effect on this thumbnail and hand the buff effect's instance
 * id back through a ref parameter. The matching stop methods unload both effects.
 */
using UnityEngine;

// バトル中の海神カードサムネイル用UIコントローラ。
public class BattleKaizinCardThumbUiCtrl : UiCtrl {
    public PrefabSlot _KaizinCardThumbUi;

    protected BattleKaizinCardCvData _battleKaizinCardCvData;
    private SfxContainer _buffSfx;
    private SfxContainer _highlightSfx;

    public KaizinCardThumbUiCtrl _kaizinCardThumbUiCtrl { get; private set; }
    /// <summary>
    /// Both id properties read the cv data stored by ActivateAndUpdateUi, so they can only be used
    /// after that call.
    /// </summary>
    public long _kaizinCardNo {
        get { return this._battleKaizinCardCvData._battlekaizinCardData._no; }
    }
    public int _kaizinCardDbId {
        get { return this._battleKaizinCardCvData._battlekaizinCardData._id; }
    }

    public override void Init (IUiInitData initData = null) {
        base.Init (initData);

        this._kaizinCardThumbUiCtrl = this._KaizinCardThumbUi._go.GetComponent <KaizinCardThumbUiCtrl>();
        this._kaizinCardThumbUiCtrl.Init (null);
    }

    public void ActivateAndUpdateUi (BattleKaizinCardCvData cvData) {
        this.Activate ();
        this._battleKaizinCardCvData = cvData;
        this.UpdateUi ();
    }

    public void UpdateUi () {
        this._kaizinCardThumbUiCtrl.UpdateUi (this._battleKaizinCardCvData.GetKaizinCardDataCv ());
    }

    /// <summary>
    /// Raises every widget of this thumbnail by depth, keeping their order within it.
    /// </summary>
    public void ChangeDepth (int depth) {
        // Passing true also shifts inactive children, so hidden widgets keep their place when
        // shown. The shift adds up over calls: widgets at 1 and 3 with depth 10 become 11 and 13,
        // and a second call with 10 makes them 21 and 23.
        foreach (UIWidget widget in this.gameObject.GetComponentsInChildren<UIWidget> (true)) {
            widget.depth += depth;
        }
    }

    public void StartCardMatchBuffAction (SfxEventCallback sfxEventCb, ref int sfxInstanceId) {
        // The buff effect binds this thumbnail to both of its slots. The instance id written to
        // sfxInstanceId lets the caller match the events sfxEventCb receives.
        this._buffSfx = SfxManager.instance.LoadSfxBySfxId ("arrangementbuff", sfxEventCb);
        this._buffSfx.SetGameObjectSlot ("1", this.gameObject);
        this._buffSfx.SetGameObjectSlot ("2", this.gameObject);
        sfxInstanceId = this._buffSfx.GetInstanceID ();
        this._highlightSfx = SfxManager.instance.LoadSfxBySfxId ("card_highlight", 0f, this.gameObject);
    }

    public void StopCardMatchBuffAction () {
        // Unloads both effects loaded by StartCardMatchBuffAction and clears the fields.
        SfxManager.instance.UnloadSfx (this._buffSfx);
        this._buffSfx = null;
        SfxManager.instance.UnloadSfx (this._highlightSfx);
        this._highlightSfx = null;
    }

    public void StartCardTypeBuffAction (SfxEventCallback sfxEventCb, ref int sfxInstanceId) {
        // Same effects and id hand-back as the card match buff; StopCardTypeBuffAction unloads
        // them.
        this._buffSfx = SfxManager.instance.LoadSfxBySfxId ("arrangementbuff", sfxEventCb);
        this._buffSfx.SetGameObjectSlot ("1", this.gameObject);
        this._buffSfx.SetGameObjectSlot ("2", this.gameObject);
        sfxInstanceId = this._buffSfx.GetInstanceID ();
        this._highlightSfx = SfxManager.instance.LoadSfxBySfxId ("card_highlight", 0f, this.gameObject);
    }

    public void StopCardTypeBuffAction () {
        SfxManager.instance.UnloadSfx (this._buffSfx);
        this._buffSfx = null;
        SfxManager.instance.UnloadSfx (this._highlightSfx);
        this._highlightSfx = null;
    }
}
