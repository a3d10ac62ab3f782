/*
 * Forwards a click to the CharSelectSceneUiCtrl on _charSelectUi, which shows the selection UI
 * again and hides confirmation.
 */
using UnityEngine;

/// <summary>
/// OnClick.
/// </summary>
public class CharConfirmUiCancelBtCtrl:UiCtrl
{
	public GameObject _charSelectUi = null;
	void OnClick()
	{
		_charSelectUi.GetComponent<CharSelectSceneUiCtrl>().HandleClickCharConfirmUiCancelBt();
	}
}
