/*
 * After the base-class login, sends a boss battle entry request for the inspector-set mission and
 * then a leader data request. The entry response starts the boss battle UI. The leader response
 * fills the type, offense and defense labels. The second request is sent right after the first,
 * without waiting for the first's response.
 */
using UnityEngine;
using System;
using static Entity;

public class BossBattleTestClient : BattleTestClient {
	public BossBattleUiCtrl	_BossBattleUiCtrl;
	public int				_MissionDbId;

	protected override void HandleResLogInEvent(EventArgs eventArgs)
	{
		ClCvEventMgr.ReqEnterBossBattleEventArgs reqEnterBossBattleEventArgs = new ClCvEventMgr.ReqEnterBossBattleEventArgs(_MissionDbId, false);
		ClCvEventMgr.SendReqEnterBossBattleEvent(reqEnterBossBattleEventArgs,
		(EventArgs resEventArgs) => {
			// A response of another type gives null here, and the update call below would throw.
			ClCvEventMgr.ResEnterBossBattleEventArgs resEnterBossBattleEventArgs = resEventArgs as ClCvEventMgr.ResEnterBossBattleEventArgs;
			
			//ボスバトルシーン起動へ

			_BossBattleUiCtrl.Init(null);
			_BossBattleUiCtrl.Activate();
			_BossBattleUiCtrl.ActivateAndUpdateAfterMove(resEnterBossBattleEventArgs._bossBattleUiDataNew);

		});

		ClCvEventMgr.SendReqLeaderDataCvEvent(null, (EventArgs args) => {
			ClCvEventMgr.ResLeaderDataCvEventArgs resLeaderDataCvEventArgs = args as ClCvEventMgr.ResLeaderDataCvEventArgs;
			
			// Leader ID gives the leader's DB data, whose kaizinType gives a type record, whose
			// nameCapId gives the label text.
			LeaderDbData	leaderDbData = LeaderDbMgr.Instance.GetLeaderDbData(resLeaderDataCvEventArgs._leaderDataCv._leaderId);
			KaizinTypeDataDb	kaizinTypeDb	= KaizinTypeDbMgr.Instance.GetKaizinTypeDataDb(leaderDbData.kaizinType);
			_KaizinTypeLb.text = CapDbMgr.GetCap(kaizinTypeDb.nameCapId);
			
			_OffensePowerLb.text = resLeaderDataCvEventArgs._leaderDataCv._offensePower.ToString();
			_DefensePowerLb.text = resLeaderDataCvEventArgs._leaderDataCv._defensePower.ToString();
		});
	}
}
