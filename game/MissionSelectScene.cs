/*
 * Answers the mission-select screen's requests. Stage data comes straight from the player's
 * hirameki points. Unlocking a mission area and entering an area each post to a URL built from the
 * player id, and the reply to the view is sent from the response callback. An unlock reply is
 * applied through UpdateUnifiedChanged before the updated point total is returned.
 */
using static Entity;
using JsonFx.Json;

public class MissionSelectScene : Scene
{
    public MissionSelectScene(ClientLogic clientLogic) : base(clientLogic, SceneId.MissionSelectScene)
    {
    }

    public override void Init()
    {
        base.Init();
    }                // Scene生存直後の初期化処理

    public override void InitHandler()
    {
        base.InitHandler();

        ClCvEventMgr.HandleReqStageSelectDataEvent = HandleReqStageSelectDataEvent;
        ClCvEventMgr.HandleReqUnlockHiramekiMissionEvent = HandleReqUnlockHiramekiMissionEvent;
        ClCvEventMgr.HandleReqEnterAreaEvent = HandleReqEnterAreaEvent;
    }

    private void HandleReqStageSelectDataEvent(System.EventArgs eventArgs)
    {
        ClCvEventMgr.SendResStageSelectDataEvent(new ClCvEventMgr.ResStageSelectDataEventArgs(_clientLogic._player._hiramekiPnt));
    }

    private void HandleReqUnlockHiramekiMissionEvent(System.EventArgs eventArgs)
    {
        ClCvEventMgr.ReqUnlockHiramekiMissionEventArgs reqArgs = eventArgs as ClCvEventMgr.ReqUnlockHiramekiMissionEventArgs;
        // Posts with no body; the mission id travels in the URL.
        ClientResource.Post(ClientResource.GetUri("/players/{0}/missionAreas/{1}/unlock", _clientLogic._accountClData._playerId, reqArgs._missionDbId), null, HandleUnlockHiramekiMissionEvent);
    }

    private void HandleReqEnterAreaEvent(System.EventArgs eventArgs)
    {
        ClCvEventMgr.ReqEnterAreaEventArgs reqArgs = eventArgs as ClCvEventMgr.ReqEnterAreaEventArgs;
        // This Post overload takes no parameter object; the returned area is stored in the world
        // data before the view is notified.
        ClientResource.Post(ClientResource.GetUri("/players/{0}/missionAreas/{1}/get", _clientLogic._accountClData._playerId, reqArgs._areaDbId), (Response res) =>
         { 
            MissionArea missionArea = JsonReader.Deserialize<MissionArea>(res.recvString);
            _clientLogic._worldData.UpdateAreaData(missionArea);
            ClCvEventMgr.SendResEnterAreaEvent(null);
        });
    }

    private void HandleUnlockHiramekiMissionEvent(Response res)
    {
        UnifiedChanged unifiedChanged = JsonReader.Deserialize<UnifiedChanged>(res.recvString);

        _clientLogic.UpdateUnifiedChanged(unifiedChanged);
        // The points are read after UpdateUnifiedChanged, so the reply carries the value after the
        // unlock.
        ClCvEventMgr.SendResUnlockHiramekiMissionEvent(new ClCvEventMgr.ResUnlockHiramekiMissionEventArgs(_clientLogic._player._hiramekiPnt));
    }
}
