/*
 * Abstract base for card thumbnails; subclasses may override the rotation update, which does
 * nothing by default.
 */
using UnityEngine;


//-------------------------------------------------
// カードのサムネ用コントローラ
//-------------------------------------------------
public abstract class AKaizinCardThumbUiCtrl : IndicatedThumbUiCtrl
{
    public virtual void UpdateUiByInfoRotation(int currentInfoRotation) {}
}
