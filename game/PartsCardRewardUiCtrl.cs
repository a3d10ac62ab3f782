/*
 * Shows a parts-card reward pop-up: Init prepares the full-card view, and activation fills that
 * view from the card id in the passed data and plays the card-reveal effect with the view placed
 * in the effect's GET_01 slot.
 */
using UnityEngine;

public class PartsCardRewardUiCtrl : PopUpUiCtrl
{
    public GameObject _partsCardFullUi;

    PartsCardRewardUiData _uiData;

    void Awake () {
        AwakeUi(UiId.PopUpUi_PartsCardReward);
    }

    public override void Init ()
    {
        base.Init();

        _partsCardFullUi.GetComponent<PartsCardFullUiCtrl>().Init();
    }

    public override void ActivateAndUpdateUi (PopUpUiData uiData, CallbackType deactivateCb)
    {
        base.ActivateAndUpdateUi(uiData, deactivateCb);

        _uiData = uiData as PartsCardRewardUiData;
        _partsCardFullUi.GetComponent<PartsCardFullUiCtrl>().Activate();
        _partsCardFullUi.GetComponent<PartsCardFullUiCtrl>().UpdateUi(_uiData._partsCardDataCv._id);

        // No destroy callback is passed here, so this pop-up closes through the inherited touch or
        // delay path.
        _sfxContainer = SfxManager.instance.LoadSfxBySfxId("show_parts_card");
        _sfxContainer.SetGameObjectSlot("GET_01", _partsCardFullUi);
    }

    public override void Deactivate ()
    {
        base.Deactivate();
    }

    void SfxDestroyCb(SfxContainer cont, SfxEventType eventType, string slotName)
    {
        Deactivate();
    }
}
