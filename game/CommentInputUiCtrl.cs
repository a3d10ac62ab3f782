/*
 * Pop-up for writing a comment to another player. On activation it shows the receiver's leader
 * name, the letter limit and the optional greeting text. If points can be earned today, it also
 * shows the time left until the point reset. Each edit updates the letter count. Send runs the
 * curse filter. Accepted text is sent as an event and the pop-up closes at once. When the server
 * answers, a points pop-up is shown, or the community message list is refreshed if messages were
 * deleted.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class CommentInputUiCtrl : PopUpUiCtrl
{
    public UILabel _receiverLeaderNameLb;
    public UILabel _maxCommentLetterCountLb;
    public UIInput _commentIn;
    public UILabel _curCommentLetterCountLb;
    public UILabel _conspiracyPointLb;

    private CommentInputUiData _uiData;

    private void Awake()
    {
        AwakeUi(UiId.PopUpUi_CommentInputPopUpUi);
    }

    public override void Init()
    {
        base.Init();
        // The same configured limit caps the input and is shown in both count labels.
        _commentIn.maxChars = ClientViewConst._data.MaxCommentLetterCount;
    }

    public override void ActivateAndUpdateUi(PopUpUiData uiData, CallbackType deactivateCb)
    {
        base.ActivateAndUpdateUi(uiData, deactivateCb);
        _uiData = uiData as CommentInputUiData;
        UpdateUi(_uiData);
    }

    public void UpdateUi(CommentInputUiData uiData)
    {
        _receiverLeaderNameLb.text = CapDbMgr.GetCap("receiver_leader_name", uiData._receiverLeaderName);
        _maxCommentLetterCountLb.text = CapDbMgr.GetCap("comment_letter_count", ClientViewConst._data.MaxCommentLetterCount);
        _commentIn.text = uiData._greetingMsg;
        // The point hint is shown only when the data says points can be earned today.
        NGUITools.SetActive(_conspiracyPointLb.gameObject, uiData._getConspiracyPointToday);
        if (uiData._getConspiracyPointToday)
        {
            // Only the time of day counts. The reset is treated as recurring every day at that
            // time.
            TimeSpan resetTime = uiData._conspiracyPointResetDateTime.TimeOfDay;
            TimeSpan curTime = TimeMgr.GetCurServerDateTime().TimeOfDay;
            TimeSpan timeGap = TimeSpan.Zero;
            // Example: reset 04:00 and now 01:15 gives 2:45.
            if (resetTime > curTime)
            {
                timeGap = resetTime - curTime;
            }
            else
            {
                // Only the time of day of this date is used, as the end of the current day.
                DateTime end = new DateTime(1, 1, 1, 23, 59, 59);
                TimeSpan endTime = end.TimeOfDay;
                // Example: reset 04:00 and now 22:30 gives 23:59:59 − 22:30 + 4:00 = 5:29:59,
                // which is shown as 5 hours 29 minutes.
                timeGap = endTime - curTime + resetTime;
            }
            int point = 20;
            // Only hours and minutes reach the caption. Seconds are dropped.
            _conspiracyPointLb.text = CapDbMgr.GetCap("conspiracy_point_by_send_comment", timeGap.Hours, timeGap.Minutes, point);
        }
        UpdateCurCommentLetterCount();
    }

    private void UpdateCurCommentLetterCount()
    {
        _curCommentLetterCountLb.text = CapDbMgr.GetCap("string_slash_string_no_space",
            _commentIn.text.Length, ClientViewConst._data.MaxCommentLetterCount);
    }

    public override void Reset()
    {
        base.Reset();
        // Clears the typed text so the next activation starts empty unless a greeting is set.
        _commentIn.text = string.Empty;
    }

    protected override void HandleEscapeKeyEvent()
    {
        base.HandleEscapeKeyEvent();
        Deactivate();
    }

    public void HandleClickSendBtEvent()
    {
        // The text that is filtered and sent is read from the input's label. A true result lets it
        // be sent. Otherwise a filter message pop-up is queued and this pop-up stays open.
        bool isOkayComment = CurseFilterDbMgr.Instance.CurseSearch(_commentIn.label.text, ClientConstDataMgr.Instance._curNationType, CurseFilterType.Message);
        
        if (isOkayComment == true)
        {
            // The reply id from the pop-up data travels with the comment. The callback below runs
            // when the response event arrives.
            ClCvEventMgr.SendSendCommentEvent(new ClCvEventMgr.SendCommentEventArgs(
            _uiData._receiverPlayerId, _commentIn.label.text, _uiData._repliedMsgId),
            (EventArgs eventArgs) =>
            {
                ClCvEventMgr.ResCommentEventArgs resEventArgs = eventArgs as ClCvEventMgr.ResCommentEventArgs;
                if (resEventArgs._acquiredConspiracyPnt > 0)
                {
                    int point = resEventArgs._acquiredConspiracyPnt;
                    string conspiracy = CapDbMgr.GetCap("popup_msg_conspiracy_pnt_acquired", point);
                    // When messages were deleted, UpdateMsgList is handed to the points pop-up's
                    // data instead of being called here.
                    if (resEventArgs._deletedMsgList != null && resEventArgs._deletedMsgList.Count > 0)
                    {
                        MsgPopUpUiData conspiracyPopup = new MsgPopUpUiData(UiId.PopUpUi_Msg, conspiracy, false, UpdateMsgList);
                        CvEventMgr.SendActivateQueuedPopUpUiEvent(new CvEventMgr.ActivateQueuedPopUpUiEventArgs(conspiracyPopup, null));
                    }
                    else
                    {
                        PopUpUiData conspiracyPopup = new MsgPopUpUiData(UiId.PopUpUi_Msg, conspiracy, null, MsgPopUpUiType.CloseByTouch);
                        CvEventMgr.SendActivateQueuedPopUpUiEvent(new CvEventMgr.ActivateQueuedPopUpUiEventArgs(conspiracyPopup, null));
                    }                
                }
                else
                {
                    // With no points earned, a list refresh happens directly, and only if the
                    // response reports deleted messages.
                    if (resEventArgs._deletedMsgList != null && resEventArgs._deletedMsgList.Count > 0)
                    {
                        UpdateMsgList();
                    }
                }
            });
            // The pop-up closes right after sending, without waiting for the response. The
            // callback above uses no fields of this pop-up's UI.
            Deactivate();
        }
        else 
        {
            string msg = CapDbMgr.GetCap("cuss_filter_message");
            ClientViewFunc.ActivateQueuedSimpleMsgPopUpUi(msg);
        }
    }

    private void UpdateMsgList()
    {
        // A refresh happens only when the community scene is current and its message tab is
        // selected. In any other case nothing is requested.
        if (GetRootUiCtrl()._curSceneUiId == UiId.CommunitySceneUi)
        {
            UiCtrl Ui = GetRootUiCtrl().GetChildUiCtrl(UiId.CommunitySceneUi);
            CommunitySceneUiCtrl communitySceneUiCtrl = Ui as CommunitySceneUiCtrl;

            if (communitySceneUiCtrl != null && communitySceneUiCtrl._curTabButtonType == CommunitySceneUiCtrl.TabButtonType.MsgBtType)
            {
                // Requests fresh message data and passes the response straight to the community
                // scene update event.
                ClCvEventMgr.SendReqMsgDataEvent(null, (EventArgs eventArgs) =>
                {
                    ClCvEventMgr.ResMsgDataEventArgs resMsgDataEventArgs = eventArgs as ClCvEventMgr.ResMsgDataEventArgs;
                    CvEventMgr.SendUpdateCommunitySceneUiEvent(resMsgDataEventArgs);
                });
            }
        }
    }

    public void HandleClickCancelBtEvent()
    {
        Deactivate();
    }

    public void OnInput()
    {
        // Keeps the shown letter count in step with the input after each edit.
        UpdateCurCommentLetterCount();
    }
}
