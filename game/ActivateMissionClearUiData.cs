/*
 * Popup data for the mission result popup: the mission id, whether it was a clear rather than a
 * success, and a callback that MissionClearUiCtrl runs when its sfx is destroyed.
 */
using UnityEngine;

public class ActivateMissionClearUiData : PopUpUiData
{
    #region Property

    public int _missionId;

    public bool _isMissionClear;

    /// <summary>
    /// 多重タップ禁止のためのコールバック
    /// </summary>
    public CallbackType _cb;

    #endregion
    #region Constructor

    public ActivateMissionClearUiData(UiId uiId, int missionId, bool isMissionClear, CallbackType cb)
        : base(uiId, false)
    {
        _missionId = missionId;
        _isMissionClear = isMissionClear;
        _cb = cb;
    }
    #endregion
}
