/// <summary>
/// Holds the reward count, icon path, display name and a no-argument callback for a reward
/// confirmation pop-up whose UI id the caller chooses.
/// </summary>
public class CollectionRewardConfirmPopUpUiData : PopUpUiData
{
    public int _rewardCount;
    public string _rewardIconPath;
    public string _rewardName;
    public CallbackType _cb;

    public CollectionRewardConfirmPopUpUiData(UiId uiId,
        int rewardCount, string rewardIconPath, string rewardName, CallbackType cb) :
        base(uiId, false)
    {
        _rewardCount = rewardCount;
        _rewardIconPath = rewardIconPath;
        _rewardName = rewardName;
        _cb = cb;
    }
}
