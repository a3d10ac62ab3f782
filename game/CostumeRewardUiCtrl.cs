/*
 * Costume reward popup: fills the CostumeFullUiCtrl on _costumeFullUi with the data's costume,
 * then plays the card-show sfx with its GET_01 slot bound to that costume view.
 */
using UnityEngine;

public class CostumeRewardUiCtrl : PopUpUiCtrl
{
    public GameObject _costumeFullUi;

    private CostumeRewardUiData _uiData;

    #region Unity callback method

    private void Awake()
    {
        AwakeUi(UiId.PopUpUi_CostumeReward);
    }


    #endregion

    #region Public method

    public override void ActivateAndUpdateUi(PopUpUiData uiData, CallbackType deactivateCb)
    {
        base.ActivateAndUpdateUi(uiData, deactivateCb);

        _uiData = uiData as CostumeRewardUiData;

        // _costumeFullUi must carry a CostumeFullUiCtrl component, and the data must be
        // CostumeRewardUiData.
        _costumeFullUi.GetComponent<CostumeFullUiCtrl>().UpdateAndActivate(_uiData._costumeDataCv);

        _sfxContainer = SfxManager.instance.LoadSfxBySfxId("show_parts_card");
        _sfxContainer.SetGameObjectSlot("GET_01", _costumeFullUi);

    }

    public override void Deactivate()
    {
        base.Deactivate();
    }

    #endregion


    #region Private method
    /// <summary>
    /// Closes the popup regardless of event type.
    /// </summary>
    private void SfxDestroyCb(SfxContainer cont, SfxEventType eventType, string slotName)
    {
        Deactivate();
    }
    #endregion
}
