/*
 * Shows a full-screen aide message. The illustration and speaker name come from the aide DB entry
 * for the data's KaizinType, and the dialogue comes from the data's message. Tapping the screen
 * closes the popup, and closing runs the data's optional callback.
 */
using UnityEngine;

public class AideFullPopUpUiCtrl : PopUpUiCtrl
{
    #region Serialize変数
    public UITexture _aideIllustTx;
    public UILabel _speakerNameLb;
    public UILabel _dialogueLb;
    #endregion
    
    #region Private変数
    AideFullPopUpUiData _uiData;
    #endregion
    
    #region Public関数
    public AideFullPopUpUiCtrl() : base() {} 

    /// <summary>
    /// ポップアップのオープン時に呼ばれるメソッドです。
    /// </summary>
    public override void ActivateAndUpdateUi (PopUpUiData uiData, CallbackType deactivateCb)
    {
        base.ActivateAndUpdateUi (uiData, deactivateCb);
        _uiData = uiData as AideFullPopUpUiData;
        UpdateUi(_uiData);
    }

    /// <summary>
    /// ポップアップを閉じる
    /// </summary>
    public override void Deactivate()
    {
        // The callback fires only while the popup is active and before base.Deactivate, so a call
        // made while inactive does not invoke it.
        if(IsActive() && _uiData._deactivateCb != null)
        {
            _uiData._deactivateCb();
        }
        base.Deactivate();
    }
    
    public void UpdateUi(AideFullPopUpUiData uiData)
    {
        AideDbData aideDbData = AideDbMgr.Instance.GetAideDataDb(uiData._kaizinType);
        SpriteLoader.LoadSprite(_aideIllustTx, aideDbData.illustPath);
        // nameCapId is a caption key, resolved to display text through CapDbMgr.
        _speakerNameLb.text = CapDbMgr.GetCap(aideDbData.nameCapId);
        _dialogueLb.text = uiData._msg;
    }
    
    // 画面が押された時の処理
    public void HandleClickScreen()
    {
        Deactivate();
    }

    #endregion
}
