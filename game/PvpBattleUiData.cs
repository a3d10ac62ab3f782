/*
 * Battle UI data for PVP battles: the base always gets the PvpBattle type, and the PVP variant,
 * target details, trap flag and acquired experience have private setters, so only the constructor
 * sets them.
 */
using System.Collections.Generic;

public class PvpBattleUiData : BattleUiData
{
    public PvpBattleUiData(PvpBattleType pvpBattleType,
        BattleKaizinCardDeckData userBattleKaizinCardDeckData,
        BattleKaizinCardDeckData opponentBattleKaizinCardDeckData,
        List<ActionCvData> buffCvDataList,
        PvpTargetDetailData pvpTargetDetailData,
        bool isTrap, int acquiredExp,
        float allOutAttackValue
    ) : base(BattleType.PvpBattle, userBattleKaizinCardDeckData, opponentBattleKaizinCardDeckData, buffCvDataList, allOutAttackValue)
    {
        _pvpBattleType = pvpBattleType;
        _pvpTargetDetailData = pvpTargetDetailData;
        _isTrap = isTrap;
        _acquiredExp = acquiredExp;
    }

    public PvpBattleType    _pvpBattleType { get; private set; }
    public PvpTargetDetailData _pvpTargetDetailData { get; private set; }
    public bool             _isTrap { get; private set; }
    public int              _acquiredExp { get; private set; }

}
