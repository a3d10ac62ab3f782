/*
 * Keeps a pending flag and an attached number for each notice type, and turns set flags into
 * queued popups when UpdateNotifyMsg runs. Flags are raised by SetNotifyMsg or by the two
 * client-core handlers that InitEventHandler registers. They are cleared by ClearNotifyMsg, by
 * SkipNotifyMsg, or by UpdateNotifyMsg as it shows each notice. Init must run first: every method
 * indexes the dictionary directly, so a type with no entry throws KeyNotFoundException.
 */
using System.Collections.Generic;

public class NotifyMsgProcessor
{
    // 表示情報データ
    public class InformMsgData
    {
        /// <summary>
        /// Set to true to request the notice; UpdateNotifyMsg resets it when it queues the popup,
        /// so one request shows at most one popup.
        /// </summary>
        public bool  _needInform;       // 表示が必要か
        /// <summary>
        /// Number passed into the caption or popup for the types that use one (secret ticket, the
        /// two reward types, the repeat mission). It keeps its last value after the flag is
        /// cleared, and only HandleNotifyMsgEvent writes it.
        /// </summary>
        public int   _value;            // お知らせ付帯値
    }

    /// <summary>
    /// Values are mutable reference objects, so callers change the flag in place on the looked-up
    /// entry without writing it back.
    /// </summary>
    private Dictionary<NotifyMsgType, InformMsgData> _informMsgDic = new Dictionary<NotifyMsgType, InformMsgData>();

    /** ------------------------------------------------------------
     *  初期化・終了処理
       ------------------------------------------------------------ */
    public NotifyMsgProcessor()
    {
    }
    
    public void Init()
    {
        // Relies on the enum being contiguous from AcquiredNewSecretTicket up to MaxMsgTypeCount; a type
        // before the first or after MaxMsgTypeCount gets no entry. A second Init throws on the duplicate keys.
        for (NotifyMsgType i = NotifyMsgType.AcquiredNewSecretTicket; i < NotifyMsgType.MaxMsgTypeCount; i++)
        {
            _informMsgDic.Add(i, new InformMsgData());
        }
    }
    
    public void InitEventHandler()
    {
        // ClientCore
        ClCvEventMgr.HandleNotifyOpenNewAreaEvent = HandleNotifyOpenNewAreaEvent;
        // Plain assignment rather than +=, so this replaces any handler set before and only the
        // last processor to call this gets these events.
        ClCvEventMgr.HandleNotifyMsgEvent = HandleNotifyMsgEvent;
    }
    
    public void Uninit()
    {
    }
    
    /** ------------------------------------------------------------
     *  データ操作
       ------------------------------------------------------------ */
    // 告知メッセージを出すことを通達する。
    public void SetNotifyMsg(NotifyMsgType notifyMsgType)
    {
        // Throws KeyNotFoundException for a type that Init did not add, and also if Init has not
        // run.
        InformMsgData informMsgData = _informMsgDic[notifyMsgType];
        informMsgData._needInform = true;
    }

    // 告知メッセージを出さないことを通達する。
    public void ClearNotifyMsg(NotifyMsgType notifyMsgType)
    {
        InformMsgData informMsgData = _informMsgDic[notifyMsgType];
        informMsgData._needInform = false;
    }

    // 要求された告知が必要か返す
    public bool NeedNotifymsg(NotifyMsgType notifyMsgType)
    {
        InformMsgData informMsgData = _informMsgDic[notifyMsgType];
        return informMsgData._needInform;
    }
    
    // 必要な告知を全て排除する
    public void SkipNotifyMsg()
    {
        // Setting a field on each value during the foreach is allowed, because the dictionary
        // itself is not modified.
        foreach (KeyValuePair<NotifyMsgType, InformMsgData> item in _informMsgDic)
        {
            item.Value._needInform = false;
        }
    }
    
    /** ------------------------------------------------------------
     *  告知解消（出力処理）
       ------------------------------------------------------------ */
    // 各種告知の出力
    // 優先順位 : 秘密のきっぷ > エリア開放 > エリアなし > ステージ開放 > ミッション開放 > 他
    public void UpdateNotifyMsg()
    {
        // 秘密のきっぷ取得
        InformMsgData acquiredNewSecretTicketData = _informMsgDic[NotifyMsgType.AcquiredNewSecretTicket];
        // The secret ticket notice is checked on its own, ahead of the area group, so one call can
        // queue it together with other popups.
        if (acquiredNewSecretTicketData._needInform)
        {
            acquiredNewSecretTicketData._needInform = false;
            
            string acquireHiramekiTicket = CapDbMgr.GetCap("acquire_hirameki_ticket", acquiredNewSecretTicketData._value);
            ClientViewFunc.ActivateQueuedSimpleMsgPopUpUi(acquireHiramekiTicket);

            // 秘密のきっぷ更新イベントを送る
            CvEventMgr.SendUpdateHiramekiTicketEvent(null);
        }
        
        // エリア開放を、なし、ステージ開放、ミッション開放よりも優先する
        if (_informMsgDic[NotifyMsgType.OpenNewArea]._needInform
         || _informMsgDic[NotifyMsgType.OpenNewStage]._needInform
         || _informMsgDic[NotifyMsgType.OpenNewMission]._needInform
         || _informMsgDic[NotifyMsgType.NoAreaRemain]._needInform)
        {
            // Only one popup comes out of this group, chosen in the order OpenNewArea,
            // NoAreaRemain, OpenNewStage, OpenNewMission. For example, with stage and mission both
            // set, only "open_new_stage" is queued. The OR test above only decides whether the
            // group is entered, so its different order does not matter.
            string openNewArea = string.Empty;
            if (_informMsgDic[NotifyMsgType.OpenNewArea]._needInform)
            {
                openNewArea = CapDbMgr.GetCap("open_new_area");
                ClientViewFunc.ActivateQueuedSimpleMsgPopUpUi(openNewArea);
            }
            else if (_informMsgDic[NotifyMsgType.NoAreaRemain]._needInform)
            {
                openNewArea = CapDbMgr.GetCap("no_area_remain");
                ClientViewFunc.ActivateQueuedSimpleMsgPopUpUi(openNewArea);
            }
            else if (_informMsgDic[NotifyMsgType.OpenNewStage]._needInform)
            {
                openNewArea = CapDbMgr.GetCap("open_new_stage");
                ClientViewFunc.ActivateQueuedSimpleMsgPopUpUi(openNewArea);
            }
            else if (_informMsgDic[NotifyMsgType.OpenNewMission]._needInform)
            {
                openNewArea = CapDbMgr.GetCap("open_new_mission");
                ClientViewFunc.ActivateQueuedSimpleMsgPopUpUi(openNewArea);
            }

            // All four flags are cleared together, so a lower-priority notice that lost out is
            // dropped, not kept for the next call.
            _informMsgDic[NotifyMsgType.OpenNewArea]._needInform = false;
            _informMsgDic[NotifyMsgType.OpenNewStage]._needInform = false;
            _informMsgDic[NotifyMsgType.OpenNewMission]._needInform = false;
            _informMsgDic[NotifyMsgType.NoAreaRemain]._needInform = false;
        }

        // The two reward notices and the repeat-mission notice are each checked independently
        // after the area group. The order of these blocks decides the order in which their popups
        // are queued.
        InformMsgData rewardCspByMissionCards = _informMsgDic[NotifyMsgType.RewardCspByMissionCards];
        if (rewardCspByMissionCards._needInform)
        {
            // 演出が表示されなかった場合を考えて、いちおうここで表示する
            rewardCspByMissionCards._needInform = false;

            string msg = CapDbMgr.GetCap("acquired_mission_all_cards_and_reward_csp", rewardCspByMissionCards._value);
            ClientViewFunc.ActivateQueuedSimpleMsgPopUpUi(msg);
        }

        InformMsgData rewardCspToGiftBox = _informMsgDic[NotifyMsgType.RewardCspToGiftBox];
        if (rewardCspToGiftBox._needInform)
        {
            // 演出が表示されなかった場合を考えて、いちおうここで表示する
            rewardCspToGiftBox._needInform = false;

            string msg = CapDbMgr.GetCap("acquired_mission_all_cards_and_reward_csp", rewardCspToGiftBox._value);
            ClientViewFunc.ActivateQueuedSimpleMsgPopUpUi(msg);
        }

        InformMsgData completeBattleMissionRepeat = _informMsgDic[NotifyMsgType.CompleteBattleMissionRepeat];
        if (completeBattleMissionRepeat._needInform)
        {
            completeBattleMissionRepeat._needInform = false;

            string partGetMsg = CapDbMgr.GetCap("battle_mission_repeat_complete_reward");
            // Unlike the others, this notice queues a reward-confirm popup built from _value and
            // the caption, rather than a simple message popup.
            PopUpUiData popUpUiData = new TutorialRewardConfirmPopUpUiData(RewardConfirmUiType.CompleteBattleMissionRepeatReward, completeBattleMissionRepeat._value, partGetMsg);   // カードGET演出
            CvEventMgr.SendActivateQueuedPopUpUiEvent(new CvEventMgr.ActivateQueuedPopUpUiEventArgs(popUpUiData));
        }
    }

    private void HandleNotifyMsgEvent(System.EventArgs eventArgs)
    {
        ClCvEventMgr.NotifyMsgEventArgs realEventArgs = eventArgs as ClCvEventMgr.NotifyMsgEventArgs;
        // Sets the value as well as the flag; a second event of the same type before
        // UpdateNotifyMsg overwrites the earlier value.
        InformMsgData informMsgData = _informMsgDic[realEventArgs._type];
        informMsgData._needInform = true;
        informMsgData._value = realEventArgs._value;
    }

    private void HandleNotifyOpenNewAreaEvent(System.EventArgs eventArgs)
    {
        ClCvEventMgr.NotifyOpenNewAreaEventArgs realEventArgs = eventArgs as ClCvEventMgr.NotifyOpenNewAreaEventArgs;

        // An area id that has no data in the area database means nothing is left to open, so the
        // NoAreaRemain notice is raised instead.
        if (AreaDbMgr.Instance.IsExistAreaDbData(realEventArgs._areaDbId))
        {
            InformMsgData informMsgData = _informMsgDic[NotifyMsgType.OpenNewArea];
            informMsgData._needInform = true;
        }
        else
        {
            // 開放すべきエリアが存在しないなら、NoAreaRemain
            InformMsgData informMsgData = _informMsgDic[NotifyMsgType.NoAreaRemain];
            informMsgData._needInform = true;
        }
    }
}
