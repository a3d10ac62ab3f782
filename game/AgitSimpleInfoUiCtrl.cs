/*
 * Shows a compact agit pop-up with a thumbnail, plus a name and description looked up in the agit
 * database by the agit's id, and a row of action buttons. Init caches the thumbnail controller
 * from its prefab slot, so Init must run before ActivateAndUpdateUi. A click on any button, or
 * Escape, closes the pop-up.
 */
using System;
using System.Linq;
using UnityEngine;


public class AgitSimpleInfoUiCtrl : PopUpUiCtrl
{
    public PrefabSlot _AgitThumbUiPs;
    private AgitThumbUiCtrl _agitThumbUiCtrl;
    public UILabel _nameLb;
    public UILabel _descLb;
    public SimpleInfoBtCtrl[] _btCtrlList;

    AgitSimpleInfoUiData _data;

    #region 生成・破棄・初期化関連
    void Awake()
    {
        AwakeUi(UiId.PopUpUi_AgitSimpleInfoUi);
    }

    public override void Init()
    {
        base.Init();

        _agitThumbUiCtrl = _AgitThumbUiPs._go.GetComponent<AgitThumbUiCtrl>();
    }

    public override void ActivateAndUpdateUi(PopUpUiData uiData, CallbackType deactivateCb)
    {
        base.ActivateAndUpdateUi(uiData, deactivateCb);
        _data = uiData as AgitSimpleInfoUiData;

        Activate();
        UpdateUi();
    }
    #endregion

    public void UpdateUi()
    {
        _agitThumbUiCtrl.UpdateUi(_data._agitDataCv);

        AgitDbData db = AgitDbMgr.Instance.GetAgitDataDb(_data._agitDataCv._id);
        _nameLb.text = CapDbMgr.GetCap(db.nameCapId);
        _descLb.text = CapDbMgr.GetCap(db.descCapId);

        // 右サイド表示
        for (int i = 0; i < _btCtrlList.Length; i++)
        {
            var bt = _btCtrlList[i];
            // Buttons beyond the supplied data are left untouched. A data entry whose
            // _activateButton is false is filled in first and then hidden.
            if (i < _data._btDataList.Count)
            {
                BtData data = _data._btDataList[i];
                bt.UpdateUi(data, ClickBtCb);
                if (data._activateButton == false)
                {
                    bt.gameObject.SetActive(false);
                }
            }
        }
    }

    protected override void HandleEscapeKeyEvent()
    {
        base.HandleEscapeKeyEvent();
        this.Deactivate();
    }

    private void ClickBtCb()
    {
        Deactivate();
    }
}
