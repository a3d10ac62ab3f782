/*
 * Scene that answers two UI requests through ClCvEventMgr. Leader data is read from the player,
 * equipped parts are gathered from the parts card manager, and each is sent back in its matching
 * response event.
 */
using System.Collections.Generic;
using UnityEngine;

public class StatusScene : Scene {
	public StatusScene(ClientLogic clientLogic) : base(clientLogic, SceneId.StatusScene)
	{
	}

	public override void Init()
	{
		base.Init();
	}

	/// <summary>
	/// base.InitHandler runs first, then these assignments install this scene's two request
	/// handlers.
	/// </summary>
	public override void InitHandler()
	{
		base.InitHandler();
		ClCvEventMgr.HandleReqLeaderDataCvEvent	 					= HandleReqLeaderDataCvEvent;
		ClCvEventMgr.HandleReqEquipPartsCardDataEvent				= HandleReqEquipPartsCardDataEvent;

	}

	void HandleReqLeaderDataCvEvent(System.EventArgs eventArgs)
	{
		LeaderDataCv leaderDataCv = _clientLogic._player.GetLeaderDataCv();

		ClCvEventMgr.SendResLeaderDataCvEvent (new ClCvEventMgr.ResLeaderDataCvEventArgs(leaderDataCv));

	}

	void HandleReqEquipPartsCardDataEvent(System.EventArgs eventArgs)
	{
		// A fresh dictionary, keyed by parts category, is filled in place by the parts card
		// manager and then sent in the response.
		Dictionary<PartsCategory, PartsCardDataCv> list = new Dictionary<PartsCategory, PartsCardDataCv> ();

		_clientLogic._partsCardMgr.GetPartsCardDataCvDic(list);

		ClCvEventMgr.SendResEquipPartsCardDataEvent(this, new ClCvEventMgr.ResEquipPartsCardDataEventArgs(list));
	}
}
