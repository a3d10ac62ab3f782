using UnityEngine;

/// <summary>
/// Forwards a click to the comment handler of the owning pop-up.
/// </summary>
public class LeaderInfoPopUpUi_CommentBtCtrl : UiCtrl
{
	public LeaderInfoPopUpUiCtrl _uiCtrl;

	public void OnClick ()
	{
		_uiCtrl.HandleClickCommentBtEvent ();
	}
}
