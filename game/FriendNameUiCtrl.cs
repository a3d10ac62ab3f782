/*
 * Writes the given friend name straight into its label.
 */
using UnityEngine;

public class FriendNameUiCtrl : UiCtrl
{
    public UILabel _FriendNameLb;

    public FriendNameUiCtrl() : base()
    {

    }

    public void UpdateUi(string friendName)
    {
        _FriendNameLb.text = friendName;
    }

}
