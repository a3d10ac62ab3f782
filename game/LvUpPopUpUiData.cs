using UnityEngine;

/// <summary>
/// Data for the level-up pop-up: new level, leader, costume, base and the player's actual maximum
/// energy.
/// </summary>
public class LvUpPopUpUiData : PopUpUiData
{
    #region Property
    /// <summary>
    /// 更新された主任のlv
    /// </summary>
    public int _newLv;
  
    /// <summary>
    /// 使用した主任ID
    /// </summary>
    public int _leaderId
    {
        get;
        private set;
    }

    /// <summary>
    /// 表示する拠点ID
    /// </summary>
    public int _agitId
    {
        get;
        private set;
    }

    /// <summary>
    /// 使用した主任コスチュームのDB ID
    /// </summary>
    public int _costumeDbId
    {
        get;
        private set;
    }

    /// <summary>
    /// 最大エネルギー
    /// </summary>
    public int _maxEnergy
    {
        get;
        private set;
    }
    #endregion

    #region Constructor

    /// <summary>
    /// 
    /// </summary>
    /// <param name="uiId"></param>
    /// <param name="newLv">更新された主任のlv</param>
    /// <param name="leaderId"></param>
    /// <param name="agitId"></param>
    public LvUpPopUpUiData(UiId uiId, int newLv, int leaderId, int agitId, int costumeDbId, int maxEnergy)
        : base(uiId, false)
    {
        _newLv = newLv;
        _leaderId = leaderId;
        _agitId = agitId;
        _costumeDbId = costumeDbId;
        // Actual maximum energy, which may exceed the level table; used to offset the old value
        // shown.
        _maxEnergy = maxEnergy;
    }
    #endregion
}
