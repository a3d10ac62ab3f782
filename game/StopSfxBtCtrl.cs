/*
 * Stop effects button: a click is forwarded to the MissionUiCtrl on the _missionUi object.
 */
using UnityEngine;

public class StopSfxBtCtrl : UiCtrl
{
    #region publiv variables

    public GameObject _missionUi;

    #endregion

    #region public functions

    public StopSfxBtCtrl()
        : base() { }

    void OnClick()
    {
        _missionUi.GetComponent<MissionUiCtrl>().HandleClickStopSfxBt();
    }

    #endregion

    #region private functions

    #endregion

}
