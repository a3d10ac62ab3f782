/*
 * Shows the battle result popup from a BattleResultUiData, tells the scene event controller when a
 * boss battle is lost, and runs the data's callback when the popup closes. ActivateAndUpdateUi
 * stores the data that Deactivate later reads, so it must run before Deactivate.
 */
using UnityEngine;

public class AcdBattleResultUi : BattleResultUi
{
    #region private  variables
    
    private BattleResultUiData _uiData;

    #endregion

    #region public funcs

    public AcdBattleResultUi()
        : base()
    {
    }

    void Awake()
    {
        AwakeUi(UiId.PopUpUi_BattleResult);
    }

    public override void ActivateAndUpdateUi(PopUpUiData uiData, CallbackType deactivateCb)
    {
        base.ActivateAndUpdateUi(uiData, deactivateCb);

        _uiData = uiData as BattleResultUiData;

        UpdateUi(_uiData);
    }

    public void UpdateUi(BattleResultUiData uiData)
    {
        var battleResultData = uiData._battleResultData;

        UpdateBattleResultUi(battleResultData);

        // Notifies only when the inherited _battleResultData holds a lost boss battle; a null
        // field skips the notice.
        if (_battleResultData != null && _battleResultData._resultType == BattleResultType.Lose && _battleResultData._battleType == BattleType.BossBattle)
        {
            ClCvCommonInterface._sceneEvtUiCtrl.NotifyLoseBossBattle();
        }
    }

    public override void Deactivate()
    {
        base.Deactivate();

        // The callback is cleared after it runs, so a later Deactivate call does not invoke it
        // again.
        if (_uiData._cb != null)
        {
            _uiData._cb();
            _uiData._cb = null;
        }
    }

    #endregion
}
