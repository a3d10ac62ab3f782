/*
 * Tints the label with the button's pressed color while held, white on release.
 */
using UnityEngine;

public class BottomMenuUi_BtCtrl : UiCtrl
{
	public UILabel _btNameLb;

	void OnPress( bool isPressed )
	{
		if( isPressed )
		{
			_btNameLb.color = GetComponent<UIButton>().pressed;
		}
		else
		{
			_btNameLb.color = UnityEngine.Color.white;
		}
	}
}
