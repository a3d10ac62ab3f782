/*
 * Card reward popup. Init resolves the full and back card controllers from their prefab slots and
 * hands them to the flipper on this GameObject, so Init must run before activation. Activation
 * builds a display card from the reward's id and new flag, fills both faces and the flipper, and
 * starts the card sfx and a separate particle sfx. Deactivate unloads the particle sfx.
 */
using UnityEngine;

public class KaizinCardRewardUiCtrl : PopUpUiCtrl
{
    public KaizinCardFrontBackFlipper _flipper;

    public PrefabSlot _KaizinCardFullUiCtrlPs;
    public PrefabSlot _KaizinCardBackUiCtrlPs;

    private KaizinCardFullUiCtrl _KaizinCardFullUiCtrl;
    private KaizinCardBackUiCtrl _KaizinCardBackUiCtrl;

    private KaizinCardRewardUiData _uiData;

    private SfxContainer _sfxCon_particles;

    #region Unity callback method

    private void Awake()
    {
        AwakeUi(UiId.PopUpUi_KaizinCardReward);
    }


    #endregion

    #region Public method

    public override void Init()
    {
        base.Init();
        _KaizinCardFullUiCtrl = _KaizinCardFullUiCtrlPs._go.GetComponent<KaizinCardFullUiCtrl>();
        _KaizinCardBackUiCtrl = _KaizinCardBackUiCtrlPs._go.GetComponent<KaizinCardBackUiCtrl>();
        // The flipper on this GameObject needs both face controllers to turn the card.
        this.GetComponent<KaizinCardFrontBackFlipper>()._KaizinCardFullUiCtrl = _KaizinCardFullUiCtrl;
        this.GetComponent<KaizinCardFrontBackFlipper>()._KaizinCardBackUiCtrl = _KaizinCardBackUiCtrl;
    }

    public override void ActivateAndUpdateUi(PopUpUiData uiData, CallbackType deactivateCb)
    {
        base.ActivateAndUpdateUi(uiData, deactivateCb);

        _uiData = uiData as KaizinCardRewardUiData;

        // Only the id and the new-card flag come from the reward; every other field is zero,
        // false, null or None.
        KaizinCardDataCv kaizinCardDataCv = new KaizinCardDataCv(0, _uiData._kaizinCardDataCv._id, false, null, 0, 0, 0, 0, _uiData._kaizinCardDataCv._isNewCard, SupporterType.None, null, KaizinCardLockType.None);

        _KaizinCardFullUiCtrl.ActivateAndUpdateUi(kaizinCardDataCv);
        _KaizinCardBackUiCtrl.ActivateAndUpdateUi(kaizinCardDataCv);

        _flipper.UpdateUi(kaizinCardDataCv, true);

        _sfxContainer = SfxManager.instance.LoadSfxBySfxId("show_kaizin_card", SfxDestroyCb);

        _sfxContainer.SetGameObjectSlot("card get", _KaizinCardFullUiCtrl.gameObject);
        _sfxCon_particles = SfxManager.instance.LoadSfxBySfxId("show_kaizin_card_particles", null);
    }

    public override void Deactivate()
    {
        // The particle sfx has no callback of its own, so it is unloaded here when the popup
        // closes.
        if (_sfxCon_particles != null)
        {
            SfxManager.instance.UnloadSfx(_sfxCon_particles);
        }

        base.Deactivate();
    }

    #endregion

    #region Private method
    private void SfxDestroyCb(SfxContainer cont, SfxEventType eventType, string slotName)
    {
        // Closes only if _sfxContainer is already null when the callback fires.
        if(_sfxContainer == null)
        {
            Deactivate();
        }
    }
    #endregion
}
