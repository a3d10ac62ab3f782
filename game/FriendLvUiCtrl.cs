/*
 * Sets its level label to the "lv" caption from CapDbMgr, filled with the level.
 */
using UnityEngine;

public class FriendLvUiCtrl : UiCtrl
{
    public UILabel _FriendLvLb;

    public FriendLvUiCtrl() : base()
    {

    }

    public void UpdateUi(int lv)
    {
		_FriendLvLb.text = CapDbMgr.GetCap("lv",lv);
    }

}
