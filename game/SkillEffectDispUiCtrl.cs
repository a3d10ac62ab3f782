using UnityEngine;

/// <summary>
/// Shows a single number in a given colour.
/// </summary>
public class SkillEffectDispUiCtrl : UiCtrl {
  public SfxDigitBoard	_numberSdb;
  //========================================
  // @brief	アクティベート化と数値を更新
  // @param[in] num	表示する数値
  // @param[in] color	表示する色
  //----------------------------------------
  public void ActivateAndUpdateUi(int num, Color color) {
    // アクティベート
    Activate();

    // 数値を更新
    _numberSdb.SetNumber(num);

    // 色を更新
    _numberSdb.color = color;
  }
}
