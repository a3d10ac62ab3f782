/*
 * Shows a result text on a panel whose background, bottom, title and label are reset to full
 * opacity on every activation; UpdateUi changes only the text and leaves opacity as it is.
 */
using UnityEngine;

/// <summary>
/// 結果報告
/// </summary>
public class CmResultUiCtrl : UiCtrl {
    public UILabel _CmResultLb;
    public UISprite _bgBottomSp;
    public UISprite _bgSp;
    public UISprite _bgTitleSp;
    
    /// <summary>
    /// Cm結果Uiの表示
    /// </summary>
    public void ActivateAndUpdateUi(string cmResult)
    {
        Activate();
        
        // 基本的に100%で表示
        _bgBottomSp.alpha = 1.0f;
        _bgSp.alpha = 1.0f;
        _bgTitleSp.alpha = 1.0f;
        _CmResultLb.alpha = 1.0f;

        UpdateUi(cmResult);
    }


    // task_result 結果UI
    public void UpdateUi(string cmResult)
    {
        _CmResultLb.text = cmResult;
    }
}
