/*
 * Forwards a left arrow click to the normal area select page.
 */
using UnityEngine;

public class AreaSelectUi_LeftArrowBtCtrl : UiCtrl
{
	public NormalAreaSelectPageUiCtrl _areaSelectUiCtrl;
	
	
	private void OnClick()
	{
		_areaSelectUiCtrl.HandleClickLeftArrowBtCtrl();
	}
}
