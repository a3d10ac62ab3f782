/*
 * Answers hideout list, equip and unequip requests from ClCvEventMgr, each time with a list
 * rebuilt from _clientLogic._agitMgr. InitHandler has to run before such requests arrive, because
 * it installs all three handlers. Equipping posts the chosen id to the server and replies from the
 * callback, while list and unequip requests reply at once from local state.
 */
using static Entity;
using JsonFx.Json;
using System.Collections.Generic;

public class AgitScene : Scene
{
    public AgitScene(ClientLogic clientLogic) : base(clientLogic, SceneId.AgitScene) { }

    #region シーン共通処理
    public override void Init()
    {
        base.Init();
    }

    public override void InitHandler()
    {
        base.InitHandler();
        ClCvEventMgr.HandleReqAgitListEvent = HandleReqAgitListEvent;
        ClCvEventMgr.HandleEquipAgitEvent = HandleEquipAgitEvent;
        ClCvEventMgr.HandleUnequipAgitEvent = HandleUnequipAgitEvent;
    }
    #endregion

    private void HandleReqAgitListEvent(System.EventArgs eventArgs)
    {
        SendUpdateAgitListEvent();
    }

    private void HandleEquipAgitEvent(System.EventArgs eventArgs)
    {
        // The argument must be EquipAgitEventArgs; with the as cast, any other type gives null
        // here and the next line then fails.
        ClCvEventMgr.EquipAgitEventArgs equipEventArgs = eventArgs as ClCvEventMgr.EquipAgitEventArgs;

        ChangeAgitParam param = new ChangeAgitParam();
        param.agitId = (int)equipEventArgs._agitId;

        UriData reqStr = ClientResource.GetUri("/players/{0}/changeAgit", _clientLogic._accountClData._playerId);
        ClientResource.Post(reqStr, param, (Response res) =>
        {
            // The local hideout is updated only in the success callback, after the server has
            // accepted the change.
            _clientLogic._agitMgr.EquipAgit(equipEventArgs._agitId);

            SendUpdateAgitListEvent();
        });
    }

    private void SendUpdateAgitListEvent()
    {
        // A new list is made on each call and filled by GetAgitList, so every response carries its
        // own list rather than a shared one.
        List<AgitDataCv> agitList = new List<AgitDataCv>();
        _clientLogic._agitMgr.GetAgitList(agitList);

        ClCvEventMgr.SendResAgitListEvent(new ClCvEventMgr.ResAgitListEventArgs(agitList));
    }

    /// <summary>
    /// Unequipping changes only local state; no request is sent to the server, unlike equipping.
    /// </summary>
    private void HandleUnequipAgitEvent(System.EventArgs eventArgs)
    {
        ClCvEventMgr.UnequipAgitEventArgs unequipEventArgs = eventArgs as ClCvEventMgr.UnequipAgitEventArgs;

        _clientLogic._agitMgr.UnequipAgit(unequipEventArgs._agitId);

        SendUpdateAgitListEvent();
    }
}
