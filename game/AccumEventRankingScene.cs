/*
 * Serves two collection-event requests for the current player: the event status and the world
 * ranking board. InitHandler installs both handlers on ClCvEventMgr. Each handler posts to a
 * collection-event endpoint under the player's ID. It then deserializes the JSON reply and answers
 * through the matching ClCvEventMgr send method. The status handler also passes the server's time
 * sync values to ClientLogic before it answers.
 */
using static Entity;
using JsonFx.Json;
using System.Collections.Generic;

public class AccumEventRankingScene : Scene
{
    public AccumEventRankingScene(ClientLogic clientLogic) : base(clientLogic, SceneId.AccumEventRankingScene) { }

    #region シーン共通処理
    public override void Init()
    {
        base.Init();


    }

    public override void InitHandler()
    {
        base.InitHandler();

        // Plain assignment replaces any handler stored earlier in these slots, so whichever scene
        // ran InitHandler last receives these requests.
        ClCvEventMgr.HandleReqAccumEventStatusEvent = HandleReqAccumEventStatusEvent;
        ClCvEventMgr.HandleReqAccumEventRankingBoardEvent = HandleReqAccumEventRankingBoardEvent;
    }
    #endregion

    private void HandleReqAccumEventStatusEvent(System.EventArgs eventArgs)
    {
        UriData reqStr = ClientResource.GetUri("/players/{0}/liveEvent/collectionEvent/getEventStatus", _clientLogic._accountClData._playerId);

        ClientResource.Post(reqStr, (Response res) =>
        {
            LiveEventStatus resLiveEventStatus = JsonReader.Deserialize<LiveEventStatus>(res.recvString);

            // Time sync values are applied before the response event is sent, so listeners that
            // read client state in their response handler already see the synced values.
            _clientLogic.UpdateTimeSyncValues(resLiveEventStatus.timeSyncValues);

            ClCvEventMgr.SendResAccumEventStatusEvent(new ClCvEventMgr.ResAccumEventStatusEventArgs(resLiveEventStatus));
        });
    }

    private void HandleReqAccumEventRankingBoardEvent(System.EventArgs eventArgs)
    {
        var reqRankingBattleBoardEventArgs = eventArgs as ClCvEventMgr.ReqRankingBattleBoardEventArgs;

        GetRankingBoardParam getRankingBoardParam = new GetRankingBoardParam();
        // The query type is copied as its integer value; the request object's other query field
        // stays at its default unless one of the branches below sets it.
        getRankingBoardParam.queryType = (int)reqRankingBattleBoardEventArgs._queryType;
        if (reqRankingBattleBoardEventArgs._queryType == RankingBoardQueryType.NearPlayer)
        {
            getRankingBoardParam.queryParam = (int)_clientLogic._accountClData._playerId;
        }
        else if (   reqRankingBattleBoardEventArgs._queryType == RankingBoardQueryType.LowerList
                 || reqRankingBattleBoardEventArgs._queryType == RankingBoardQueryType.UpperList)
        {
            // List queries send one less than the requested parameter, e.g. a requested 11 goes
            // out as 10.
            getRankingBoardParam.queryParam = reqRankingBattleBoardEventArgs._queryParam - 1;
        }

        string reqStr = string.Empty;
        reqStr = "/players/{0}/liveEvent/collectionEvent/getWorldRankingBoard";

        ClientResource.Post(ClientResource.GetUri(reqStr, _clientLogic._accountClData._playerId), getRankingBoardParam, (Response res) =>
        {
            RankingBoardItem[] recvRankingBoard = JsonReader.Deserialize<RankingBoardItem[]>(res.recvString);

            // The array is copied into a List because the response event arguments take a List of
            // items.
            List<RankingBoardItem> tmpRankingBoardItem = new List<RankingBoardItem>();
            tmpRankingBoardItem.AddRange(recvRankingBoard);

            ClCvEventMgr.SendResAccumEventRankingBoardEvent(new ClCvEventMgr.ResRankingBattleBoardEventArgs(tmpRankingBoardItem));

        });
    }
}
