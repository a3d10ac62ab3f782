/*
 * Parameterless sfx popup data with the fixed sfx name maximum_mode_end.
 */
using UnityEngine;

public class MaximumModeStopSfxPopUpUiData : SfxPopUpUiData
{
    #region Constructor

    public MaximumModeStopSfxPopUpUiData()
        : base(UiId.PopUpUi_MaximumModeStopSfxPopUp, "maximum_mode_end")
    {
    }
    #endregion
}
