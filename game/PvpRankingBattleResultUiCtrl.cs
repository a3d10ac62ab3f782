/*
 * Extends the PvP result view with the current total rank points, the points needed for the next
 * reward step and icons for that step's rewards. Init collects one icon controller per prefab
 * slot, and UpdateUi fills the icons after the base fields.
 */
using UnityEngine;
using System.Collections.Generic;

public class PvpRankingBattleResultUiCtrl : PvpBattleResultUi
{
	public SfxDigitBoard _CurRankingPtSdb;
	public SfxDigitBoard _NextRewardRankingPtSdb;
	public PrefabSlot[] _RewardIconsUiPsList;
	
	List<RewardIconsUiCtrl> _rewardIconsUiCtrlList = new List<RewardIconsUiCtrl>();
	
	void Awake () {
		AwakeUi(UiId.PopUpUi_PvpRankingBattleResultUi);
	}
	
	public override void Init ()
	{
		base.Init();
		
		// Each slot's _go must carry a RewardIconsUiCtrl; the list keeps the order of
		// _RewardIconsUiPsList.
		for(int i=0;i<_RewardIconsUiPsList.Length;i++) {
			RewardIconsUiCtrl iconUi = _RewardIconsUiPsList[i]._go.GetComponent<RewardIconsUiCtrl>();
			iconUi.Init();
			_rewardIconsUiCtrlList.Add(iconUi);
		}
	}
	
	public override void ActivateAndUpdateUi (PopUpUiData uiData, CallbackType deactivateCb)
	{
		base.ActivateAndUpdateUi(uiData, deactivateCb);
	}
	
	public override void UpdateUi ()
	{
		base.UpdateUi();
		
		PvpBattleResultData pvpBattleResultData = _uiData._pvpBattleResultData;
		
		_CurRankingPtSdb.SetNumberWindingSmart(pvpBattleResultData._curTotalRankPnt);
		_NextRewardRankingPtSdb.SetNumberWindingSmart(pvpBattleResultData._nextStepRankPnt);
		
		// Icon i shows reward i of the next step and a null entry hides that icon, so
		// _nextStepRewards needs at least as many entries as there are icons.
		for(int i=0;i<_rewardIconsUiCtrlList.Count;i++) {
			RewardIconsUiCtrl rewardIconsUiCtrl = _rewardIconsUiCtrlList[i];
			
			Entity.RewardQuantity rewardQuantity = pvpBattleResultData._nextStepRewards[i];
			
			if(rewardQuantity != null) {
				rewardIconsUiCtrl.ActivateAndUpdateUi(pvpBattleResultData._nextStepRewards[i]);
			} else {
				rewardIconsUiCtrl.Deactivate();
			}
		}
	}
	
	protected override bool IsAllEndWinding ()
	{
		bool ret = true;

        // Adds both ranking boards to the base winding check.
        return base.IsAllEndWinding () && 
							_CurRankingPtSdb.isEndWinding && 
							_NextRewardRankingPtSdb.isEndWinding == ret;
	}
	
	protected override void UpdateNumberUi ()
	{
		base.UpdateNumberUi();
		
		PvpBattleResultData pvpBattleResultData = _uiData._pvpBattleResultData;
		
		_CurRankingPtSdb.windingMode= false;
		_CurRankingPtSdb.SetNumber(pvpBattleResultData._curTotalRankPnt);
		_NextRewardRankingPtSdb.windingMode= false;
		_NextRewardRankingPtSdb.SetNumber(pvpBattleResultData._nextStepRankPnt);
	}
}
