/*
 * Shows a short message: the text goes into the label, and the message object is placed in the
 * effect's card get slot; when the effect calls SfxDestroyCb, the container is unloaded and the
 * pop-up closes.
 */
using UnityEngine;

public class SimpleMsgPopUpUiCtrl : PopUpUiCtrl
{
    public GameObject _MsgUi;
    public UILabel _MsgLb;

    SimpleMsgPopUpUiData _uiData;
    
    void Awake () {
        AwakeUi(UiId.PopUpUi_SimpleMsgPopUpUi);
    }

    public override void ActivateAndUpdateUi (PopUpUiData uiData, CallbackType deactivateCb)
    {
        base.ActivateAndUpdateUi(uiData, deactivateCb);

        _uiData = uiData as SimpleMsgPopUpUiData;

        _MsgLb.text = _uiData._msg;

        _sfxContainer = SfxManager.instance.LoadSfxBySfxId("ShowSpecialActionName", SfxDestroyCb);
        _sfxContainer.SetGameObjectSlot("card get",_MsgUi );
    }

    public override void Deactivate ()
    {
        base.Deactivate();
    }

    void SfxDestroyCb(SfxContainer cont, SfxEventType eventType, string slotName)
    {
        // Ignores a callback that arrives after this component is destroyed.
        if(this == null)
            return;
        
        if(_sfxContainer != null) {
            SfxManager.instance.UnloadSfx(_sfxContainer);
            _sfxContainer = null;
        }
        
        Deactivate();
    }
}
