/*
 * Costume summary pop-up. It shows the costume thumbnail, name, attack and defense power, and a
 * description taken from the costume database entry keyed by costume id and leader id. Init must
 * run before activation because it fetches the thumbnail controller from its prefab slot. Action
 * buttons are filled from the data. A click on any of them runs that button's own callback and
 * then closes the pop-up.
 */
using UnityEngine;

public class CostumeSimpleInfoUiCtrl : PopUpUiCtrl
{
    public PrefabSlot _costumeThumbUiPs;
    public UILabel _nameLb;
    public UILabel _attackPowerLb;
    public UILabel _defensePowerLb;
    public UILabel _descLb;
    public SimpleInfoBtCtrl[] _btCtrlList;

    private CostumeThumbUiCtrl _costumeThumbUiCtrl;
    CostumeSimpleInfoUiData _data;

    private void Awake()
    {
        AwakeUi(UiId.PopUpUi_CostumeSimpleInfoUi);
    }

    public override void Init()
    {
        base.Init();
        _costumeThumbUiCtrl = _costumeThumbUiPs._go.GetComponent<CostumeThumbUiCtrl>();
    }

    public override void ActivateAndUpdateUi(PopUpUiData uiData, CallbackType deactivateCb)
    {
        base.ActivateAndUpdateUi(uiData, deactivateCb);
        _data = uiData as CostumeSimpleInfoUiData;
        Activate();
        UpdateUi();
    }

    public void UpdateUi()
    {
        _costumeThumbUiCtrl.UpdateUi(_data._costumeDataCv);
        CostumeDbData costumeDbData =
            CostumeDbMgr.Instance.GetCostumeDbData(_data._costumeDataCv._id, _data._costumeDataCv._leaderId);
        _nameLb.text = CapDbMgr.GetCap(costumeDbData.nameCapId);
        CostumeDataCv costumeDataCv = _data._costumeDataCv;
        _attackPowerLb.text = costumeDataCv.GetOffensePower().ToString();
        _defensePowerLb.text = costumeDataCv.GetDefensePower().ToString();
        _descLb.text = CapDbMgr.GetCap(costumeDbData.descCapId);

        // Pairs buttons with data entries by index. Example: 3 buttons and 2 entries update
        // buttons 0 and 1. Button 2 keeps whatever it was given before, and entries beyond the
        // button count are ignored.
        for (int i = 0; i < _btCtrlList.Length; i++)
        {
            SimpleInfoBtCtrl btCtrl = _btCtrlList[i];
            if (i < _data._btDataList.Count)
            {
                BtData btData = _data._btDataList[i];
                // Each button gets ClickBtCb, so any button press also closes this pop-up after
                // the button's own callback.
                btCtrl.UpdateUi(btData, new CallbackType(ClickBtCb));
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
