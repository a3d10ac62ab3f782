/*
 * Carries the effect name for an effect pop-up, plus either an object and slot name to place in
 * the effect or a callback run when it closes; the third constructor lets another pop-up id reuse
 * this data.
 */
using UnityEngine;

public class SfxPopUpUiData : PopUpUiData
{
    public string _sfxName;
    public string _goSlotName;
    public GameObject _go;
    public CallbackType _deactivateCb;

    public SfxPopUpUiData (string sfxName, string goSlotName = null, GameObject go = null) : base (UiId.PopUpUi_SfxPopUp) {
        _sfxName = sfxName;
        _goSlotName = goSlotName;
        _go = go;
        _deactivateCb = null;
    }

    public SfxPopUpUiData (string sfxName, CallbackType deactivateCb) : base (UiId.PopUpUi_SfxPopUp) {
        _sfxName = sfxName;
        _goSlotName = null;
        _go = null;
        _deactivateCb = deactivateCb;
    }

    public SfxPopUpUiData (UiId uiId, string sfxName) : base (uiId) {
        _sfxName = sfxName;
        _goSlotName = null;
        _go = null;
        _deactivateCb = null;
    }
}
