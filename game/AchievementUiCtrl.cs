/*
 * Runs an achievement popup that, when its data sets the flag, shows only the embedded daily stamp
 * panel, and otherwise shows nothing of it. The data object also carries a callback. Deactivate
 * runs that callback after closing the stamp panel and before the base popup teardown, and the
 * Escape key takes the same path.
 */
using UnityEngine;

public class AchievementUiCtrl : PopUpUiCtrl
{
    public DailyStampUiCtrl _dailyStampUiCtrl;

    private AchievementUiData _uiData;

    void Awake()
    {
        AwakeUi(UiId.PopUpUi_AchievementUi);
    }

    public override void ActivateAndUpdateUi(PopUpUiData uiData, CallbackType deactivateCb)
    {
        base.ActivateAndUpdateUi(uiData, deactivateCb);
        // Kept in a field because Deactivate reads _endCb from it later, after UpdateUi has
        // finished.
        _uiData = uiData as AchievementUiData;
        this.UpdateUi(uiData as AchievementUiData);
    }

    private void UpdateUi(AchievementUiData achievementUiData)
    {
        // Hiding first means the stamp panel stays hidden whenever the flag is false.
        _dailyStampUiCtrl.gameObject.SetActive(false);  
        if (achievementUiData._activateOnlyDailyStampUi)
        {
            _dailyStampUiCtrl.gameObject.SetActive(true);   
            _dailyStampUiCtrl.UpdateUi(achievementUiData._dailyStampUiData);
        }
    }

    public override void Deactivate()
    {
        // Closing the stamp panel first unloads its sound container before the end callback and
        // base teardown run.
        _dailyStampUiCtrl.Deactivate();
        if (_uiData != null && _uiData._endCb != null)
        {
            _uiData._endCb.Invoke();
        }
        base.Deactivate();
    }
    protected override void HandleEscapeKeyEvent()
    {
        base.HandleEscapeKeyEvent();
        this.Deactivate();
    }
}


// ------------ Data


/// <summary>
/// Szの記念日ポップアップ用Ui
/// </summary>
public class AchievementUiData : PopUpUiData
{
    public AchievementUiData(UiId uiId,
                            bool activateOnlyDailyStampUi = false,
                             DailyStampUiData dailyStampUiData = null,
    CallbackType endCb = null) : base(uiId, false)
    {
        _activateOnlyDailyStampUi = activateOnlyDailyStampUi;
        _dailyStampUiData = dailyStampUiData;
        _endCb = endCb;
    }

    public bool _activateOnlyDailyStampUi;
    public DailyStampUiData _dailyStampUiData;
    public CallbackType _endCb;
}
