/*
 * Parameterless sfx popup data with the fixed sfx name start_maximum_mode.
 */
using UnityEngine;

public class MaximumModeStartSfxPopUpUiData : SfxPopUpUiData
{
    #region Constructor

    public MaximumModeStartSfxPopUpUiData()
        : base(UiId.PopUpUi_MaximumModeStartSfxPopUp, "start_maximum_mode")
    {
    }

    #endregion
}
