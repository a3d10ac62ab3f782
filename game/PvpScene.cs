/*
 * Answers PvP menu requests from the UI by posting to server endpoints and forwarding the parsed
 * replies through ClCvEventMgr. One group of handlers serves DNA battles (the latest DNA set,
 * candidate targets for a DNA piece, and one target's details), and another serves ranking battles
 * (event status and ranking board pages). Each handler posts, deserializes the JSON reply with
 * JsonReader, and sends its response event from the callback, so responses arrive asynchronously.
 * Player id 1 gets special handling: its name is replaced with the "acrath_name" caption, and
 * while the isAkuratsuTutorial flag is set the target list and the detail request are narrowed to
 * that player.
 */
using System;
using System.Collections.Generic;
using JsonFx.Json;
using UnityEngine;

//------------------------------------
// PvpScene
//------------------------------------

public class PvpScene : Scene
{
	//============================
	// 初期化
	//============================

	public PvpScene(ClientLogic clientLogic) :
		base(clientLogic, SceneId.PvpScene)
	{
	}

	public override void Init()
	{
		base.Init();
	}

	public override void InitHandler()
	{
		base.InitHandler();

		// Handlers are stored by assignment, which replaces any previous one. The
		// HandleReqStrikeTargetEvent slot is served by HandleReqStrikeTargetDataCvListEvent.
		ClCvEventMgr.HandleReqRecentDnaSetEvent= new EventHandlerWithArgs(HandleReqRecentDnaSetEvent);
		ClCvEventMgr.HandleReqStrikeTargetEvent= new EventHandlerWithArgs(HandleReqStrikeTargetDataCvListEvent);
		ClCvEventMgr.HandleReqStrikeTargetDetailDataEvent= new EventHandlerWithArgs(HandleReqStrikeTargetDetailDataEvent);

		ClCvEventMgr.HandleReqRankingBattleEventStatusEvent= new EventHandlerWithArgs(HandleReqRankingBattleEventStatusEvent);
		ClCvEventMgr.HandleReqRankingBattleBoardEvent= new EventHandlerWithArgs(HandleReqRankingBattleBoardEvent);
	}

	//============================
	// Event
	//============================

	// client->SV->client
	void HandleReqRecentDnaSetEvent(EventArgs eventArgs)
	{
		ClientResource.Post(
				ClientResource.GetUri("/players/{0}/dnaSets/get", _clientLogic._accountClData._playerId),
				delegate(Response res) {

				Entity.DnaSet[] dnaSetList = JsonReader.Deserialize<Entity.DnaSet[]>(res.recvString);
				List<Entity.DnaSet> dnaSetEntityList = new List<Entity.DnaSet>(dnaSetList);

				// The local DNA set list is updated from the reply before the latest set is read,
				// so the response reflects this reply.
				_clientLogic._dnaCodeMgr.UpdateDnaSetList(dnaSetEntityList);
				DnaSetCvData dnaSetDataCv = _clientLogic._dnaCodeMgr.GetRecentDnaSetCvData();

				ClCvEventMgr.SendResRecentDnaSetEvent(this, new ClCvEventMgr.ResRecentDnaSetEventArgs(dnaSetDataCv));
		});
	}

	void HandleReqStrikeTargetDataCvListEvent(EventArgs eventArgs)
	{
		ClCvEventMgr.ReqStrikeTargetEventArgs args = eventArgs as ClCvEventMgr.ReqStrikeTargetEventArgs;

		// The request's DNA code data resolves to the item id and piece number sent to the server.
		// The number of players to find comes from a client constant.
		DnaSetDbData dnaSetDbData = DnaSetDbMgr.Instance.GetDnaSetDbData(args._dnaCodeCvData._dnaSetDbId);
		DnaCodeDbData dnaCodeDbData = DnaCodeDbMgr.Instance.GetDnaCodeDbData(args._dnaCodeCvData._dnaCodeDbId);

		// ★アクラス判定
		bool isAkuratsuTutorial = ClCvCommonInterface._sceneEvtUiCtrl.CanActivateAkuratsuTutorialInDnaPvpPageUi();

		Entity.FindDnaPlayersParam findDnaPlayersParam = new Entity.FindDnaPlayersParam();
		findDnaPlayersParam.compItemId = dnaSetDbData.itemDbId;
		findDnaPlayersParam.pieceNo = dnaCodeDbData.pieceNo;
		findDnaPlayersParam.count = ClientLogicConst._data.DnaPlayerCountToFind;
		findDnaPlayersParam.tutorial = isAkuratsuTutorial;

		ClientResource.Post(
				ClientResource.GetUri("/players/{0}/findDnaPlayers", _clientLogic._accountClData._playerId),
		        findDnaPlayersParam,
				delegate(Response res) {

				Entity.SimpleBattlePlayer[] simpleBattlePlayerList = JsonReader.Deserialize<Entity.SimpleBattlePlayer[]>(res.recvString);
				List<StrikeTargetDataCv> strikeTargetDataCvList = new List<StrikeTargetDataCv>();

				foreach(Entity.SimpleBattlePlayer simpleBattlePlayer in simpleBattlePlayerList)
				{
					// ★アクラス判定
					if(isAkuratsuTutorial && simpleBattlePlayer.playerId != 1) {
						continue;
					}

					StrikeTargetDataCv strikeTargetDataCv = new StrikeTargetDataCv(simpleBattlePlayer);
					if(simpleBattlePlayer.playerId == 1) {
						strikeTargetDataCv._name = CapDbMgr.GetCap("acrath_name");
					}
					strikeTargetDataCvList.Add(strikeTargetDataCv);
				}

				// The DNA set view data comes from the local DNA manager, not from this reply.
				DnaCvData dnaCvData = _clientLogic._dnaCodeMgr.GetDnaCvData();
				DnaSetCvData dnaSetCvData = dnaCvData.GetDnaSetCvData(args._dnaCodeCvData._dnaSetDbId);

				ClCvEventMgr.SendResStrikeTargetEvent(new ClCvEventMgr.ResStrikeTargetEventArgs(strikeTargetDataCvList, dnaSetCvData));
		});
	}

	void HandleReqStrikeTargetDetailDataEvent(EventArgs eventArgs)
	{
		ClCvEventMgr.ReqStrikeTargetDetailDataEventArgs args = eventArgs as ClCvEventMgr.ReqStrikeTargetDetailDataEventArgs;

		// This handler reads the _isAkuratsuTutorial field, whereas the target list handler calls
		// the CanActivate method to decide.
		bool isAkuratsuTutorial = ClCvCommonInterface._sceneEvtUiCtrl._isAkuratsuTutorial;

		// ★アクラス判定
		long playerId = isAkuratsuTutorial ? 1 : args._playerId;

		// While the flag is set, player 1's details are fetched whatever id was requested.
		ClientResource.Post(
				ClientResource.GetUri("/battlePlayers/{0}",playerId),
				delegate(Response res) {

				Entity.BattlePlayer battlePlayer = JsonReader.Deserialize<Entity.BattlePlayer>(res.recvString);

				PvpTargetDetailData pvpTargetDetailData = new PvpTargetDetailData(battlePlayer);
				if(battlePlayer.playerId == 1) {
					pvpTargetDetailData._name = CapDbMgr.GetCap("acrath_name");
				}

				if(isAkuratsuTutorial) {
					// While the flag is set, the target's kaizin type is forced to None.
					pvpTargetDetailData._kaizinType = KaizinType.None;
				}

				// While the flag is set, the DNA set id is also replaced with 1. The DNA code id
				// always passes through from the request.
				int dnaSetDbId = isAkuratsuTutorial ? 1 : args._dnaSetDbId;
				int dnaCodeDbId = args._dnaCodeDbId;

				ClCvEventMgr.SendResStrikeTargetDetailDataEvent(new ClCvEventMgr.ResStrikeTargetDetailDataEventArgs(
						                                             dnaSetDbId,
						                                             dnaCodeDbId,
						                                             pvpTargetDetailData));
		});
	}

	//============================
	// Ranking Pvp
	//============================

	void HandleReqRankingBattleEventStatusEvent(EventArgs eventArgs) {
		ClientResource.Post(ClientResource.GetUri("/players/{0}/liveEvent/rankingBattle/getEventStatus",_clientLogic._accountClData._playerId),
				delegate(Response res) {
					Entity.LiveEventStatus liveEvent = JsonReader.Deserialize<Entity.LiveEventStatus>(res.recvString);
					// Time sync values from the reply are applied before the status is forwarded
					// to the UI.
					_clientLogic.UpdateTimeSyncValues(liveEvent.timeSyncValues);

					ClCvEventMgr.SendResRankingBattleEventStatusEvent(new ClCvEventMgr.ResRankingBattleEventStatusEventArgs(liveEvent));
				});
	}

	void HandleReqRankingBattleBoardEvent(EventArgs eventArgs) {
		ClCvEventMgr.ReqRankingBattleBoardEventArgs receiveEventArgs = eventArgs as ClCvEventMgr.ReqRankingBattleBoardEventArgs;

		// POST param
		Entity.GetRankingBoardParam getRankingBoardParam = new Entity.GetRankingBoardParam();
		// The query type enum goes to the server as its int value.
		getRankingBoardParam.queryType = (int)receiveEventArgs._queryType;

		// query parameter
		if(receiveEventArgs._queryType == Entity.RankingBoardQueryType.NearPlayer) {
			// NearPlayer queries by the player's own id, cast to int.
			getRankingBoardParam.queryParam = (int)_clientLogic._accountClData._playerId;
		}else if(receiveEventArgs._queryType == Entity.RankingBoardQueryType.LowerList
			 || receiveEventArgs._queryType == Entity.RankingBoardQueryType.UpperList) {
			// Lower and upper list queries send the UI value minus one, so 11 is sent as 10. Any
			// other query type leaves queryParam untouched here.
			getRankingBoardParam.queryParam = (receiveEventArgs._queryParam - 1);
		}

		string postUri = string.Empty;
		// The same world ranking board endpoint is used for every query type.
		postUri = "/players/{0}/liveEvent/rankingBattle/getWorldRankingBoard";

		ClientResource.Post(ClientResource.GetUri(postUri,_clientLogic._accountClData._playerId),
				getRankingBoardParam,
				delegate(Response res) {

					Entity.RankingBoardItem[] rankingBoardItemList = JsonReader.Deserialize<Entity.RankingBoardItem[]>(res.recvString);
					List<Entity.RankingBoardItem> rankingBoardItemEntityList = new List<Entity.RankingBoardItem>();

					// The reply array is copied into a List because the response event takes a
					// list.
					rankingBoardItemEntityList.AddRange(rankingBoardItemList);
					ClCvEventMgr.SendResRankingBattleBoardEvent(new ClCvEventMgr.ResRankingBattleBoardEventArgs(rankingBoardItemEntityList));

				});
	}
}
