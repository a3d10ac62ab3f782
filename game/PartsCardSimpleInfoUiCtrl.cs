/*
 * Short info pop-up for one parts card: thumbnail, name, attack and defense power, battle cost,
 * sell price, description and a row of buttons. Init has to run first, to fetch the thumbnail
 * controller from its prefab slot. The name, cost, price and description come from the parts card
 * table by id, while attack and defense come from the card data's own methods. Any button, or
 * Escape, closes the pop-up.
 */
using UnityEngine;

public class PartsCardSimpleInfoUiCtrl : PopUpUiCtrl
{
    public PrefabSlot _PartsCardThumbUiPs;
    PartsCardThumbUiCtrl _partsCardThumbUiCtrl = null;
    public UILabel _nameLb;
    public UILabel _attackPowerLb;
    public UILabel _defensePowerLb;
    public UILabel _battleCostLb;
    public UILabel _sellPriceLb;
    public UILabel _descLb;
    public SimpleInfoBtCtrl[] _btCtrlList;

    PartsCardSimpleInfoUiData _data;

    void Awake()
    {
        AwakeUi(UiId.PopUpUi_PartsCardSimpleInfoUi);
    }

    public override void Init()
    {
        base.Init();
        _partsCardThumbUiCtrl = _PartsCardThumbUiPs._go.GetComponent<PartsCardThumbUiCtrl>();
    }

    public override void ActivateAndUpdateUi(PopUpUiData uiData, CallbackType deactivateCb)
    {
        base.ActivateAndUpdateUi(uiData, deactivateCb);

        _data = uiData as PartsCardSimpleInfoUiData;

        Activate();
        UpdateUi();
    }

    public void UpdateUi()
    {
        _partsCardThumbUiCtrl.UpdateUi(_data._partsCardDataCv);

        PartsCardDataDb partsCardDataDb = PartsCardDbMgr.Instance.GetPartsCardDataDb(_data._partsCardDataCv._id);

        _nameLb.text = CapDbMgr.GetCap(partsCardDataDb.nameCapId);
        _attackPowerLb.text = _data._partsCardDataCv.GetOffensePower().ToString();
        _defensePowerLb.text = _data._partsCardDataCv.GetDefensePower().ToString();
        _battleCostLb.text = partsCardDataDb.tacticalPoint.ToString();
        _sellPriceLb.text = partsCardDataDb.sellPrice.ToString();
        _descLb.text = CapDbMgr.GetCap(partsCardDataDb.descCapId);

        // Buttons are matched to _btDataList by index. Controls without an entry are hidden, and
        // entries beyond the number of controls are not shown.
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

    public override void Deactivate()
    {
        base.Deactivate();

        // The window sound plays after the base close on every close path, whether a button,
        // Escape or an outside call.
        ClientViewConst._soundMgrCtrl.OneShotPlay("window_change");
    }
}
