/*
 * Store button; while disabled, clicks are ignored, otherwise it opens the review page.
 */
using UnityEngine;

public class InviteScene_AppStore_BtCtrl : InviteScene_BtCtrl
{
	void  OnClick()
	{
		if(enabled == false )
		{
			return;
		}

		_plugin.GoToStore();
	}
}
