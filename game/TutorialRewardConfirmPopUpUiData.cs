/// <summary>
/// Data for the reward confirm popup: the kind of reward confirmation, an id, a message, and an
/// optional callback run when the popup closes.
/// </summary>
public class TutorialRewardConfirmPopUpUiData : PopUpUiData
{
    public RewardConfirmUiType _rewardConfirmUiType;
    public int _tutorialDataDbId;
    public string _msg;
	public CallbackType _cb;
	
    /// <summary>
    /// Tutorial form: the id is a tutorial reward record id, which the controller looks up to get
    /// the reward type and id.
    /// </summary>
    public TutorialRewardConfirmPopUpUiData(int tutorialDataDbId, string msg, CallbackType cb)
	: base(UiId.PopUpUi_TutorialRewardConfirmUi)
    {
        this._rewardConfirmUiType = RewardConfirmUiType.TutorialReward;
        this._tutorialDataDbId = tutorialDataDbId;
        this._msg = msg;
        this._cb = cb;
    }

    /// <summary>
    /// Form for other types: the card id is stored in _tutorialDataDbId, which the controller reads
    /// directly as the reward id for repeat mission rewards. No callback is set.
    /// </summary>
    public TutorialRewardConfirmPopUpUiData(RewardConfirmUiType type, int kaizinCardDbId, string msg)
        : base(UiId.PopUpUi_TutorialRewardConfirmUi)
    {
        this._rewardConfirmUiType = type;
        this._tutorialDataDbId = kaizinCardDbId;
        this._msg = msg;
    }
}
