/*
 * Decides whether a conquest event happens for a slot pattern and builds its data, handing the
 * result to cb, which gets null when nothing happens. The event is only rolled outside the
 * tutorial and maximum mode, when the pattern id is in the configured list and a random draw
 * passes ConquestEvenProb. A weighted draw then picks among the event types whose ratios stay
 * above zero. The DNA branch records the code in the mission scene's acquired items, and the
 * other-player branch copies the in-game scene's friend info. The friend branch waits for a server
 * reply before calling cb. GetRewardParam builds a one-piece reward for a given code.
 */
using System;
using System.Collections.Generic;
using static Entity;
using UnityEngine;

public class MissionEventMgr{
	
	private ClientLogic _clientLogic;
	private MissionScene _missionScene;

	public MissionEventMgr( ClientLogic clientLogic, MissionScene missionScene ){
		_clientLogic = clientLogic;
		_missionScene = missionScene;
	}

	public void CheckAndGetConquestEventCvData( int slotPatternId, int missionId, CheckAndGetConquestEventCvDataCb cb ){
		bool isDoingConquestEvent = false;

		//チュートリアル時以外に発生
		bool isTutorial = ClCvCommonInterface._sceneEvtUiCtrl.IsDoingTutorial();
		if ( !isTutorial && !_missionScene._isMaximumMode ) {
			//スロットパターンチェック
			int index = ClientLogicConst._data.CmSlotPatternIdListForConquestEvent.FindIndex(
				delegate( long tempCmSlotPatternId ){
					return tempCmSlotPatternId == slotPatternId;
				}
			);
			if ( index != -1 ) {
				//指定のIdだったので発生確率チェック
				float prob = ClientCommonFunc.GetRandomFloat();	
				if ( prob <= ClientLogicConst._data.ConquestEvenProb ) {
					isDoingConquestEvent = true;
				}
			}
		}

		if (isDoingConquestEvent) {
			//イベント発生中
			//発生事象の確率
			List< KeyValuePair<int, float> > ratioList = new List< KeyValuePair<int, float> >();

			//配列数だけ確率取り出し
			for ( int i=0; i<ClientLogicConst._data.ConquestEvenRatioList.Count; ++i ){
				float ratio = ClientLogicConst._data.ConquestEvenRatioList[i];

				//特定条件
				if ( i == (int)ConquestEventType.DnaCodeGet ) {
					//DnaCodeが獲得できるミッションでないといけない
					MissionDbData missionDbData = MissionDbMgr.Instance.GetMissionDbData ( missionId );
					int dnaSetId = missionDbData.dnaSetDbId;
					// A mission without a DNA set (-1) gets weight 0, which keeps the DNA event
					// out of the draw.
					if ( dnaSetId == -1 ) {
						ratio = 0;
					}
				} else if ( i == (int)ConquestEventType.EncounterOtherPlayer ) {
					//フレンドがMAXもしくは、全自動時は発生しない
					bool isMaxFriendCount = IsMaxFriendCount ();
					bool isSlotMachAutoControl = IsSlotMachAutoControl ();
					if ( isMaxFriendCount || isSlotMachAutoControl ) {
						ratio = 0;
					}
				} else if ( i == (int)ConquestEventType.EncounterFriend ) {
					//全自動時は発生しない
					bool isSlotMachAutoControl = IsSlotMachAutoControl ();
					if ( isSlotMachAutoControl ) {
						ratio = 0;
					}
				}

				// Only positive weights are added, so a configured ratio of 0 or below also
				// disables that type.
				if ( ratio > 0 ) {
					ratioList.Add (new KeyValuePair <int, float> (i, ratio ));
				}
			}
			//取り出し要件を満たしていたら発生させる
			if ( ratioList.Count>0 ) {
				int randomEventType = ClientCommonFunc.GetRandomKeyByProb ( ratioList, false );

				switch ( (ConquestEventType) randomEventType ) {
				case ConquestEventType.DnaCodeGet:
					HandleDnaCodeGetEvent ( slotPatternId, missionId, cb );
					break;
				case ConquestEventType.EncounterOtherPlayer:
					HandleEncounterOtherPlayerEvent ( cb );
					break;
				case ConquestEventType.EncounterFriend:
					HandleEncounterFriendEvent ( cb );
					break;
				default:
					break;
				}
			} else {
				cb( null );
			}
		} else {
			cb ( null );
		}
	}

	/// <summary>
	/// Skips the tutorial, mode, pattern and probability checks; only the mission's DNA set decides
	/// whether cb gets data or null.
	/// </summary>
	public void GetForcedDnaGetEventCvData( int slotPatternId, int missionId, CheckAndGetConquestEventCvDataCb cb ) {
		HandleDnaCodeGetEvent ( slotPatternId, missionId, cb );
	}

	private void HandleDnaCodeGetEvent( int slotPatternId, int missionId, CheckAndGetConquestEventCvDataCb cb ){
		int dnaCodeDbId = -1;
		MissionDbData missionDbData = MissionDbMgr.Instance.GetMissionDbData ( missionId );
		int dnaSetId = missionDbData.dnaSetDbId;
		if ( dnaSetId != -1 ) {
			//取得できるDnaCodeId（dbId）を計算
			LeaderDbData leaderDbData = LeaderDbMgr.Instance.GetLeaderDbData ( _clientLogic._player._kaizinType );
			// Finds the code the set can give, limited by the acquirable index list of the
			// player's leader type.
			dnaCodeDbId = _clientLogic._dnaCodeMgr.CalcAcquirableDnaCode ( dnaSetId, leaderDbData.acquirableDnaIndexList );

			//Dnaコードを取得する
			MissionScene missionScene = _clientLogic.GetScene ( SceneId.MissionScene ) as MissionScene;
			// The code is recorded as acquired here, before cb runs, so the callback only reports
			// it.
			missionScene._missionAcquiredItemData.AddDnaCode ( dnaCodeDbId );

			DnaCodeGetCvData dnaCodeGetCvData = new DnaCodeGetCvData ( dnaCodeDbId );
			cb ( dnaCodeGetCvData );
		} else {
			cb ( null );
		}
	}

	private void HandleEncounterOtherPlayerEvent( CheckAndGetConquestEventCvDataCb cb ){
		ConquestEventCvData conquestEventCvData = null;

		InGameScene inGameScene = _clientLogic.GetScene ( SceneId.InGameScene ) as InGameScene;
		bool isTutorial = ClCvCommonInterface._sceneEvtUiCtrl.IsDoingTutorial();
		// Gives null in the tutorial or when the in-game scene holds no friend info; the data is
		// copied from that info and tagged as another player.
		if ( inGameScene._friendInfo != null && !isTutorial ) {
			conquestEventCvData = new EncounterPlayerCvData (
				ConquestEventType.EncounterOtherPlayer,
				inGameScene._friendInfo.costumeId,
				inGameScene._friendInfo.playerId,
				inGameScene._friendInfo.name,
				inGameScene._friendInfo.lv,
				inGameScene._friendInfo.strikeRanking,
				inGameScene._friendInfo.greeting,
				(KaizinType) inGameScene._friendInfo.kaizinType,
				inGameScene._friendInfo.countryCode
			);
		}
		cb ( conquestEventCvData );
	}

	private void HandleEncounterFriendEvent( CheckAndGetConquestEventCvDataCb cb ){
		List<long> friendPlayerIdList = new List<long> ();
		// The friend manager fills the list; an empty list or the tutorial calls cb with null at
		// once.
		_clientLogic._friendMgr.GetFriendPlayerIdList ( friendPlayerIdList );

		bool isTutorial = ClCvCommonInterface._sceneEvtUiCtrl.IsDoingTutorial();
		if (friendPlayerIdList.Count > 0 && !isTutorial) {
			ClCvEventMgr.SendReqFriendToEncounterEvent( 
				new ClCvEventMgr.ReqFriendToEncounterEventArgs( 
					friendPlayerIdList 
				),
				new EventHandlerWithArgs( (EventArgs eventArgs) => {
					// Runs when the response event arrives; the friend manager chooses the friend
					// from the ids in the reply, and only then does cb run.
					ClCvEventMgr.ResFriendToEncounterEventArgs resFriendToEncounterEventArgs = eventArgs as ClCvEventMgr.ResFriendToEncounterEventArgs;
					FriendInfo friendInfo = _clientLogic._friendMgr.GetFriendToEncounter ( resFriendToEncounterEventArgs._friendToEncounterPlayerIdList );

					ConquestEventCvData conquestEventCvData = new EncounterPlayerCvData(
						ConquestEventType.EncounterFriend,
						friendInfo.costumeId,
						friendInfo.playerId,
						friendInfo.name,
						friendInfo.lv,
						friendInfo.strikeRanking,
						friendInfo.greeting,
						(KaizinType) friendInfo.kaizinType,
						friendInfo.countryCode
					);

					cb ( conquestEventCvData );
				})
			);
		} else {
			cb( null );
		}
	}

	/// <summary>
	/// One DNA piece with count 1, using the mission set's item id and the given code's piece
	/// number; slotPatternId is not read.
	/// </summary>
	public GiveRewardParam GetRewardParam( int slotPatternId, int missionId, int dnaCodeDbId ) {
		MissionDbData missionDbData = MissionDbMgr.Instance.GetMissionDbData ( missionId );
		int dnaSetId = missionDbData.dnaSetDbId;

		GiveRewardParam param = new GiveRewardParam ();
		param.tx = _clientLogic._txNo;
		param.dnaPieces = new List<DnaPieceQuantity> ();

		DnaSetDbData dnaSetDbData = DnaSetDbMgr.Instance.GetDnaSetDbData ( dnaSetId );
		DnaCodeDbData dnaCodeDbData = DnaCodeDbMgr.Instance.GetDnaCodeDbData ( dnaCodeDbId );
		DnaPieceQuantity dnaPieceQuantity = new DnaPieceQuantity ();

		dnaPieceQuantity.compItemId = dnaSetDbData.itemDbId;
		dnaPieceQuantity.pieceNo = dnaCodeDbData.pieceNo;
		dnaPieceQuantity.count = 1;
		param.dnaPieces.Add ( dnaPieceQuantity );

		return param;
	}

	private bool IsMaxFriendCount(){
		int curFriendCount = _clientLogic._friendMgr._curFriendCount;
		int curPlayerLv = _clientLogic._player.GetCurLv();
		LevelDataDb levelDb = LevelDbMgr.Instance.GetLevelDataDbByLv( curPlayerLv );
		
		// True once the friend count reaches the max allowed for the player's current level in the
		// level table.
		return curFriendCount >= levelDb.maxFriends;
	}

	private bool IsSlotMachAutoControl(){
		return _missionScene._inGameScene._slotMachControlType == SlotMachControlType.Auto;
	}
}
