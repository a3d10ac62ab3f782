/*
 * Popup data naming a slot-pattern sfx; the pattern is read-only after construction.
 */
using UnityEngine;

public class CmPatternSfxUiData : PopUpUiData {

    public string _sfxName;
    
    #region Constructor

    public CmPatternSfxUiData(CmSlotPattern cmSlotPattern, string sfxName)
        : base(UiId.PopUpUi_CmPatternSfx, false)
    {
        _cmSlotPattern = cmSlotPattern;
        _sfxName = sfxName;
    }


    #endregion
    #region Property

    public CmSlotPattern _cmSlotPattern
    {
        get;
        private set;
    }

    #endregion
}

/// <summary>
/// Always uses ThreeDanger, the pattern for which CmPatternSfxUiCtrl casts its data to this type to
/// read the enemy DB id.
/// </summary>
public class RaidEnemySfxUiData : CmPatternSfxUiData
{

    #region Constructor

    public RaidEnemySfxUiData(string sfxName, int enemyDbId)
        : base(CmSlotPattern.ThreeDanger, sfxName)
    {
        _enemyDbId = enemyDbId;
    }

    #endregion

    #region Property

    public int _enemyDbId
    {
        get;
        private set;
    }

    #endregion
}
