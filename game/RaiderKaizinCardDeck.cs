/*
 * A user-side deck on the tactics slot machine with the normal three-card grouping. Action
 * parameters come from the tactics slot-pattern table for the given pattern id.
 */
using System.Collections.Generic;

public class RaiderKaizinCardDeck : UserKaizinCardDeck
{
    public RaiderKaizinCardDeck(BattleScene battleScene) : base(battleScene)
    {
		_slotMachType = SlotMachType.TacticsMach;
    }
    public override void Init(List<BattleKaizinCardData> battleKaizinCardDataList, ref List<ActionCvData> buffCvDataList, int curGuts = -1, int curKzCardSetIndex = -1, int maxGuts = -1)
    {
        base.Init(battleKaizinCardDataList, ref buffCvDataList, curGuts, curKzCardSetIndex, maxGuts);
    }

    protected override void InitBehavior()
    {
        _behavior = new NormalKaizinCardDeckBehavior(this);
    }

    protected override ActionParam GetActionParam(int slotPatternDbId)
    {
        // Looks up the tactics slot-pattern row and returns its action parameters.
        TacticsMachSlotPatternDbData tmSlotPatternDataDb = TacticsMachSlotPatternDbMgr.Instance.GetTmSlotPatternDataDb(slotPatternDbId);
        return tmSlotPatternDataDb.actionParam;
    }
}
