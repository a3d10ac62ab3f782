/*
 * Carries the battle type and result data for a PvP result pop-up; the type decides whether rank
 * points are shown.
 */
using UnityEngine;

public class PvpBattleResultUiData : PopUpUiData
{
	public PvpBattleType _pvpBattleType;

	public PvpBattleResultData _pvpBattleResultData;

    public PvpBattleResultUiData (UiId uiId, PvpBattleType pvpBattleType, PvpBattleResultData pvpBattleResultData) : base (uiId) {
		_pvpBattleType = pvpBattleType;
        _pvpBattleResultData = pvpBattleResultData;
    }
}
