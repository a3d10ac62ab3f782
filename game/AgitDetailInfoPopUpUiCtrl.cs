/*
 * Shows the full details of one agit in a pop-up by passing its data to an embedded
 * AgitFullUiCtrl. Init must run before activation, because UpdateUi reads the data that
 * ActivateAndUpdateUi stores. Escape closes the pop-up.
 */
using UnityEngine;

public class AgitDetailInfoPopUpUiCtrl : PopUpUiCtrl
{
    public AgitFullUiCtrl _agitFullUiCtrl;

    AgitDetailInfoUiData _data;

    #region 生成・破棄・初期化関連
    void Awake()
    {
        AwakeUi(UiId.PopUpUi_AgitDetailInfoUi);
    }

    public override void Init()
    {
        _agitFullUiCtrl.Init(null);
    }

    public override void ActivateAndUpdateUi(PopUpUiData uiData, CallbackType deactivateCb)
    {
        base.ActivateAndUpdateUi(uiData, deactivateCb);
        _data = uiData as AgitDetailInfoUiData;

        UpdateUi();
    }
    #endregion

    public void UpdateUi()
    {
        _agitFullUiCtrl.UpdateUi(_data._agitDataCv);
    }

    protected override void HandleEscapeKeyEvent()
    {
        base.HandleEscapeKeyEvent();
        this.Deactivate();
    }
}
