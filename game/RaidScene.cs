/*
 * Serves the raid screens by answering view requests that arrive through ClCvEventMgr.
 * InitHandler, which the base Init runs, stores one handler per request type. Most handlers post
 * to a raid endpoint through ClientResource, deserialize the JSON reply with JsonReader and send
 * the matching response event from the reply callback. The owned-raid list is the exception: it is
 * built locally from RaidDbMgr and the world data. Its own-raid flag comes from the last lobby
 * status reply, so it is accurate only after HandleReqRaidDataEvent has completed. Posting a
 * comment ends by fetching and sending the whole comment list again.
 */
using JsonFx.Json;
using System.Security.Cryptography;
using System.Collections.Generic;
using static Entity;
/// <summary>
/// レイド用
/// </summary>
public class RaidScene : Scene
{
    /// <summary>
    /// Stays false until a lobby status reply names the player as finder of some room; its value is
    /// copied into every owned-raid entry.
    /// </summary>
    private bool _isExistMyRaid = false;
    /// <summary>
    /// Mirrors hasRewards from the latest lobby status reply and is sent to the view along with the
    /// room list.
    /// </summary>
    private bool _isExistReward = false;
    /// <summary>
    /// Holds the converted rooms from the latest lobby status reply; each reply clears and refills
    /// this same list rather than replacing it.
    /// </summary>
    private List<RaidRoomSimpleCvData> _raidRoomSimpleCvDataList = new List<RaidRoomSimpleCvData>();
    public RaidScene(ClientLogic clientLogic)
        : base(clientLogic, SceneId.RaidScene)
    {
    }
    /// <summary>
    /// Scene.Init calls the overridden InitHandler, so running this is what registers the raid
    /// handlers below.
    /// </summary>
    public override void Init()
    {
        base.Init();
    }
    public override void InitHandler()
    {
        base.InitHandler();
        // Nine request types are wired here; each handler answers through the matching
        // ClCvEventMgr Send...Event call.
        ClCvEventMgr.HandleReqOwnedRaidEvent = this.HandleReqOwnedRaidEvent;
        ClCvEventMgr.HandleReqRaidDataEvent = this.HandleReqRaidDataEvent;
        ClCvEventMgr.HandleReqGetRaidRewardEvent = this.HandleReqGetRaidRewardEvent;
        ClCvEventMgr.HandleReqGetAllRaidRewardEvent = this.HandleReqGetAllRaidRewardEvent;
        ClCvEventMgr.HandleReqRaidRankingEvent = this.HandleReqRaidRankingEvent;
        ClCvEventMgr.HandleReqFindRaidEvent = this.HandleReqFindRaidEvent;
        ClCvEventMgr.HandleReqRaidLogEvent = this.HandleReqRaidLogEvent;
        ClCvEventMgr.HandleReqRaidCommentListEvent = this.HandleReqRaidCommentListEvent;
        ClCvEventMgr.HandleReqRaidCommentEvent = this.HandleReqRaidCommentEvent;
    }
    /// <summary>
    /// レイドデータ要求(主にレイド召集画面表示時)
    /// </summary>
    /// <param name="eventArgs"></param>
    private void HandleReqOwnedRaidEvent(System.EventArgs eventArgs = null)
    {
        // Builds one entry per raid definition in RaidDbMgr's sorted order with no server call;
        // the response event is sent from this method itself, not from a callback.
        List<OwnedRaidCvData> ownedRaidCvDataList = new List<OwnedRaidCvData>();
        List<RaidDbData> sortedRaidDbDataList = RaidDbMgr.Instance._sortedRaidDbDataList;
        foreach (RaidDbData raidDbData in sortedRaidDbDataList)
        {
            // The definition's _findCond1 is used as an area id, and the entry counts as cleared
            // when that area in the world data reports IsCleared.
            int findCond1 = raidDbData._findCond1;
            bool isCleared = _clientLogic._worldData.GetAreaData(findCond1).IsCleared();
            // Every entry gets the same _isExistMyRaid value, so the flag tells whether the player
            // found any raid, not this particular one.
            ownedRaidCvDataList.Add(new OwnedRaidCvData(raidDbData._id, isCleared, _isExistMyRaid));
        }
        ClCvEventMgr.SendResOwnedRaidEvent(new ClCvEventMgr.ResOwnedRaidEventArgs(ownedRaidCvDataList));
    }

    private void HandleReqRaidDataEvent(System.EventArgs eventArgs = null)
    {
        // Uses the Post overload without a request body; everything inside the lambda runs in the
        // reply callback.
        ClientResource.Post(ClientResource.GetUri("/players/{0}/raidRooms/lobbyStatus", _clientLogic._accountClData._playerId),
            (Response res) =>
            {
                RaidLobbyStatus raidLobbyStatus = JsonReader.Deserialize<RaidLobbyStatus>(res.recvString);
                List<RaidRoomSimpleData> raidRoomSimpleDataList = new List<RaidRoomSimpleData>();
                _isExistMyRaid = false;
                // Each room is wrapped in RaidRoomSimpleData here and converted for the view in
                // the second loop.
                foreach (Entity.RaidRoomBrief2 raidRoomBrief2 in raidLobbyStatus.rooms)
                {
                    raidRoomSimpleDataList.Add(new RaidRoomSimpleData(raidRoomBrief2));
                    // Matches rooms by finder name, not id. The flag is reset before each scan
                    // and is read when the owned-raid list is built.
                    if (raidRoomBrief2.finderName == _clientLogic._player._name)
                    {
                        _isExistMyRaid = true;
                    }
                }

                // Clearing first keeps repeated lobby requests from appending duplicate rooms to
                // the cached list.
                _raidRoomSimpleCvDataList.Clear();
                foreach (RaidRoomSimpleData raidRoomSimpleData in raidRoomSimpleDataList)
                {
                    _raidRoomSimpleCvDataList.Add(raidRoomSimpleData.GetRaidRoomCvData());
                }
                _isExistReward = raidLobbyStatus.hasRewards;
                
                
                // Rooms, the reward flag and the server's event status reach the view in a single
                // response event.
                ClCvEventMgr.SendResRaidDataEvent(new ClCvEventMgr.ResRaidDataEventArgs(_raidRoomSimpleCvDataList, _isExistReward, raidLobbyStatus.eventStatus));
                _clientLogic.UpdateTimeSyncValues(raidLobbyStatus.timeSyncValues);
            });
    }

    /// <summary>
    /// レイド報酬取得
    /// </summary>
    /// <param name="eventArgs"></param>
    private void HandleReqGetRaidRewardEvent(System.EventArgs eventArgs = null)
    {
        // eventArgs must be a ReqGetRaidRewardEventArgs; its room data supplies the raid room id
        // placed in the URI.
        ClCvEventMgr.ReqGetRaidRewardEventArgs args = eventArgs as ClCvEventMgr.ReqGetRaidRewardEventArgs;
        // Posts with a null body, so the room id in the path is the only request data.
        ClientResource.Post(ClientResource.GetUri("/players/{0}/raidRooms/{1}/getRewards", _clientLogic._accountClData._playerId, args._raidRoomSimpleCvData._raidRoomId), null,
            (Response res) =>
            {
                var arg = JsonReader.Deserialize<UnifiedChanged>(res.recvString);
                RaidRewardCvData raidRewardCvData = null;
                // A reply that deserializes to null skips the state update and sends null reward
                // data, still tagged NoError.
                if (arg != null)
                {
                    _clientLogic.UpdateUnifiedChanged(arg);
                    raidRewardCvData = new RaidRewardCvData(arg);
                }
                ClCvEventMgr.SendResGetRaidRewardEvent(new ClCvEventMgr.ResGetRaidRewardEventArgs(ClientErrorCode.NoError, raidRewardCvData));
            });
    }

    /// <summary>
    /// すべてのレイド報酬取得
    /// </summary>
    /// <param name="eventArgs"></param>
    private void HandleReqGetAllRaidRewardEvent(System.EventArgs eventArgs = null)
    {
        // Claims rewards in one call with no room id; the reply nests its state changes in the uc
        // field.
        ClientResource.Post(ClientResource.GetUri("/players/{0}/raidRooms/getAllRewards", _clientLogic._accountClData._playerId), null,
            (Response res) =>
            {
                GetAllRaidRewardsResult getAllRaidRewardsResult = JsonReader.Deserialize<GetAllRaidRewardsResult>(res.recvString);
                RaidRewardCvData raidRewardCvData = null;
                // Both the result and its uc must be present before ClientLogic is updated;
                // otherwise the view receives null reward data.
                if (getAllRaidRewardsResult != null && getAllRaidRewardsResult.uc != null)
                {
                    _clientLogic.UpdateUnifiedChanged(getAllRaidRewardsResult.uc);
                    raidRewardCvData = new RaidRewardCvData(getAllRaidRewardsResult.uc);
                }
                // Answers through the same response event as the single-room claim, so the view
                // handles both results the same way.
                ClCvEventMgr.SendResGetRaidRewardEvent(new ClCvEventMgr.ResGetRaidRewardEventArgs(ClientErrorCode.NoError, raidRewardCvData));
            });
    }

    /// <summary>
    /// レイドランキング取得要求
    /// </summary>
    /// <param name="eventArgs"></param>
    private void HandleReqRaidRankingEvent(System.EventArgs eventArgs = null)
    {
        // eventArgs must be a ReqRaidRankingEventArgs; the query type is sent as its int value.
        ClCvEventMgr.ReqRaidRankingEventArgs args = eventArgs as ClCvEventMgr.ReqRaidRankingEventArgs;
        GetRankingBoardParam getRankingBoardParam = new GetRankingBoardParam();
        getRankingBoardParam.queryType = (int)args._queryType;

        // NearPlayer ignores the view's parameter and queries by the current player's id. Other
        // query types leave queryParam at its default.
        if (args._queryType == RankingBoardQueryType.NearPlayer)
        {
            getRankingBoardParam.queryParam = (int)_clientLogic._accountClData._playerId;
        }
        else if(args._queryType == RankingBoardQueryType.LowerList
            || args._queryType == RankingBoardQueryType.UpperList)
        {
            // List queries send the view's parameter minus one: a value of 11 is posted as 10.
            getRankingBoardParam.queryParam = args._queryParam - 1;
        }

        string url = string.Empty;
        url = "/players/{0}/liveEvent/railBattle/getWorldRankingBoard";
        // The parameter object is the request body, and the reply is a JSON array of ranking rows.
        ClientResource.Post(ClientResource.GetUri(url, _clientLogic._accountClData._playerId), getRankingBoardParam,
            (Response res) =>
            {
                RankingBoardItem[] rankingBoardItemArr = JsonReader.Deserialize<RankingBoardItem[]>(res.recvString);
                List<RankingBoardItem> rankingBoardItemList = new List<RankingBoardItem>();
                // Copies the array into a list, the form the ranking response event takes.
                rankingBoardItemList.AddRange(rankingBoardItemArr);
                ClCvEventMgr.SendResRaidRankingEvent(new ClCvEventMgr.ResRaidRankingEventArgs(rankingBoardItemList));
            });
    }

    /// <summary>
    /// レイド発見要求
    /// </summary>
    /// <param name="eventArgs"></param>
    private void HandleReqFindRaidEvent(System.EventArgs eventArgs = null)
    {
        ClCvEventMgr.ReqFindRaidEventArgs args = eventArgs as ClCvEventMgr.ReqFindRaidEventArgs;
        // Looks up the raid definition so its default name caption can be sent as the new room's
        // name.
        RaidDbData raidDbData = RaidDbMgr.Instance.GetRaidDbData(args._raidDbId);
        OpenRaidRoomParam openRaidRoomParam = new OpenRaidRoomParam();
        openRaidRoomParam.raidId = args._raidDbId;
        openRaidRoomParam.raidName = raidDbData._defaultNameCap;
        ClientResource.Post(ClientResource.GetUri("/players/{0}/raidRooms/open2", _clientLogic._accountClData._playerId), openRaidRoomParam,
            (Response res) =>
            {
                // The reply body is not read; the view gets a response event with null args, which
                // only signals that the request finished.
                ClCvEventMgr.SendResFindRaidEvent(null);
            });
    }

    /// <summary>
    /// レイドログ要求
    /// </summary>
    /// <param name="eventArgs"></param>
    private void HandleReqRaidLogEvent(System.EventArgs eventArgs = null)
    {
        ClCvEventMgr.ReqRaidLogEventArgs args = eventArgs as ClCvEventMgr.ReqRaidLogEventArgs;
        // This URI carries no player id; only the raid room id from the args is used.
        ClientResource.Post(ClientResource.GetUri("/raidRooms/{0}/get", args._raidRoomId),
            (Response res) =>
            {
                RaidRoomStatus raidRoomStatus = JsonReader.Deserialize<RaidRoomStatus>(res.recvString);
                // The deserialized room status is passed to the view unchanged.
                ClCvEventMgr.SendResRaidLogEvent(new ClCvEventMgr.ResRaidLogEventArgs(raidRoomStatus));
            });
    }

    /// <summary>
    /// レイドコメント一覧要求
    /// </summary>
    /// <param name="eventArgs"></param>
    private void HandleReqRaidCommentListEvent(System.EventArgs eventArgs = null)
    {
        ClCvEventMgr.ReqRaidCommentListEventArgs args = eventArgs as ClCvEventMgr.ReqRaidCommentListEventArgs;
        // Fetching the list is shared with HandleReqRaidCommentEvent through SendGetRaidChatMsgs.
        SendGetRaidChatMsgs(_clientLogic._accountClData._playerId, args._raidRoomId);
    }

    private void HandleReqRaidCommentEvent(System.EventArgs eventArgs)
    {
        ClCvEventMgr.ReqRaidCommentEventArgs args = eventArgs as ClCvEventMgr.ReqRaidCommentEventArgs;
        SendRaidChatMsgParam sendRaidChatMsgParam = new SendRaidChatMsgParam();
        sendRaidChatMsgParam.msg = args._raidComment;
        // The comment text is the request body; the reply of this post is not read.
        ClientResource.Post(ClientResource.GetUri("/players/{0}/raidRooms/{1}/sendChatMsg", _clientLogic._accountClData._playerId, args._raidRoomId), sendRaidChatMsgParam,
            (Response res) =>
            {
                // Once the post completes, the full comment list is fetched again, so the view
                // learns of the new comment through the comment-list response event.
                SendGetRaidChatMsgs(_clientLogic._accountClData._playerId, args._raidRoomId);
            });
    }
    /// <summary>
    /// Posts without a body and turns the JSON array of chat messages into a list for the
    /// comment-list response event.
    /// </summary>
    private void SendGetRaidChatMsgs(long playerId, long raidRoomId)
    {
        ClientResource.Post(ClientResource.GetUri("/players/{0}/raidRooms/{1}/chatMsgs", playerId, raidRoomId),
            (Response res) =>
            {
                RaidChatMsg[] raidChatMsgArr = JsonReader.Deserialize<RaidChatMsg[]>(res.recvString);
                List<RaidChatMsg> raidChatMsgList = new List<RaidChatMsg>(raidChatMsgArr);
                ClCvEventMgr.SendResRaidCommentListEvent(new ClCvEventMgr.ResRaidCommentListEventArgs(raidChatMsgList));
            });
    }
}
