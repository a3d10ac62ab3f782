/// <summary>
/// Carries the battle popup's title and the callback run on confirm, always tagged with the battle
/// mode select popup's UI id.
/// </summary>
public class BattleModeSelectPopUpUiData : PopUpUiData
{
	public string _battleTitle;
	public CallbackType _successCb;

	/////////////////////////////////////////////////
	// Init

	public BattleModeSelectPopUpUiData(string battleTitle, CallbackType successCb) : base(UiId.PopUpUi_BattleModeSelectPopUpUi)
	{
		_battleTitle = battleTitle;
		_successCb = successCb;
	}
}
