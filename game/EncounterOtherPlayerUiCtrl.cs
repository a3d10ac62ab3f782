/*
 * Encounter popup for a player who is not a friend. It adds the other-leader description and
 * offers a friend request or an ignore.
 */
using UnityEngine;

public class EncounterOtherPlayerUiCtrl : EncounterUiCtrl
{
    #region Public functions
    public EncounterOtherPlayerUiCtrl() : base() {}
    public override void UpdateUi(EncounterPlayerCvData cvData)
    {
        base.UpdateUi(cvData);
        
        _encounterDescLb.text = CapDbMgr.GetCap("encounter_other_leader", cvData._name);
    }
    // 友達申請をする
    public void HandleClickReqFriendBtEvent()
    {
        // Both buttons close the popup and unload the encounter effect loaded by EncounterUiCtrl
        // before sending their event.
        Deactivate();

        SfxManager.instance.UnloadSfx(_effect);

        ClCvEventMgr.SendReqRequestFriendToOtherPlayerEvent(new ClCvEventMgr.ReqRequestFriendToOtherPlayerEventArgs(_encounterPlayerCvData._playerId), (eventArgs) =>
        {
            var args = eventArgs as ClCvEventMgr.ResRequestFriendToOtherPlayerEventArgs;

            // An error code of 0 means success and shows a touch-to-close message; any other code
            // goes to the friend request error popup.
            if (args._error == 0)
            {
                ClientViewFunc.ActivateMsgPopUpUi(CapDbMgr.GetCap("request_friend"), MsgPopUpUiType.CloseByTouch);
            }
            else
            {
                ClientViewFunc.ActivateRequestFriendErrorPopUp(args._error);
            }
        });
    }

    // 出会い画面を終了する
    public void HandleClickIgnoreBtEvent()
    {
        Deactivate();

        SfxManager.instance.UnloadSfx(_effect);

        ClCvEventMgr.SendIgnoreOtherPlayerEvent(null);
    }
    #endregion
}
