/*
 * Shows the icon and localized name of the Dna code found by the data's DB id, and closes when the
 * confirm handler runs.
 */
using UnityEngine;

public class DnaCodePopUpUiCtrl : PopUpUiCtrl
{
    public UITexture _dnaCodeIconTx;
    public UILabel _danCodeNameLb;

    private DnaCodePopUpUiData _popUpUiData;

    #region Unity callback method

    private void Awake()
    {
        AwakeUi(UiId.PopUpUi_DnaCodePopUpUi);
    }


    #endregion

    #region Public method

    public override void ActivateAndUpdateUi(PopUpUiData uiData, CallbackType deactivateCb)
    {
        base.ActivateAndUpdateUi(uiData, deactivateCb);

        _popUpUiData = uiData as DnaCodePopUpUiData;

        // The id comes from DnaCodePopUpUiData; DnaCodePopUpUi_ConfirmBtCtrl calls
        // HandleClickConfirmBtEvent to close.
        DnaCodeDbData dnaCodeDbData = DnaCodeDbMgr.Instance.GetDnaCodeDbData(_popUpUiData._dnaCodeDbId);

        SpriteLoader.LoadSprite(_dnaCodeIconTx, dnaCodeDbData.iconPath);
        _danCodeNameLb.text = CapDbMgr.GetCap(dnaCodeDbData.nameCapId);
    }

    #endregion

    #region Button event method
    /// <summary>
    /// 確定ボタンを押した時の処理
    /// </summary>
    public void HandleClickConfirmBtEvent()
    {
        Deactivate();
    }
    #endregion
}
