/// <summary>
/// Popup data holding the reward card, of which KaizinCardRewardUiCtrl reads only the id and
/// new-card flag; delayed close defaults to off.
/// </summary>
public class KaizinCardRewardUiData : PopUpUiData
{
    #region Property
    /// <summary>
    /// カードデータ
    /// </summary>
    public CardDataCv _kaizinCardDataCv;
    #endregion

    #region Constructor
    public KaizinCardRewardUiData(UiId uiId, CardDataCv kaizinCardDataCv, bool isCloseAfterDelayTime = false)
        : base(uiId, isCloseAfterDelayTime)
    {
        _kaizinCardDataCv = kaizinCardDataCv;
    }

    #endregion
}
