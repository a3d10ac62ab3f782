using UnityEngine;

/// <summary>
/// Forwards a click to the friend-request handler of the owning pop-up.
/// </summary>
public class LeaderInfoPopUpUi_ReqFriendBtCtrl : UiCtrl
{
	public LeaderInfoPopUpUiCtrl _uiCtrl;

	public void OnClick ()
	{
		_uiCtrl.HandleClickReqFriendBtEvent ();
	}
}
