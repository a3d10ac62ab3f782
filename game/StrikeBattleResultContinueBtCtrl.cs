/*
 * Forwards clicks on this button, received through NGUI's OnClick message, to the
 * StrikeBattleResultUiCtrl on _strikeBattleResultUi.
 */
using UnityEngine;

public class StrikeBattleResultContinueBtCtrl : UiCtrl 
{
    public GameObject _strikeBattleResultUi;

    public StrikeBattleResultContinueBtCtrl() : base()
    {

    }

    void OnClick()
    {
        _strikeBattleResultUi.GetComponent<StrikeBattleResultUiCtrl>().HandleClickContinueBt();
    }
}
