/*
 * Shows a pop-up that plays a named effect, optionally placing a given object in one of its slots,
 * and closes when the effect calls SfxDestroyCb.
 */
using UnityEngine;

public class SfxPopUpUiCtrl : PopUpUiCtrl
{
    protected SfxPopUpUiData _uiData;

    void Awake () {
        AwakeUi(UiId.PopUpUi_SfxPopUp);
    }

    public override void ActivateAndUpdateUi (PopUpUiData uiData, CallbackType deactivateCb)
    {
        base.ActivateAndUpdateUi(uiData, deactivateCb);

        _uiData = uiData as SfxPopUpUiData;
        _sfxContainer = SfxManager.instance.LoadSfxBySfxId(_uiData._sfxName, SfxDestroyCb);
        if(ClientViewConst._setupData._sfxOn) {
        }
        if(!string.IsNullOrEmpty(_uiData._goSlotName) && _uiData._go != null) {
            // For this one effect, the object is switched on before it is placed in the slot.
            if(_uiData._sfxName == "ShowSpecialActionName") {
                NGUITools.SetActive(_uiData._go, true);
            }
            _sfxContainer.SetGameObjectSlot(_uiData._goSlotName, _uiData._go);
        }
    }

    public override void Deactivate ()
    {
        // The first close hides the placed object, runs the data's own callback and clears the
        // data; a later call finds no data and stops the effect sound instead. The base then runs
        // the manager's callback.
        if(_uiData != null) {
            if(_uiData._go != null) {
                NGUITools.SetActive(_uiData._go, false);
            }

            if(_uiData._deactivateCb != null) {
                _uiData._deactivateCb();
            }

            _uiData = null;
        } else {
            // NOTE わざわざここでSfxSoundDestroyする必要はないと思われる
            ClientViewConst._soundMgrCtrl.SfxSoundDestory();
        }

        base.Deactivate();
    }

    protected virtual void SfxDestroyCb(SfxContainer cont, SfxEventType eventType, string slotName)
    {
        if(this == null)
            return;

        if(_sfxContainer != null) {
            SfxManager.instance.UnloadSfx(_sfxContainer);
            _sfxContainer = null;
        }

        Deactivate();
    }
}
