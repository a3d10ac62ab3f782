/*
 * Store button; while disabled, clicks are ignored, otherwise it opens the review page.
 */
using UnityEngine;

public class InviteScene_PlayStore_BtCtrl : InviteScene_BtCtrl
{
	public InviteScene_PlayStore_BtCtrl()
	{
	}

	void  OnClick()
	{
		if(enabled == false )
		{
			return;
		}

		_plugin.GoToStore();
	}
}
