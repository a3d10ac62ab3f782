/*
 * Base for decks the user controls. Defense and offense come from the player's totals. Each slot
 * pattern id from the slot machine maps to one kind of action, and the deck tracks whether that
 * action put it into evasion. It can also build an all-out attack over every card, which costs one
 * battle energy from the player. Attack and special actions are turned into display data after
 * guts are updated.
 */
using System;
using System.Collections.Generic;
using static Entity;

public abstract class UserKaizinCardDeck : BattleKaizinCardDeck
{
    public UserKaizinCardDeck(BattleScene battleScene) : base(battleScene, ActorType.User)
    {
    }

    public override void Init(List<BattleKaizinCardData> battleKaizinCardDataList, ref List<ActionCvData> buffCvDataList, int curGuts = -1, int curKzCardSetIndex = -1, int maxGuts = -1)
    {
        base.Init(battleKaizinCardDataList, ref buffCvDataList, curGuts, curKzCardSetIndex, maxGuts);
    }

    protected override void InitDeckBuff(ref List<ActionCvData> buffCvDataList)
    {
        List<Action> actionList = null;
        MakeDeckBuffAction(out actionList);
        // Order matters: buff actions are built, then handled into buffCvDataList, then action
        // buffs are made.
        HandleDeckBuffAction(actionList, ref buffCvDataList);
        MakeActionBuffAction();
    }

    protected override void ApplyDefensePower()
    {
        // The player's total defense is added on top of the deck's max guts.
        _maxGuts += _battleScene._clientLogic._player.GetTotalDefensePower();
    }

    public virtual Action MakeAction(int slotPatternDbId)
    {
        Action action = null;
        TacticsMachSlotPattern tmSlotPattern = TacticsMachSlotPatternDbMgr.GetTmSlotPattern(slotPatternDbId);
        // Pairs and triples of a pattern share one builder. Normal-attack patterns build a support
        // action, and provoke patterns build an evade action. Unknown patterns leave action null.
        switch (tmSlotPattern)
        {
        case TacticsMachSlotPattern.IndivisualAction:
            action = MakeAttackAction(slotPatternDbId, 0);
            break;
        case TacticsMachSlotPattern.TwoSpecialAttack:
        case TacticsMachSlotPattern.ThreeSpecialAttack:
            action = MakeSpecialAction(slotPatternDbId, 0);
            break;
        case TacticsMachSlotPattern.TwoSearch:
        case TacticsMachSlotPattern.ThreeSearch:
            action = MakeSearchAction(slotPatternDbId, 0);
            break;
        case TacticsMachSlotPattern.TwoSleep:
        case TacticsMachSlotPattern.ThreeSleep:
            action = MakeSleepAction(slotPatternDbId, 0);
            break;
        case TacticsMachSlotPattern.TwoNormalAttack:
        case TacticsMachSlotPattern.ThreeNormalAttack:
            action = MakeSupportAction(slotPatternDbId, 0);
            break;
        case TacticsMachSlotPattern.TwoProvoke:
        case TacticsMachSlotPattern.ThreeProvoke:
            action = MakeEvadeAction(slotPatternDbId, 0);
            break;
        default:
            break;
        }
        // The flag is reset on every call and set only when the result is an evade action, so a
        // null action clears it.
        _isEvasionState = false;
        if (action != null && action._actionType == ActionType.Evade)
        {
			_isEvasionState = true;
        }
        return action;
    }

    public Action MakeAllOutAttack()
    {
        int offensePower = GetOffensePower();
        List<CardAction> list = new List<CardAction>();
        for (int i = 0; i < _deckKaizinCardList.Count; i++)
        {
            BattleKaizinCard battleKaizinCard = _deckKaizinCardList[i];
            // Uses floor(atk) + player offense, with no multiplier or skill power. Example: atk
            // 12.7 and offense 5 give 17.
            int damage = (int)Math.Floor((double)battleKaizinCard.GetAtkPower()) + offensePower;
            // Example: cards 0 to 6 get 0,1,2,0,1,2,0.
            int kzCardSetIndex = i % 3;
            CardAllOutAttack cardAllOutAttack = new CardAllOutAttack(i, kzCardSetIndex, damage, 0);
            list.Add(cardAllOutAttack);
        }
        TargetActorType targetActorType = ClientLogicFunc.GetOpponentTargetActorType(_actorType);
        // Resets the current set index to 0 before the energy is consumed and the action is built.
        _curKzCardSetIndex = 0;
        int consumeAllOutAttackBe = ConsumeAllOutAttackBe();
        AllOutAttack result = new AllOutAttack(_actorType, targetActorType, _slotMachType, -1, list, _curKzCardSetIndex, consumeAllOutAttackBe, 0);
        return result;
    }

    protected override ActionCvData HandleAttackAction(AttackAction attackAction)
    {
        // Guts are changed first, so the _curGuts passed below already reflects this attack.
        int directProbDamage = ChangeCurGutsByState(attackAction);
        AttackActionCvData result = new AttackActionCvData(attackAction, directProbDamage, _curGuts);
        return result;
    }

    protected override ActionCvData HandleSpecialAction(SpecialAction specialAction)
    {
        int directProbDamage = ChangeCurGutsByState(specialAction);
        SpecialActionCvData result = new SpecialActionCvData(specialAction, directProbDamage, _curGuts);
        return result;
    }

    public override int GetOffensePower()
	{
		// Comes from the player, so it changes whenever the player's equipment totals change.
		return this._battleScene._clientLogic._player.GetTotalOffensePower();
	}

	public override int ConsumeAllOutAttackBe()
	{
		// The base class runs first and its return value is dropped. One battle energy is then
		// taken from the player, the scene is told, and 1 is always returned.
		base.ConsumeAllOutAttackBe();
		this._battleScene._clientLogic._player.ConsumeBattleEnergy(1);
        this._battleScene.UpdateComsumedBattleEnergy(1);
        return 1;
	}
}
