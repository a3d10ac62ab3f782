/*
 * Carries the PvP result and straight-win count for the result-effect pop-up, whose id is fixed;
 * both values are read-only after construction.
 */
using UnityEngine;

public class PvpBattleResultSfxPopUpUiData : PopUpUiData
{
    public BattleResultType _battleResultType { get; private set; }
    public int _straightWinCount { get; private set; }

    public PvpBattleResultSfxPopUpUiData (BattleResultType battleResultType, int straightWinCount) : base (UiId.PopUpUi_PvpBattleResultSfxPopUpUi) {
        _battleResultType = battleResultType;
        _straightWinCount = straightWinCount;
    }
}
