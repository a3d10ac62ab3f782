/*
 * Result data for the ranking result pop-up, with its id fixed to that pop-up.
 */
using UnityEngine;

public class PvpRankingBattleResultUiData : PvpBattleResultUiData
{
	public PvpRankingBattleResultUiData(PvpBattleType pvpBattleType, PvpBattleResultData pvpBattleResultData) : base(UiId.PopUpUi_PvpRankingBattleResultUi, pvpBattleType, pvpBattleResultData) {
		
	}
}
