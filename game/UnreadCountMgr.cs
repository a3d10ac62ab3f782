using UnityEngine;
using System;
using System.Collections.Generic;

/// <summary>
/// Keeps the counts behind the unread badges: raids, messages, gifts and quest rewards from the agit
/// status (home notification) and collections whose reward is ready to take (menu collection button
/// and bottom menu). A message is unread when it was sent after the last one the player has seen.
/// </summary>
public class UnreadCountMgr : MonoBehaviour
{
    private int _unreadRaidCount = 0;

    private int _unreadCollectionCount = 0;

    public void Init()
    {
        _unreadRaidCount = 0;
        _unreadCollectionCount = 0;
        CvEventMgr.HandleUpdateMsgIdListEvent = HandleUpdateLastSeenMsgSentTimeEvent;
    }

    /// <summary>
    /// Run on every move; the badges are the same whichever screen uiId is.
    /// </summary>
    public void CheckUnreadCount(UiId uiId)
    {
        UpdateUi();
    }

    public void HandleResAgitStatusEvent(EventArgs eventArgs)
    {
        ClCvEventMgr.ResAgitStatusEventArgs typedEventArgs = eventArgs as ClCvEventMgr.ResAgitStatusEventArgs;
        _unreadRaidCount = typedEventArgs._raidCount;

        // Sent times go through the DateTime the message rows show, as the rows' new marks compare them.
        long lastSeenMsgSentTime = SaveMgr.LoadLastSeenMsgSentTime();
        int unreadMsgCount = typedEventArgs.GetMsgSentTimeList().FindAll(sentTime =>
            CommonFunc.ConvertDateTimeToServerTimeStamp(CommonFunc.ConvertServerTimeStampToDateTime(sentTime)) > lastSeenMsgSentTime).Count;
        CvEventMgr.SendUpdateMsgDataEvent(new CvEventMgr.UpdateMsgDataEventArgs(unreadMsgCount, typedEventArgs._giftsCount, typedEventArgs._eventGiftsCount,
            typedEventArgs._dailyQuestRewardCnt, typedEventArgs._eventQuestRewardCnt, typedEventArgs._achieveQuestEventRewardCnt));
        UpdateUi();
    }

    private void HandleUpdateLastSeenMsgSentTimeEvent(EventArgs eventArgs)
    {
        SaveMgr.SaveLastSeenMsgSentTime((eventArgs as CvEventMgr.UpdateLastSeenMsgSentTimeEventArgs)._lastSeenMsgSentTime);
    }

    public int HandleReqUnreadCollectionCountEvent()
    {
        return _unreadCollectionCount;
    }

    /// <summary>
    /// Counts the collections whose cards are all owned and whose reward was not taken yet.
    /// </summary>
    public void CheckCardAlbumAndUpdateUi()
    {
        ClCvEventMgr.SendReqGetCardAlbumEvent((EventArgs eventArgs) =>
        {
            ClCvEventMgr.ResGetCardAlbumEventArgs resArgs = eventArgs as ClCvEventMgr.ResGetCardAlbumEventArgs;

            List<CollectionDbData> collectionDbDataList = new List<CollectionDbData>();
            CollectionDbMgr.Instance.GetCollectionDbDataList(ref collectionDbDataList);

            int count = 0;
            foreach (CollectionDbData collectionDbData in collectionDbDataList)
            {
                if (!resArgs._collectedCardList.Contains(collectionDbData.id) && IsAllCardsCollected(collectionDbData, resArgs._cardIdHashSet))
                {
                    count++;
                }
            }
            _unreadCollectionCount = count;

            UpdateUi();
        });
    }

    public void HandleUpdateCollectionUnreadCountEvent()
    {
        CheckCardAlbumAndUpdateUi();
    }

    /// <summary>
    /// Shows the counts of the login's agit status once a new session has reached Home; its messages
    /// count from the next agit status.
    /// </summary>
    public void UpdateIconCountCreatePlayer()
    {
        ClientLogicCtrl clCtrl = ClCvCommonInterface.Instance._clCtrl;
        CvEventMgr.SendUpdateMsgDataEvent(new CvEventMgr.UpdateMsgDataEventArgs(0, clCtrl.GetGiftCount(), clCtrl.GetEventGiftCount(),
            clCtrl.GetDailyQuestRewardCnt(), clCtrl.GetEventQuestRewardCnt(), clCtrl.GetAchieveQuestRewardCnt()));
        UpdateUi();
    }

    private void UpdateUi()
    {
        CvEventMgr.SendUpdateHomeNotificationUnreadCount(new CvEventMgr.UpdateHomeNotificationUnreadCountArgs(_unreadRaidCount));
        CvEventMgr.SendUpdateUnreadExistEvent(new CvEventMgr.UpdateUnreadExistEventArgs(_unreadCollectionCount > 0));
    }

    /// <summary>
    /// Card slots with id 0 are empty and not needed.
    /// </summary>
    private bool IsAllCardsCollected(CollectionDbData collectionDbData, HashSet<int> cardIdHashSet)
    {
        int[] cardIds = { collectionDbData.kaizinCard1, collectionDbData.kaizinCard2, collectionDbData.kaizinCard3, collectionDbData.kaizinCard4, collectionDbData.kaizinCard5 };

        foreach (int cardId in cardIds)
        {
            if (cardId != 0 && !cardIdHashSet.Contains(cardId))
            {
                return false;
            }
        }

        return true;
    }
}
