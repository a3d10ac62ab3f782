/*
 * Popup data holding the changed item stack whose itemId and delta NormalItemRewardUiCtrl
 * displays; delayed close defaults to off.
 */
using static Entity;

public class NormalItemRewardUiData : PopUpUiData
{
    #region Property

    /// <summary>
    /// 報酬アイテム
    /// </summary>
    public ItemStackChanged _normalItem;
    #endregion

    #region Constructor
    public NormalItemRewardUiData(UiId uiId, ItemStackChanged normalItem, bool isCloseAfterDelayTime = false)
        : base(uiId, isCloseAfterDelayTime)
    {
        _normalItem = normalItem;
    }
    #endregion
}
