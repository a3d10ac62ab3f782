/*
 * Forwards a click to the CharSelectUiCtrl on _charSelectUi to move the selection one leader
 * right.
 */
using UnityEngine;

/// <summary>
/// OnClick.
/// </summary>
public class CharSelectUiSelectRightLeaderBtCtrl:UiCtrl
{
	public GameObject _charSelectUi = null;
	void OnClick()
	{
		_charSelectUi.GetComponent<CharSelectUiCtrl>().HandleClickSelectRightLeaderBt();
	}
}
