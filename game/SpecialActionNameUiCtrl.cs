/*
 * Shows a special action's name on a ribbon. Activation resets the label and three background
 * sprites to full opacity before setting the text, while UpdateUi alone changes only the text.
 */
using UnityEngine;

//----------------------------------------------------------------------
// @brief スペシャルアクション名リボンUiコントローラー
//----------------------------------------------------------------------
public class SpecialActionNameUiCtrl : UiCtrl {
  public UILabel _specialActionNameLb;
  public UISprite _bgBottomSp;
  public UISprite _bgSp;
  public UISprite _bgTitleSp;

  //========================================
  // @brief 	アクティベート化、UI更新
  // @param[in]	specialActionName	スペシャルアクション名
  //----------------------------------------
  public void ActivateAndUpdateUi(string specialActionName) {
    Activate();

    // Alpha is set back to 1 on each activation, so a lowered alpha from earlier use does not
    // carry over.
    _bgBottomSp.alpha = 1f;
    _bgSp.alpha = 1f;
    _bgTitleSp.alpha = 1f;

    _specialActionNameLb.alpha = 1f;

    UpdateUi(specialActionName);
  }
  //========================================
  // @brief 	UpdateUi
  // @param[in]	specialActionName	スペシャルアクション名
  //----------------------------------------
  public void UpdateUi(string specialActionName) {
    _specialActionNameLb.text = specialActionName;
  }
}
