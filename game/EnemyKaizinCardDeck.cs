/*
 * The simplest opponent deck. Every MakeAction call returns a plain attack from the current card
 * set with multiplier 1 and offense power 0, and the turn counter is never advanced. Deck buffs
 * and defense bonuses are skipped. Coins from search actions are credited to the battle reward
 * before base handling.
 */
using System.Collections.Generic;

public class EnemyKaizinCardDeck : OpponentKaizinCardDeck
{
    public EnemyKaizinCardDeck(BattleScene battleScene) : base(battleScene)
    {
    }

    public override void Init(List<BattleKaizinCardData> battleKaizinCardDataList, ref List<ActionCvData> buffCvDataList, int curGuts = -1, int curKzCardSetIndex = -1, int maxGuts = -1)
    {
        base.Init(battleKaizinCardDataList, ref buffCvDataList, curGuts, curKzCardSetIndex, maxGuts);
    }

    protected override void InitDeckBuff(ref List<ActionCvData> buffCvDataList)
    {
    }

    protected override void ApplyDefensePower()
    {
    }

    public override Action MakeAction()
    {
        Action action = MakeAttackEnemyAction();
        return action;
    }

    public AttackEnemyAction MakeAttackEnemyAction()
    {
        int offensePower = GetOffensePower();
        List<CardAction> cardAttackActionList;
        // With offense 0 and multiplier 1, each card deals floor(atk) + skill + _calcSkillAtk.
        _curBattleKaizinCardSet.GetCardAttackActionList(1f, offensePower, _calcSkillAtk, out cardAttackActionList);
        TargetActorType targetActorType = ClientLogicFunc.GetOpponentTargetActorType(_actorType);
        AttackEnemyAction attackEnemyAction = new AttackEnemyAction(_actorType, targetActorType, cardAttackActionList);
        return attackEnemyAction;
    }

    protected override ActionCvData HandleSearchAction(SearchAction searchAction)
    {
        // Credits the coins before the base class builds the result.
        this._battleScene._battleRewardData.AddRewardCoin(searchAction._coin);
        ActionCvData result = base.HandleSearchAction(searchAction);
	    return result;
    }

    public override int GetOffensePower()
    {
        return 0;
    }
}
