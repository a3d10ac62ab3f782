/*
 * A user-side deck for event raids. It uses the normal three-card grouping and looks up action
 * parameters in the raid slot-pattern table rather than the tactics one.
 */
using System.Collections.Generic;

public class EventRaiderKaizinCardDeck : UserKaizinCardDeck
{
    public EventRaiderKaizinCardDeck(BattleScene battleScene) : base(battleScene)
    {
    }

    public override void Init(List<BattleKaizinCardData> battleKaizinCardDataList, ref List<ActionCvData> buffCvDataList, int curGuts = -1, int curKzCardSetIndex = -1, int maxGuts = -1)
    {
        base.Init(battleKaizinCardDataList, ref buffCvDataList, curGuts, curKzCardSetIndex, maxGuts);
    }

    protected override void InitBehavior()
    {
        _behavior = new NormalKaizinCardDeckBehavior(this);
    }

    public override Action MakeAction(int slotPatternDbId)
    {
        Action action = null;
        _isEvasionState = false;
        if (action != null && action._actionType == ActionType.Evade)
        {
			_isEvasionState = true;
        }

        return action;
    }

    protected override ActionParam GetActionParam(int slotPatternDbId)
    {
        // The slot pattern id is resolved against the raid table, so it must be a raid pattern id.
        RaidMachSlotPatternDbData raidMachSlotPatternDbData = RaidMachSlotPatternDbMgr.Instance.GetRaidMachSlotPatternDbData(slotPatternDbId);
        return raidMachSlotPatternDbData.actionParam;
    }
}
