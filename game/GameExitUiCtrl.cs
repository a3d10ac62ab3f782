/*
 * Game exit confirmation pop-up that previews tomorrow's daily reward. Each activation asks the
 * client for tomorrow's reward and resolves its icon path and name. If there is no reward or no
 * icon path, the invalid-reward icon is used, and the stamp mark is hidden. Confirm calls the
 * Android activity exit. Cancel and escape only close the pop-up.
 */
using UnityEngine;

public class GameExitUiCtrl : PopUpUiCtrl
{
    public PrefabSlot _DailyStampUiPs;
    public UILabel _RewardNameLb;

    DailyStampThumbUiCtrl _dailyStampUiCtrl;

    #region Initializing
    private void Awake()
    {
        AwakeUi(UiId.PopUpUi_GameExit);
    }

    public override void Init()
    {
        base.Init();

        // Init must run before activation, because UpdateUi uses this controller's icon texture
        // and stamp sprite.
        _dailyStampUiCtrl = _DailyStampUiPs._go.GetComponent<DailyStampThumbUiCtrl>();
    }
    #endregion

    public override void ActivateAndUpdateUi(PopUpUiData uiData, CallbackType deactivateCb)
    {
        base.ActivateAndUpdateUi(uiData, deactivateCb);

        UpdateUi();
    }

    public void UpdateUi()
    {
        // When there is no reward, the name stays null and the label is set to null.
        string rewardName = null;
        string rewardIconPath = null;
        Entity.RewardQuantity tomorrowReward = ClCvCommonInterface.Instance._clCtrl.GetTomorrowReward();
        if (tomorrowReward != null)
        {
            rewardIconPath = ClientViewFunc.GetRewardIconPath(tomorrowReward.type, tomorrowReward.id, out rewardName);
        }

        // The fallback covers both no reward at all and a lookup that returned no icon path.
        if (rewardIconPath == null)
        {
            rewardIconPath = RewardTypeDbMgr.Instance.GetInvalidRewardIconPath();
        }

        _RewardNameLb.text = rewardName;
        SpriteLoader.LoadSprite(_dailyStampUiCtrl._rewardIconTx, rewardIconPath);
        _dailyStampUiCtrl._stampSp.gameObject.SetActive(false);
    }

    protected override void HandleEscapeKeyEvent()
    {
        base.HandleEscapeKeyEvent();
        Deactivate();
    }

    #region Event
    #region Button Handler
    void HandleClickConfirmBt()
    {
        // Confirming leaves the game through the Android activity exit instead of just closing the
        // pop-up.
        UnityToAndroid.RalratiaActivityExit();
    }

    void HandleClickCancelBt()
    {
        Deactivate();
    }
    #endregion
    #endregion
}
