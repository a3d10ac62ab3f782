/*
 * An opponent deck driven by enemy AI data. Each MakeAction call advances the turn counter first.
 * It then looks up the AI of the deck's first card and draws one of that AI's actions, weighted by
 * per-turn probabilities. Finally it builds an attack, special or recovery action from the current
 * card set. Deck buffs and defense bonuses are skipped, offense power is fixed at 0, and coins
 * from search actions go to the battle reward.
 */
using System.Collections.Generic;

public class BossKaizinCardDeck : OpponentKaizinCardDeck
{
	public BossKaizinCardDeck(BattleScene battleScene) : base(battleScene)
	{
    }

	public override void Init(List<BattleKaizinCardData> battleKaizinCardDataList, ref List<ActionCvData> buffCvDataList, int curGuts = -1, int curKzCardSetIndex = -1, int maxGuts = -1)
	{
	    base.Init(battleKaizinCardDataList, ref buffCvDataList , curGuts, curKzCardSetIndex, maxGuts);
	}

	protected override void InitDeckBuff(ref List<ActionCvData> buffCvDataList)
	{
	}

	protected override void ApplyDefensePower()
	{
	}

	public override Action MakeAction()
	{
		// The turn is counted before the probabilities are read, so the first call looks up turn
		// 1.
		AddTurn();
		Action action = null;
		// The first card in the deck decides which enemy record, and so which AI, drives the whole
		// deck.
		BattleKaizinCard battleKaizinCard = this._deckKaizinCardList[0];
		EnemyDbData enemyDbData = EnemyDbMgr.Instance.GetEnemyDbData(battleKaizinCard._battleKaizinCardData._id);
		int ai = enemyDbData.ai;
		HeroAiDbData heroAiDbData = HeroAiDbMgr.Instance.GetHeroAiDbData(ai);
		List<float> list = new List<float>();
		float num = 0f;
		foreach (HeroActionDbData current in heroAiDbData._heroActionDbDataList)
		{
			// Builds a running total of probabilities. Example: 30, 50 and 20 become 30, 80 and
			// 100, and that list goes to GetRandomIndex.
			num += AiActionProbDbMgr.Instance.GetProb(current._aiActionProbDbId, this._curTurn);
			list.Add(num);
		}
		int randomIndex = ClientCommonFunc.GetRandomIndex(list, false);
		HeroActionDbData heroActionDbData = heroAiDbData._heroActionDbDataList[randomIndex];
		// An action type other than these three leaves action null, and null is returned.
		switch (heroActionDbData._heroActionType)
		{
		case ActionType.Attack:
			action = MakeAttackEnemyAction();
			break;
		case ActionType.Special:
		{
			SpecialHeroActionDbData heroActionDbData2 = heroActionDbData as SpecialHeroActionDbData;
			action = MakeSpecialHeroAction(ai, randomIndex, heroActionDbData2);
			break;
		}
		case ActionType.Recovery:
		{
			RecoveryHeroActionDbData heroActionDbData3 = heroActionDbData as RecoveryHeroActionDbData;
			action = MakeRecoveryHeroAction(ai, randomIndex, heroActionDbData3);
		    break;
		}
		}
		return action;
    }

    public AttackEnemyAction MakeAttackEnemyAction()
    {
        int offensePower = GetOffensePower();
        List<CardAction> cardAttackActionList;
        // A multiplier of 1 with offense power 0 reduces each card's damage to floor(atk) + skill
        // + _calcSkillAtk.
        _curBattleKaizinCardSet.GetCardAttackActionList(1f, offensePower, _calcSkillAtk, out cardAttackActionList);
        TargetActorType targetActorType = ClientLogicFunc.GetOpponentTargetActorType(_actorType);
        AttackEnemyAction attackEnemyAction = new AttackEnemyAction(_actorType, targetActorType, cardAttackActionList);
        return attackEnemyAction;
    }

    public SpecialBossAction MakeSpecialHeroAction(int heroAiDbId, int heroActionIndex, SpecialHeroActionDbData dbData)
    {
        int offensePower = GetOffensePower();
        List<CardAction> cardAttackActionList;
        _curBattleKaizinCardSet.GetCardAttackActionList(dbData._damageMul, offensePower, _calcSkillAtk, out cardAttackActionList);
        TargetActorType opponentTargetActorType = ClientLogicFunc.GetOpponentTargetActorType(_actorType);
        SpecialBossAction specialBossAction = new SpecialBossAction(_actorType, opponentTargetActorType, cardAttackActionList, dbData._damageMul, heroAiDbId, heroActionIndex, dbData._attackTypeDbId);
        return specialBossAction;
    }

    public RecoveryBossAction MakeRecoveryHeroAction(int heroAiDbId, int heroActionIndex, RecoveryHeroActionDbData dbData)
    {
        int offensePower = GetOffensePower();
        List<CardAction> cardAttackActionList;
        // A recovery action still computes attack damage using the row's multiplier, and carries
        // the recovery ratio alongside it.
        _curBattleKaizinCardSet.GetCardAttackActionList(dbData._damageMul, offensePower, _calcSkillAtk, out cardAttackActionList);
        TargetActorType opponentTargetActorType = ClientLogicFunc.GetOpponentTargetActorType(_actorType);
        RecoveryBossAction recoveryBossAction = new RecoveryBossAction(_actorType, opponentTargetActorType, cardAttackActionList, dbData._damageMul, dbData._recoveryRatio, heroAiDbId, heroActionIndex);
        return recoveryBossAction;
    }

    protected override ActionCvData HandleSearchAction(SearchAction searchAction)
    {
        // Coins are added to the reward before base handling builds the result.
        _battleScene._battleRewardData.AddRewardCoin(searchAction._coin);
        ActionCvData result = base.HandleSearchAction(searchAction);
        return result;
    }

    public override int GetOffensePower()
    {
        // Fixed at 0, so opponent damage comes only from card attack, skill and the multiplier.
        return 0;
    }
}
