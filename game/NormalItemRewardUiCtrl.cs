/*
 * Normal item reward popup. Init caches the thumbnail controller from its prefab slot. Activation
 * fills the thumbnail with the reward's item id and delta, sets the localized name and description
 * from the item DB, then plays the card-show sfx bound to this popup.
 */
using UnityEngine;

public class NormalItemRewardUiCtrl : PopUpUiCtrl
{
    public PrefabSlot _NormalItemThumbUiPs;
    private InventoryNormalItemThumbUiCtrl _inventoryNormalItemThumbUiCtrl;

    public UILabel _nameLb;

    public UILabel _descLb;

    private NormalItemRewardUiData _uiData;

    #region Unity callback method

    private void Awake()
    {
        AwakeUi(UiId.PopUpUi_NormalItemReward);
    }


    #endregion

    #region Public method

    public override void Init()
    {
        base.Init();
        // Must run before ActivateAndUpdateUi, because UpdateUi uses this cached controller.
        _inventoryNormalItemThumbUiCtrl = _NormalItemThumbUiPs._go.GetComponent<InventoryNormalItemThumbUiCtrl>();
    }

    public override void ActivateAndUpdateUi(PopUpUiData uiData, CallbackType deactivateCb)
    {
        base.ActivateAndUpdateUi(uiData, deactivateCb);

        _uiData = uiData as NormalItemRewardUiData;
        
        Activate();

        UpdateUi();

        _sfxContainer = SfxManager.instance.LoadSfxBySfxId("show_parts_card");
        _sfxContainer.SetGameObjectSlot("GET_01", this.gameObject);
    }

    public void UpdateUi()
    {
        // The thumbnail is re-initialised on each update, filled with the item and delta, has its
        // info part hidden and has its count label forced on.
        _inventoryNormalItemThumbUiCtrl.Init(null);
        _inventoryNormalItemThumbUiCtrl.ActivateAndUpdateUi(new NormalItemCvData(_uiData._normalItem.itemId, _uiData._normalItem.delta));
        _inventoryNormalItemThumbUiCtrl.DeactivateInfoUi();
        NGUITools.SetActive(_inventoryNormalItemThumbUiCtrl._countLb.gameObject, true);

        // Name and description captions come from the item DB entry for the same item id.
        NormalItemDbData normalItemDbData = NormalItemDbMgr.Instance.GetNormalItemDbData(_uiData._normalItem.itemId);

        _nameLb.text = CapDbMgr.GetCap(normalItemDbData.nameCapId);
        _descLb.text = CapDbMgr.GetCap(normalItemDbData.descCapId);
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
