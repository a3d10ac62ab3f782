/*
 * Requests agit data whenever the control is activated. When the response arrives, it loads the
 * agit's illustration tinted with the color stored in its database entry.
 */
using System;
using UnityEngine;

public class AgitUiCtrl : UiCtrl
{
    public UITexture _agitImageTx;

    public void ActivateAndUpdateUi()
    {
        Activate();
    }

    public override void Activate()
    {
        base.Activate();
        ClCvEventMgr.SendReqAgitDataCvEvent(HandleResAgitDataCvEvent);
    }

    void HandleResAgitDataCvEvent(EventArgs eventArgs)
    {
        var args = eventArgs as ClCvEventMgr.ResAgitDataCvEventArgs;

        var _agitDataCv = args._agitDataCv;
        
        var _agitDbData = AgitDbMgr.Instance.GetAgitDataDb(_agitDataCv._id);

        // The three-argument Color constructor leaves alpha at 1.
        SpriteLoader.LoadSprite(_agitImageTx, _agitDbData.illustPath, new Color(_agitDbData.color._r, _agitDbData.color._g, _agitDbData.color._b));
    }

    void OnClick()
    {
    }
}
