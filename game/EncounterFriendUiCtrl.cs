/*
 * Encounter popup for a friend. It adds the friend description line to the shared encounter
 * display and lets the player open the comment input popup or close the encounter.
 */
using UnityEngine;

public class EncounterFriendUiCtrl : EncounterUiCtrl
{
    #region Public functions
    public EncounterFriendUiCtrl() : base() { } 
    public override void ActivateAndUpdateUi(PopUpUiData uiData, CallbackType deactivateCb)
    {
        base.ActivateAndUpdateUi(uiData, deactivateCb);
    }
    public override void UpdateUi(EncounterPlayerCvData cvData)
    {
        base.UpdateUi(cvData);
        _encounterDescLb.text = CapDbMgr.GetCap("encounter_friend_leader", cvData._name);
    }
    // コメント送信画面へ
    public void HandleClickCommentBtEvent()
    {
        // The popup closes only after comment data arrives. A CommentInputUiData is then built
        // from the stored encounter player and the returned point and greeting data, and opened
        // through CvEventMgr.
        ClCvEventMgr.SendReqCommentDataEvent(null, (eventArgs) =>
        {
            Deactivate();
            var args = eventArgs as ClCvEventMgr.ResCommentDataEventArgs;
            CommentInputUiData uiData = new CommentInputUiData(_encounterPlayerCvData._playerId, _encounterPlayerCvData._name, args._getConspiracyPointToday, args._conspiracyPointResetDateTime, args._playerGreetingMsg, -1L);
            CvEventMgr.ActivatePopUpEventArgs activatePopUpEventArgs = new CvEventMgr.ActivatePopUpEventArgs(uiData);
            CvEventMgr.SendActivatePopUpEvent(activatePopUpEventArgs);
        });
    }
    // 出会い画面を終了する
    public void HandleClickIgnoreBtEvent()
    {
        Deactivate();
    }
    #endregion
    
}
