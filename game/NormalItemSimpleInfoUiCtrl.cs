/*
 * Info pop-up for one normal item, showing its thumbnail, owned count, name, sell price,
 * description and a row of buttons. Init has to run before activation, because it fetches the
 * thumbnail controller from the prefab slot and UpdateUi uses it. Pressing any button, or Escape,
 * closes the pop-up.
 */
using UnityEngine;

public class NormalItemSimpleInfoUiCtrl : PopUpUiCtrl
{
    public PrefabSlot _NormalItemThumbUiPs;
    NormalItemThumbUiCtrl _normalItemThumbUiCtrl = null;
    public UILabel _countLb;
    public UILabel _nameLb;
    public UILabel _sellPrice;
    public UILabel _descLb;
    public SimpleInfoBtCtrl[] _btCtrlList;

    NormalItemSimpleInfoUiData _data;

    void Awake()
    {
        AwakeUi(UiId.PopUpUi_NormalItemSimpleInfoUi);
    }

    public override void Init()
    {
        base.Init();
        _normalItemThumbUiCtrl = _NormalItemThumbUiPs._go.GetComponent<NormalItemThumbUiCtrl>();
    }

    public override void ActivateAndUpdateUi(PopUpUiData uiData, CallbackType deactivateCb)
    {
        base.ActivateAndUpdateUi(uiData, deactivateCb);
        _data = uiData as NormalItemSimpleInfoUiData;

        Activate();
        UpdateUi();
    }

    public void UpdateUi()
    {
        _normalItemThumbUiCtrl.UpdateUi(_data._normalItemCvData);

        // The name, sell price and description come from the item table, looked up by id. The
        // count comes from the passed item data.
        NormalItemDbData normalItemDbData = NormalItemDbMgr.Instance.GetNormalItemDbData(_data._normalItemCvData._id);

        _countLb.text = _data._normalItemCvData._count.ToString();
        _nameLb.text = CapDbMgr.GetCap(normalItemDbData.nameCapId);
        _sellPrice.text = normalItemDbData.sellPrice.ToString();
        _descLb.text = CapDbMgr.GetCap(normalItemDbData.descCapId);

        // Buttons are matched to _btDataList by index. With three button controls and two entries,
        // the first two are filled and the third is hidden. Entries beyond the number of controls
        // are never shown.
        for (int i = 0; i < _btCtrlList.Length; i++)
        {
            SimpleInfoBtCtrl ctrl = _btCtrlList[i];

            if (i < _data._btDataList.Count)
            {
                BtData data = _data._btDataList[i];
                ctrl.UpdateUi(data, ClickBtCb);
            }
            else
            {
                ctrl.Deactivate();
            }
        }
    }

    protected override void HandleEscapeKeyEvent()
    {
        base.HandleEscapeKeyEvent();

        Deactivate();
    }

    void ClickBtCb()
    {
        Deactivate();
    }
}
