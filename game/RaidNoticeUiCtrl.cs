/*
 * Raid notice button. Enable and Disable switch its collider and tint the background white or
 * grey, and a click is passed to MissionUiCtrl.
 */
using UnityEngine;

public class RaidNoticeUiCtrl : UiCtrl
{
    public MissionUiCtrl _MissionUiCtrl;

    public UISprite _BgSp;

    public RaidNoticeUiCtrl() : base(){}

    public void Enable()
    {
        this.gameObject.collider.enabled = true;
        this._BgSp.color = Color.white;
    }

    public void Disable()
    {
        this.gameObject.collider.enabled = false;
        this._BgSp.color = Color.grey;
    }

    public void OnClick()
    {
        this._MissionUiCtrl.HandleClickRaidNoticeUi();
    }
}
