/*
 * Shared base for computer-controlled decks. It sets the opponent actor type and the tactics slot
 * machine, and installs the normal card grouping. It keeps a turn counter that subclasses advance
 * with AddTurn before reading turn-based AI probabilities.
 */
using System.Collections.Generic;

public abstract class OpponentKaizinCardDeck : BattleKaizinCardDeck
{
    /// <summary>
    /// Starts at 0 and is only changed by AddTurn.
    /// </summary>
    protected int _curTurn;

    public OpponentKaizinCardDeck(BattleScene battleScene) : base(battleScene, ActorType.Opponent)
    {
    	_slotMachType = SlotMachType.TacticsMach;
    }
	/// <summary>
	/// Takes no slot pattern id, unlike the user deck, because opponents choose their own actions.
	/// </summary>
	public abstract Action MakeAction();

	public override void Init(List<BattleKaizinCardData> battleKaizinCardDataList, ref List<ActionCvData> buffCvDataList, int curGuts = -1, int curKzCardSetIndex = -1, int maxGuts = -1)
		{
		    base.Init(battleKaizinCardDataList, ref buffCvDataList, curGuts, curKzCardSetIndex, maxGuts);
		}

	protected override void InitBehavior()
    {
        _behavior = new NormalKaizinCardDeckBehavior(this);
    }

    protected void AddTurn()
    {
        _curTurn++;
    }
}
