/*
 * Reward confirmation pop-up. On activation it shows the reward icon, count and name. The confirm
 * button closes it. Closing runs the data's callback once and then clears it.
 */
using UnityEngine;

public class CollectionRewardConfirmUiCtrl : PopUpUiCtrl
{
    public UITexture _rewardIconTx;
    public UILabel _rewardCountLb;
    public SimpleButtonCtrl _confirmBt;
    public UILabel _rewardNameLb;
    CollectionRewardConfirmPopUpUiData _uiData;
    
    /// <summary>
    /// Once set, every later Deactivate call returns at once. Nothing in this class resets the
    /// flag.
    /// </summary>
    bool _destroyed = false;
    private void Awake()
    {
        AwakeUi(UiId.PopUpUi_CollectionRewardConfirmUi);
    }

    public override void ActivateAndUpdateUi(PopUpUiData uiData, CallbackType deactivateCb)
    {
        base.ActivateAndUpdateUi(uiData, deactivateCb);
        _uiData = uiData as CollectionRewardConfirmPopUpUiData;
        SpriteLoader.LoadSprite(_rewardIconTx, _uiData._rewardIconPath);
        _rewardCountLb.text = _uiData._rewardCount.ToString();
        _rewardNameLb.text = _uiData._rewardName;
    }

    public override void DefaultButtonHandler(UiCtrl sender)
    {
        if (sender.Equals(_confirmBt))
        {
            Deactivate();
        }
    }

    public override void Deactivate()
    {
        if (_destroyed)
            return;

        _destroyed = true;
        if (_uiData != null)
        {
            if (_uiData._cb != null)
            {
                _uiData._cb.Invoke();
                // The callback is cleared after it runs, so it cannot fire a second time.
                _uiData._cb = null;
            }
        }

        base.Deactivate();
    }
}
