/*
 * Wraps a card thumb held in a prefab slot, showing one target card on a mission row. Init fetches
 * the inner thumb and initializes it, so Init must run before UpdateUi or UpdateColor. UpdateUi
 * stores the card id, shows the card, and enables the click collider only when the mission is not
 * locked. OnClick opens a queued detail popup for the stored card id.
 */
using UnityEngine;


public class MissionListCardThumbUiCtrl : UiCtrl
{
    public PrefabSlot _KaizinCardThumbUiPs;

    // Thumb
    private KaizinCardThumbUiCtrl _KaizinCardThumbUiCtrl;

    /// <summary>
    /// Stays -1 until UpdateUi runs; OnClick builds the detail data from whatever value is stored
    /// here.
    /// </summary>
    private int _kaizinCardDbId = -1;

    // ----------------

    // Start()で呼ばれます。特に、コンポーネントのイベントハンドラ初期化はここで行います。
    protected override void StartUi ()
    {
        base.StartUi ();
    }

    public override void Init (IUiInitData initData = null)
    {
        base.Init (initData);

        // Thumb
        this._KaizinCardThumbUiCtrl = this._KaizinCardThumbUiPs._go.GetComponent<KaizinCardThumbUiCtrl> ();
        this._KaizinCardThumbUiCtrl.Init ();
    }

    public void UpdateUi (int kaizinCardDbId, bool isLocked)
    {
        if (isLocked) {
            GetComponent<BoxCollider> ().enabled = false;
        } else {
            GetComponent<BoxCollider> ().enabled = true;
        }
        
        this._kaizinCardDbId = kaizinCardDbId;
        // KaizinCard Thumb
        this._KaizinCardThumbUiCtrl.ActivateAndUpdateUi (kaizinCardDbId);
    }

    public void UpdateColor (Color color)
    {
        this._KaizinCardThumbUiCtrl.UpdateColor (color);
    }

    public override void Reset ()
    {
        base.Reset ();

        // The null check lets Reset run before Init has fetched the thumb.
        if (this._KaizinCardThumbUiCtrl != null) {
            this._KaizinCardThumbUiCtrl.Deactivate ();
        }

    }

    private void OnClick ()
    {
        //クエストでは属性変更不可なのでnullで渡す
        PopUpUiData popUpUiData = new KaizinCardDetailInfoUiData (GetRootUiCtrl ()._curSceneUiId, new KaizinCardDataCv (this._kaizinCardDbId));
        CvEventMgr.SendActivateQueuedPopUpUiEvent (new CvEventMgr.ActivateQueuedPopUpUiEventArgs (popUpUiData));
    }
}
