/*
 * Holds the four eye lamp widgets that AcdBattleUiCtrl hands to its GimmickFacility in
 * InitGimmickFacility.
 */
using UnityEngine;

//----------------------------------------------------------------------
// @brief TM用のメインUIコントローラー
//----------------------------------------------------------------------
public class SlotMachTopUiCtrl : UiCtrl {
  public UIWidget _EyeLampLBack;
  public UIWidget _EyeLampLFore;
  public UIWidget _EyeLampRBack;
  public UIWidget _EyeLampRFore;
}
