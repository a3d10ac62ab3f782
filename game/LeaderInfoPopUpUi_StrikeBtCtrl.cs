using UnityEngine;

/// <summary>
/// Forwards a click to the strike handler, which has an empty body.
/// </summary>
public class LeaderInfoPopUpUi_StrikeBtCtrl : UiCtrl
{
	public LeaderInfoPopUpUiCtrl _uiCtrl;

	public void OnClick ()
	{
		_uiCtrl.HandleClickStrikeBtEvent ();
	}
}
