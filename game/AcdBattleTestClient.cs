/*
 * Drives a test scene for the Acd battle UI. Once the base class's login answers, it enters a
 * fixed mission. It then builds opponent card data from the inspector-set enemy IDs and picks a
 * slot pattern from those enemies' races. Finally it requests the Acd battle and shows its UI with
 * the response. Each request is sent from the callback of the one before, so the battle request
 * only goes out after mission entry has answered.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using static Entity;

public class AcdBattleTestClient : BattleTestClient {
	public AcdBattleUiCtrl	_acdBattleUiCtrl;
	/// <summary>
	/// Enemy database IDs in slot order: index i becomes opponent slot i + 1, and an empty array
	/// sends an empty card list.
	/// </summary>
	public int[]			_EnemyDbIdList;
	
	protected override void HandleResLogInEvent(EventArgs eventArgs)
	{
		ClCvEventMgr.ReqEnterMissionEventArgs reqEnterMissionEventArgs = new ClCvEventMgr.ReqEnterMissionEventArgs(1101001, 0);
		ClCvEventMgr.SendReqEnterMissionEvent (HandleResEnterMissionEvent, reqEnterMissionEventArgs);
	}
	
	private void HandleResEnterMissionEvent(EventArgs eventArgs)
	{
		List<BattleKaizinCardData>	battleKaizinCardDataList = new List<BattleKaizinCardData>();
		// Set once any enemy's race is UniversalCop; later enemies never clear it.
		bool isThreeDanger = false;
		for(int i = 0; i < _EnemyDbIdList.Length; i++)
		{
			int	enemyDbId = _EnemyDbIdList[i];
			BattleKaizinCardData	battleKaizinCardData = new BattleKaizinCardData(
															ActorType.Opponent, OpponentType.Enemy, i + 1, enemyDbId, 1, 0, 1f,
															null, 0, 0f, SupporterType.None, 0f, 1);
			battleKaizinCardDataList.Add(battleKaizinCardData);
			
			EnemyDbData	enemyDbData = EnemyDbMgr.Instance.GetEnemyDbData(enemyDbId);
			RaceType raceType = EnemyDbMgr.GetRaceType(enemyDbData.race);
			switch(raceType){
				case RaceType.UniversalCop:
					isThreeDanger = true;
					break;
				default:
					break;
			}
		}
		// Example: enemies with races [other, UniversalCop] give the ThreeDanger pattern ID, and
		// enemies with no UniversalCop give TwoDanger.
		int	cmSlotPatternDbId = 0;
		if(isThreeDanger){
			cmSlotPatternDbId = CmSlotPatternDbMgr.GetCmSlotPatternId(CmSlotPattern.ThreeDanger);
		}else{
			cmSlotPatternDbId = CmSlotPatternDbMgr.GetCmSlotPatternId(CmSlotPattern.TwoDanger);
		}
		
		
		ClCvEventMgr.ReqEnterAcdBattleEventArgs reqEnterAcdBattleEventArgs = new ClCvEventMgr.ReqEnterAcdBattleEventArgs(battleKaizinCardDataList, -1, 
			    cmSlotPatternDbId, false, null, null);
		ClCvEventMgr.SendReqEnterAcdBattleEvent(reqEnterAcdBattleEventArgs,
		(EventArgs resEventArgs) => {
			// The `as` cast yields null if the response is of another type, and the update call
			// below would then throw.
			ClCvEventMgr.ResEnterAcdBattleEventArgs resEnterAcdBattleEventArgs = resEventArgs as ClCvEventMgr.ResEnterAcdBattleEventArgs;

			// Same Init, Activate, then update-with-data sequence the other test clients use for
			// their UI controllers.
			_acdBattleUiCtrl.Init(null);
			_acdBattleUiCtrl.Activate();
			_acdBattleUiCtrl.ActivateAndUpdateAfterMove(resEnterAcdBattleEventArgs._acdBattleUiData);
		});
	}
}
