using UnityEngine;

/// <summary>
/// Forwards a click to the delete-friend handler of the owning pop-up.
/// </summary>
public class LeaderInfoPopUpUi_DeleteFriendBtCtrl : UiCtrl
{
	public LeaderInfoPopUpUiCtrl _uiCtrl;

	public void OnClick ()
	{
		_uiCtrl.HandleClickDeleteFriendBtEvent ();
	}
}
