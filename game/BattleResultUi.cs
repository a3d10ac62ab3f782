/*
 * Base for battle result pop-ups that show the coins won on a digit board that counts up.
 * UpdateBattleResultUi must be called to store the result data and start the count. A click during
 * the count jumps the board to its final value. A click after the count has ended closes the
 * pop-up and plays a sound. Subclasses can override the end check, the skip step and the coin
 * lookup.
 */
using UnityEngine;

public abstract class BattleResultUi : PopUpUiCtrl
{
    public GameObject moneyLb;
    protected BattleResultData _battleResultData;

    private void Awake()
    {
        AwakeUi(UiId.PopUpUi_BattleResult);
    }

    public override void ActivateAndUpdateUi(PopUpUiData uiData, CallbackType deactivateCb)
    {
        base.ActivateAndUpdateUi(uiData, deactivateCb);
    }

    public override void Activate()
    {
        base.Activate();
    }

    public void UpdateBattleResultUi(BattleResultData battleResultData)
    {
        _battleResultData = battleResultData;

        long acquiredCoin = GetAcquiredCoin();

        moneyLb.GetComponent<SfxDigitBoard>().SetNumberWindingSmart(acquiredCoin, 0.1f, 3f);
    }

    private void OnClick()
    {
        // The first click only finishes the count. A later click closes the pop-up, but only if
        // IsPossibleToClick allows it.
        if (IsAllEndWinding() == true)
        {
            if (IsPossibleToClick() == true)
            {
                Deactivate();
                ClientViewConst._soundMgrCtrl.OneShotPlay("system_resulttouch");
            }
        }
        else
        {
            UpdateNumberUi();
        }
    }

    protected virtual bool IsAllEndWinding()
    {

        bool endWinding = true;

        return moneyLb.GetComponent<SfxDigitBoard>().isEndWinding == endWinding;
    }

    protected virtual void UpdateNumberUi()
    {
        // Winding is turned off before the final number is set, so the jump is not animated by the
        // count-up.
        moneyLb.GetComponent<SfxDigitBoard>().windingMode = false;
        moneyLb.GetComponent<SfxDigitBoard>().SetNumber(GetAcquiredCoin());
    }

    protected virtual long GetAcquiredCoin()
    {
        // Coin is 0 when either the result data or its reward data has not been set.
        long coin = 0;

        if (_battleResultData != null &&
            _battleResultData._battleRewardData != null)
        {
            coin = _battleResultData._battleRewardData._coin;
        }

        return coin;
    }
}
