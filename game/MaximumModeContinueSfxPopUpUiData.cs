/*
 * Sfx popup data with the fixed sfx name MaximumModeComboStart and a combo count that is read-only
 * after construction.
 */
using UnityEngine;

public class MaximumModeContinueSfxPopUpUiData : SfxPopUpUiData
{
    public int _comboCount
    {
        get;
        private set;
    }
    
    #region Constructor

    public MaximumModeContinueSfxPopUpUiData(int comboCount)
        : base(UiId.PopUpUi_MaximumModeContinueSfxPopUp, "MaximumModeComboStart")
    {
        _comboCount = comboCount;
    }

    #endregion
}
