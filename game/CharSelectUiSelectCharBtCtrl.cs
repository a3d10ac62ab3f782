/*
 * Forwards a click to the CharSelectUiCtrl on _charSelectUi to confirm the selected leader.
 */
using UnityEngine;

/// <summary>
/// OnClick.
/// </summary>
public class CharSelectUiSelectCharBtCtrl:UiCtrl
{
	public GameObject _charSelectUi = null;
	void OnClick()
	{
		_charSelectUi.GetComponent<CharSelectUiCtrl>().HandleClickSelectCharBt();
	}
}
