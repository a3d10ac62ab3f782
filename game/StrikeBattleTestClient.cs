/*
 * Runs a strike battle test: once BattleTestClient's login answers, it builds an opponent from
 * inspector values, sends the strike battle entry with it, and opens the PvP battle screen from
 * the response. A leader data request goes out at the same time and fills the player's type and
 * power labels and the opponent's type label; nothing fixes which response comes first.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using static Entity;

public class StrikeBattleTestClient : BattleTestClient {
	public PvpBattleUiCtrl	_PvpBattleUiCtrl;
	public UILabel			_OpponentKaizinTypeLb;
	public int				_OpponentKaizinType;
	public int				_OpponentOffensePower;
	public int				_OpponentDefensePower;
	public int[]			_TargetKaizinCardDbIdList;
	
	protected override void HandleResLogInEvent(EventArgs eventArgs)
	{
		//パラメータ設定
		BattlePlayer	targetBattlePlayer = new BattlePlayer();
		// Name, level, costume and agit id are fixed; only the opponent's type, powers and cards
		// come from the inspector.
		targetBattlePlayer.name = "target";
		targetBattlePlayer.playerId = 1;
		targetBattlePlayer.kaizinType = _OpponentKaizinType;
		targetBattlePlayer.lv = 1;
		targetBattlePlayer.ofsPower = _OpponentOffensePower;
		targetBattlePlayer.dfsPower = _OpponentDefensePower;
		targetBattlePlayer.costumeId = 1;
		targetBattlePlayer.agitId = 1;
		targetBattlePlayer.partsCards  = new System.Collections.Generic.List<Entity.PartsCard>();
		targetBattlePlayer.kaizinCards  = new System.Collections.Generic.List<Entity.KaizinCard>();
		// Opponent cards get item numbers from 1 in array order; their cal is not set here, and
		// the parts card list stays empty.
		for(int i = 0; i < _TargetKaizinCardDbIdList.Length; i++){
			Entity.KaizinCard	kaizinCard = new Entity.KaizinCard();
			kaizinCard.itemNo = i + 1;
			kaizinCard.itemId = _TargetKaizinCardDbIdList[i];
			targetBattlePlayer.kaizinCards.Add(kaizinCard);
		}

		PvpTargetDetailData	pvpTargetDetailData = new PvpTargetDetailData(targetBattlePlayer);
		ClCvEventMgr.ReqEnterStrikeBattleEventArgs reqEnterStrikeBattleEventArgs 
					= new ClCvEventMgr.ReqEnterStrikeBattleEventArgs(1, 711210010, pvpTargetDetailData);
		// Unlike the other entry requests, this one also passes the component itself.
		ClCvEventMgr.SendReqEnterStrikeBattleEvent(this, reqEnterStrikeBattleEventArgs,
		(EventArgs resEnterStrikeBattleEventArgs) => {
			ClCvEventMgr.ResEnterStrikeBattleEventArgs resEnterStrikeBattleUiData = resEnterStrikeBattleEventArgs as ClCvEventMgr.ResEnterStrikeBattleEventArgs;
			// Init, then Activate, then ActivateAndUpdateAfterMove with the response's UI data,
			// the same order the other battle clients use.
			_PvpBattleUiCtrl.Init(null);
			_PvpBattleUiCtrl.Activate();
			_PvpBattleUiCtrl.ActivateAndUpdateAfterMove(resEnterStrikeBattleUiData._pvpBattleUiData);
		});

		ClCvEventMgr.SendReqLeaderDataCvEvent(null, 
		(EventArgs args) => {
			ClCvEventMgr.ResLeaderDataCvEventArgs resLeaderDataCvEventArgs = args as ClCvEventMgr.ResLeaderDataCvEventArgs;
			
			// The leader id from the response, its kaizin type and _OpponentKaizinType must all
			// exist in the data, because no lookup result is checked for null.
			LeaderDbData	leaderDbData = LeaderDbMgr.Instance.GetLeaderDbData(resLeaderDataCvEventArgs._leaderDataCv._leaderId);
			KaizinTypeDataDb	kaizinTypeDb	= KaizinTypeDbMgr.Instance.GetKaizinTypeDataDb(leaderDbData.kaizinType);
			_KaizinTypeLb.text = CapDbMgr.GetCap(kaizinTypeDb.nameCapId);
			
			_OffensePowerLb.text = resLeaderDataCvEventArgs._leaderDataCv._offensePower.ToString();
			_DefensePowerLb.text = resLeaderDataCvEventArgs._leaderDataCv._defensePower.ToString();
			
			// The opponent type label is filled in only inside the leader data response, so it
			// stays empty until that response arrives.
			KaizinTypeDataDb	targetKaizinTypeDb	= KaizinTypeDbMgr.Instance.GetKaizinTypeDataDb(_OpponentKaizinType);
			_OpponentKaizinTypeLb.text = CapDbMgr.GetCap(targetKaizinTypeDb.nameCapId);
		});
	}
}
