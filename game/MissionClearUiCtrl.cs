/*
 * Mission result popup. It picks the clear or success sfx id from the data flag, plays that sfx
 * and a voice with the same id, and puts the MissionComplete material into the sfx's Font slot.
 * When the sfx is destroyed, the callback clears the container reference, runs the data's callback
 * and closes. An earlier Deactivate unloads the container instead.
 */
using UnityEngine;

public class MissionClearUiCtrl : PopUpUiCtrl
{
    public string _missionClearSfxId;

    public string _missionSuccessSfxId;

    private ActivateMissionClearUiData _uiData;

    #region Unity callback method

    private void Awake()
    {
        AwakeUi(UiId.PopUpUi_MissionClear);
    }

    #endregion

    #region Public method

    public override void ActivateAndUpdateUi(PopUpUiData uiData, CallbackType deactivateCb)
    {
        base.ActivateAndUpdateUi(uiData, deactivateCb);

        _uiData = uiData as ActivateMissionClearUiData;

        // True selects _missionClearSfxId and false selects _missionSuccessSfxId; both ids are set
        // on the component.
        if (_uiData._isMissionClear)
        {
            _sfxContainer = SfxManager.instance.LoadSfxBySfxId(_missionClearSfxId, SfxDestroyCb);

            ClientViewConst._soundMgrCtrl.SfxVoicePlay(_missionClearSfxId);
        }
        else
        {
            _sfxContainer = SfxManager.instance.LoadSfxBySfxId(_missionSuccessSfxId, SfxDestroyCb);

			ClientViewConst._soundMgrCtrl.SfxVoicePlay(_missionSuccessSfxId);
        }

        if (_sfxContainer != null)
        {

            Material materia = RbResources.Instance.Load(ResourcesDbMgr.GetPath("MissionComplete_mat"), typeof(Material)) as Material;

            _sfxContainer.SetResourceSlot("Font", materia);
        }
    }

    public override void Deactivate()
    {
        if (_sfxContainer != null)
        {
            SfxManager.instance.UnloadSfx(_sfxContainer);
            _sfxContainer = null;
        }

        base.Deactivate();
    }
    #endregion

    private void SfxDestroyCb(SfxContainer cont, SfxEventType eventType, string slotName)
    {
        // Cleared first so that Deactivate does not unload the container that is already being
        // destroyed.
        _sfxContainer = null;

        if (_uiData._cb != null)
        {
            _uiData._cb();
        }
        Deactivate();
    }
}
