/// <summary>
/// Carries a battle result and an optional callback for the battle result popup, which runs the
/// callback once on close. The delay-close flag defaults to false.
/// </summary>
public class BattleResultUiData : PopUpUiData
{
    public BattleResultData _battleResultData;

    public CallbackType _cb;

    public BattleResultUiData(BattleResultData battleResultData, CallbackType cb = null, bool isCloseAfterDelayTime = false)
        : base(UiId.PopUpUi_BattleResult, isCloseAfterDelayTime)
    {
        _battleResultData = battleResultData;
        _cb = cb;
    }
}
