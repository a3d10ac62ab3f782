/*
 * An opponent deck for raid battles. Each call advances the turn counter. The AI of the first card
 * then draws an action by cumulative per-turn probability and builds an attack, special or
 * recovery action from the current card set. Offense power is 0, and buffs and defense bonuses are
 * skipped. Coins from search actions go to the reward data of a RaidBattleScene.
 */
using System.Collections.Generic;

public class RaidEnemyDeck : OpponentKaizinCardDeck
{
    public RaidEnemyDeck(RaidBattleScene battleScene) : base(battleScene)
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
        // Counted first, so the first action uses turn 1 probabilities.
        AddTurn();
        Action action = null;
        // The first card's enemy record alone chooses the AI for the deck.
        BattleKaizinCard battleKaizinCard = _deckKaizinCardList[0];
        EnemyDbData enemyDbData = EnemyDbMgr.Instance.GetEnemyDbData(battleKaizinCard._battleKaizinCardData._id);
        HeroAiDbData heroAiDbData = HeroAiDbMgr.Instance.GetHeroAiDbData(enemyDbData.ai);
        List<float> list = new List<float>();
        float num = 0f;
        foreach (HeroActionDbData current in heroAiDbData._heroActionDbDataList)
        {
            // Running sum of probabilities. Example: 40, 40 and 20 become 40, 80 and 100 before
            // GetRandomIndex picks an index.
            num += AiActionProbDbMgr.Instance.GetProb(current._aiActionProbDbId, _curTurn);
            list.Add(num);
        }
        // The same index selects the action row and is passed to special and recovery actions.
        int randomIndex = ClientCommonFunc.GetRandomIndex(list, false);
        HeroActionDbData heroActionDbData = heroAiDbData._heroActionDbDataList[randomIndex];
        // Any other action type returns null.
        switch (heroActionDbData._heroActionType)
        {
        case ActionType.Attack:
            action = MakeAttackEnemyAction();
            break;
        case ActionType.Special:
            SpecialHeroActionDbData heroActionDbData2 = heroActionDbData as SpecialHeroActionDbData;
            action = MakeSpecialEnemyAction(enemyDbData.ai, randomIndex, heroActionDbData2);
            break;
        case ActionType.Recovery:
            RecoveryHeroActionDbData heroActionDbData3 = heroActionDbData as RecoveryHeroActionDbData;
            action = MakeRecoveryEnemyAction(enemyDbData.ai, randomIndex, heroActionDbData3);
            break;
        }
        return action;
    }

    public AttackEnemyAction MakeAttackEnemyAction()
    {
        int offensePower = GetOffensePower();
        List<CardAction> cardAttackActionList;
        // Multiplier 1 and offense 0 give floor(atk) + skill + _calcSkillAtk per card.
        _curBattleKaizinCardSet.GetCardAttackActionList(1f, offensePower, _calcSkillAtk, out cardAttackActionList);
        TargetActorType targetActorType = ClientLogicFunc.GetOpponentTargetActorType(_actorType);
        AttackEnemyAction attackEnemyAction = new AttackEnemyAction(_actorType, targetActorType, cardAttackActionList);
        return attackEnemyAction;
    }

    public SpecialEnemyAction MakeSpecialEnemyAction(int heroAiDbId, int heroActionIndex, SpecialHeroActionDbData dbData)
    {
        int offensePower = GetOffensePower();
        List<CardAction> cardAttackActionList;
        // The row's damage multiplier scales attack power only, because offense is 0.
        _curBattleKaizinCardSet.GetCardAttackActionList(dbData._damageMul, offensePower, _calcSkillAtk, out cardAttackActionList);
        TargetActorType opponentTargetActorType = ClientLogicFunc.GetOpponentTargetActorType(_actorType);
        SpecialEnemyAction specialEnemyAction = new SpecialEnemyAction(_actorType, opponentTargetActorType, cardAttackActionList, dbData._damageMul, heroAiDbId, heroActionIndex, dbData._attackTypeDbId);
        return specialEnemyAction;
    }

    public RecoveryEnemyAction MakeRecoveryEnemyAction(int heroAiDbId, int heroActionIndex, RecoveryHeroActionDbData dbData)
    {
        int offensePower = GetOffensePower();
        List<CardAction> cardAttackActionList;
        // Recovery also builds damage with the row multiplier and passes the recovery ratio along.
        _curBattleKaizinCardSet.GetCardAttackActionList(dbData._damageMul, offensePower, _calcSkillAtk, out cardAttackActionList);
        TargetActorType opponentTargetActorType = ClientLogicFunc.GetOpponentTargetActorType(_actorType);
        RecoveryEnemyAction recoveryEnemyAction = new RecoveryEnemyAction(_actorType, opponentTargetActorType, cardAttackActionList, dbData._damageMul, dbData._recoveryRatio, heroAiDbId, heroActionIndex);
        return recoveryEnemyAction;
    }

    protected override ActionCvData HandleSearchAction(SearchAction searchAction)
    {
        // The constructor takes a RaidBattleScene, so this cast matches the scene the deck was
        // built with.
        RaidBattleScene raidBattleScene = _battleScene as RaidBattleScene;
        raidBattleScene._battleRewardData.AddRewardCoin(searchAction._coin);
        ActionCvData result = base.HandleSearchAction(searchAction);
        return result;
    }

    public override int GetOffensePower()
    {
        return 0;
    }
}
