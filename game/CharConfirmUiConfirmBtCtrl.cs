/*
 * Forwards a click to the CharConfirmUiCtrl on _charConfirmUi, which checks the typed player name
 * before anything is sent.
 */
using UnityEngine;

/// <summary>
/// OnClick.
/// </summary>
public class CharConfirmUiConfirmBtCtrl:UiCtrl
{
	public GameObject _charConfirmUi = null;
	void OnClick()
	{
		_charConfirmUi.GetComponent<CharConfirmUiCtrl>().HandleClickCharConfirmUiConfirmBt();
	}
}
