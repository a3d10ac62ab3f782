/*
 * Forwards a click to the CharSelectUiCtrl on _charSelectUi to move the selection one leader left.
 */
using UnityEngine;

/// <summary>
/// OnClick.
/// </summary>
public class CharSelectUiSelectLeftLeaderBtCtrl:UiCtrl
{
	public GameObject _charSelectUi = null;
	void OnClick()
	{
		_charSelectUi.GetComponent<CharSelectUiCtrl>().HandleClickSelectLeftLeaderBt();
	}
}
