/*
 * Turns a skill action's data into an integer stat bonus for a card in battle, and also holds
 * helpers for showing action buffs. CalcActionValue reads the action's apply type and sends it to
 * one private helper. That helper picks a base amount (the card's attack power or max guts, or the
 * deck's current or max guts) and a percent, then scales the base with RbMath.GetAmount.
 * Type-count and action-buff types first multiply actData.value by a deck-derived count or buff
 * level. The remaining public methods map an ActionType to an icon sprite name, a caption or a
 * percent string.
 */
using UnityEngine;
using System;

public class SkillActionFunc
{
    #region SkillAction Value Equation

    /// <summary>
    /// Returns 0 for any apply type the switch does not list. Only the branches that need the
    /// card's battle data or the deck's guts dereference kaizinCard or kaizinCardDeck, and fixed
    /// types use neither.
    /// </summary>
    public static int CalcActionValue(BattleKaizinCard kaizinCard, BattleKaizinCardDeck kaizinCardDeck, Skill.ActData actData)
    {
        Skill.ApplyTarget target = (Skill.ApplyTarget)actData.target;
        Skill.ApplyType applyType = (Skill.ApplyType)actData.applyType;

        int value = 0;

        switch (applyType)
        {
            // The apply type is not passed on to the helper, so these two cases give identical
            // values from attack power. They differ only in which stat the caller adds the value
            // to.
            case Skill.ApplyType.IncAtkPercent:
            case Skill.ApplyType.IncHpFromAtkPercent:
                value = GetValueByAtkPercent(kaizinCard, actData);
                break;
            // Fixed types return actData.value unchanged, with no card or deck input.
            case Skill.ApplyType.IncAtkFixed:
            case Skill.ApplyType.IncHpFixed:
            case Skill.ApplyType.IncBuffRatioFixed:
                value = GetValueByFixed(actData);
                break;

            case Skill.ApplyType.IncAtkFromHpPercent:
            case Skill.ApplyType.IncHpFromHpPercent:
                value = GetValueByHpPercent(kaizinCard, actData);
                break;

            case Skill.ApplyType.IncAtkFromDeckCurHpPercent:
                value = GetValueByDeckCurHpPercent(kaizinCardDeck, actData);
                break;
            case Skill.ApplyType.IncHpFromDeckHpPercent:
                value = GetValueByDeckHpPercent(kaizinCardDeck, actData);
                break;

            // Here extraValue is read as a KaizinType, while the buff-action cases below read the
            // same field as an ActionType.
            case Skill.ApplyType.IncAtkPercentByKzTypeCnt:
                value = GetAtkValueByKaizinTypeCount(kaizinCard, kaizinCardDeck, actData);
                break;

            
            case Skill.ApplyType.IncHpPercentByKzTypeCnt:
                value = GetHpValueByKaizinTypeCount(kaizinCard, kaizinCardDeck, actData);
                break;

            case Skill.ApplyType.IncAtkPercentByBuffAction:
                value = GetAtkValueByActionBuffRatio(kaizinCard, kaizinCardDeck, actData);
                break;

            case Skill.ApplyType.IncHpPercentByBuffAction:
                value = GetHpValueByActionBuffRatio(kaizinCard, kaizinCardDeck, actData);
                break;
                        

            


            default:
                break;
        }

        return value;
    }



    #region Value ApplyType


    private static int GetValueByAtkPercent(BattleKaizinCard kaizinCard, Skill.ActData actData)
    {
        int attackPower = kaizinCard._battleKaizinCardData.GetAttackPower();
        return RbMath.GetAmount(attackPower, actData.value);
    }

    private static int GetValueByFixed(Skill.ActData actData)
    {
        return actData.value;
    }

    private static int GetValueByHpPercent(BattleKaizinCard kaizinCard, Skill.ActData actData)
    {
        int maxGuts= kaizinCard._battleKaizinCardData.GetMaxGuts();
        return RbMath.GetAmount(maxGuts, actData.value);
    }

    private static int GetValueByDeckCurHpPercent(BattleKaizinCardDeck kaizinCardDeck, Skill.ActData actData)
    {
        int curGuts = kaizinCardDeck._curGuts;
        return RbMath.GetAmount(curGuts, actData.value);
    }

    private static int GetValueByDeckHpPercent(BattleKaizinCardDeck kaizinCardDeck, Skill.ActData actData)
    {
        int maxGuts = kaizinCardDeck._maxGuts;
        return RbMath.GetAmount(maxGuts, actData.value);
    }




    /// <summary>
    /// Example: value 10 with three cards of the chosen type in the deck gives a percent of 30,
    /// applied to attack power. With no such cards the percent is 0.
    /// </summary>
    private static int GetAtkValueByKaizinTypeCount(BattleKaizinCard kaizinCard, BattleKaizinCardDeck kaizinCardDeck, Skill.ActData actData)
    {
        int totalPercent = GetPercentByKaizinTypeCount(kaizinCardDeck, actData.value, (KaizinType)actData.extraValue);
        int attackPower = kaizinCard._battleKaizinCardData.GetAttackPower();
        return RbMath.GetAmount(attackPower, totalPercent);
    }

    private static int GetHpValueByKaizinTypeCount(BattleKaizinCard kaizinCard, BattleKaizinCardDeck kaizinCardDeck, Skill.ActData actData)
    {
        int totalPercent = GetPercentByKaizinTypeCount(kaizinCardDeck, actData.value, (KaizinType)actData.extraValue);
        int maxGuts = kaizinCard._battleKaizinCardData.GetMaxGuts();
        return RbMath.GetAmount(maxGuts, totalPercent);
    }

    /// <summary>
    /// The buff ratio becomes a level rather than a percent, and the level multiplies
    /// actData.value. Example: ratio 1.5 gives level 2, so value 10 becomes 20, applied to attack
    /// power.
    /// </summary>
    private static int GetAtkValueByActionBuffRatio(BattleKaizinCard kaizinCard, BattleKaizinCardDeck kaizinCardDeck, Skill.ActData actData)
    {
        float ratio = kaizinCardDeck.GetActionBuffRatio((ActionType)actData.extraValue);

        int ratioLv = SkillActionFunc.ConvertActionRatioToLevel(ratio);
        int totalPercent = (ratioLv * actData.value);
        int attackPower = kaizinCard._battleKaizinCardData.GetAttackPower();
        return RbMath.GetAmount(attackPower, totalPercent);
    }

    /// <summary>
    /// Same steps as the attack version, but the resulting percent is applied to the card's max
    /// guts.
    /// </summary>
    private static int GetHpValueByActionBuffRatio(BattleKaizinCard kaizinCard, BattleKaizinCardDeck kaizinCardDeck, Skill.ActData actData)
    {
        float ratio = kaizinCardDeck.GetActionBuffRatio((ActionType)actData.extraValue);

        int ratioLv = SkillActionFunc.ConvertActionRatioToLevel(ratio);
        int totalPercent = (ratioLv * actData.value);
        int maxGuts = kaizinCard._battleKaizinCardData.GetMaxGuts();
        return RbMath.GetAmount(maxGuts, totalPercent);
    }



    /// <summary>
    /// Multiplies the per-card percent by how many cards of kaizinType the deck holds. Both the
    /// attack and HP type-count helpers use it.
    /// </summary>
    private static int GetPercentByKaizinTypeCount(BattleKaizinCardDeck kaizinCardDeck, int srcPercent, KaizinType kaizinType)
    {
        int kzTypeCount = kaizinCardDeck.GetKaizinTypeCount(kaizinType);
        int totalPercent = srcPercent * kzTypeCount;
        return totalPercent;
    }


    /// <summary>
    /// Unlike the level conversion, this path turns the buff ratio into a percent with
    /// RbMath.GetPercent and then scales srcPercent by that percent.
    /// </summary>
    private static int GetPercentByActionBuffRatio(BattleKaizinCardDeck kaizinCardDeck, int srcPercent, ActionType actionType)
    {
        float totalActionTypeRatio = kaizinCardDeck.GetActionBuffRatio(actionType);

        int actionTypePercent = RbMath.GetPercent(totalActionTypeRatio);
        int totalPercent = RbMath.GetAmount(actionTypePercent, srcPercent);
        return totalPercent;
    }



    #endregion



    /// <summary>
    /// Truncates toward zero, adds one, and clamps the result to at least 1. Examples: 0.9 gives 1
    /// and 2.7 gives 3. Any negative ratio, such as -3.2 (truncated to -3, then -2), is raised to
    /// 1.
    /// </summary>
    public static int ConvertActionRatioToLevel(float totalActionTypeRatio)
    {
        int buffLv = (int)Math.Truncate(totalActionTypeRatio);
        buffLv += 1;

        if (buffLv < 1)
        {
            buffLv = 1;
        }

        return buffLv;
    }

    /// <summary>
    /// Returns an empty string for ActionType values that have no case.
    /// </summary>
    public static string GetSlotIconSpName(ActionType actionBuffType)
    {
        string iconSpName = string.Empty;
        switch (actionBuffType)
        {
            case ActionType.Special:
                iconSpName = "icon_new_slot_test03_alpha";
                break;

            case ActionType.Search:
                iconSpName = "icon_new_slot_test04_alpha";
                break;

            case ActionType.Recovery:
                iconSpName = "icon_new_slot_test05_alpha";
                break;

            case ActionType.Counter:
                iconSpName = "icon_new_slot_test02_alpha";
                break;

            case ActionType.Alliance:
                iconSpName = "icon_new_slot_test01_alpha";
                break;
            default:
                break;
        }

        return iconSpName;
    }

    /// <summary>
    /// Looks up a caption key for each action type through CapDbMgr; Search uses the steal caption
    /// key. Unlisted types give an empty string.
    /// </summary>
    public static string GetActionBuffName(ActionType actionBuffType)
    {
        string buffName = string.Empty;

        switch (actionBuffType)
        {
            case ActionType.Special:
                buffName = CapDbMgr.GetCap("attack_type");
                break;
            case ActionType.Search:
                buffName = CapDbMgr.GetCap("steal_type");
                break;
            case ActionType.Recovery:
                buffName = CapDbMgr.GetCap("recovery_type");
                break;
            case ActionType.Alliance:
                buffName = CapDbMgr.GetCap("alliance_type");
                break;
            case ActionType.Counter:
                buffName = CapDbMgr.GetCap("counter_type");
                break;
            default:
                break;
        }

        return buffName;
    }

    /// <summary>
    /// Converts the ratio with RbMath.GetPercent and passes the result to the percent caption as
    /// its argument.
    /// </summary>
    public static string GetPercentStr(float ratio)
    {
        return CapDbMgr.GetCap("percent", RbMath.GetPercent(ratio));
    }


    #endregion



}
