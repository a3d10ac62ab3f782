/*
 * Carries what the comment pop-up needs: the receiver's id and leader name, whether today's point
 * hint is shown, the reset time (only its time of day is used), an optional greeting and the
 * replied message id. The greeting defaults to empty and the reply id to -1, and that id is sent
 * unchanged with the comment.
 */
using System;

public class CommentInputUiData : PopUpUiData
{
    public long _receiverPlayerId { get; private set; }
    public string _receiverLeaderName { get; private set; } 
    public bool _getConspiracyPointToday { get; private set; }
    public DateTime _conspiracyPointResetDateTime { get; private set; }
    public string _greetingMsg;
    public long _repliedMsgId;

    public CommentInputUiData(long receiverPlayerId, string receiverLeaderName, bool getConspiracyPointToday, DateTime conspiracyPointResetDateTime,
        string greetingMsg = "", long repliedMsgId = -1) : 
        base(UiId.PopUpUi_CommentInputPopUpUi, false)
    {
        _receiverPlayerId = receiverPlayerId;
        _receiverLeaderName = receiverLeaderName;
        _getConspiracyPointToday = getConspiracyPointToday;
        _conspiracyPointResetDateTime = conspiracyPointResetDateTime;
        _greetingMsg = greetingMsg;
        _repliedMsgId = repliedMsgId;
    }
}
