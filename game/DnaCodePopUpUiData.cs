/*
 * Popup data carrying a Dna code DB id that is fixed at construction, with the UiId and the
 * delayed-close flag chosen by the caller.
 */
using UnityEngine;

public class DnaCodePopUpUiData : PopUpUiData
{
    #region Property
    
    /// <summary>
    /// DnaコードDBのID
    /// </summary>
    public int _dnaCodeDbId
    {
        get; 
        private set;
    }

    #endregion

    #region Constructor
    public DnaCodePopUpUiData(UiId uiId, int dnaCodeDbId, bool isCloseAfterDelayTime)
        : base(uiId, isCloseAfterDelayTime)
    {
        _dnaCodeDbId = dnaCodeDbId;
    }
    #endregion
}
