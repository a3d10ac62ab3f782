/*
 * Holds one group of battle cards and turns them into per-card damage. The constructor copies the
 * incoming list into a list the set owns, so callers may clear or reuse their list afterwards.
 * GetDeckAttackDamage gives a total. The two action builders each emit one CardAttackAction per
 * card, keyed by the card's battle slot index. For cards owned by the user, the damage is first
 * offered to CvEventMgr so it can be adjusted.
 */
using System.Collections.Generic;

public class BattleKaizinCardSet
{
	public List<BattleKaizinCard> _battleKaizinCardList { get; private set; }

	public BattleKaizinCardSet(List<BattleKaizinCard> battleKaizinCardList)
	{
		// A new list is built and filled, rather than storing the argument.
		// NormalKaizinCardDeckBehavior clears its working list right after building a set, and
		// that must not empty the set.
		_battleKaizinCardList = new List<BattleKaizinCard>();
		_battleKaizinCardList.AddRange(battleKaizinCardList);
	}

	public BattleKaizinCardSet(BattleKaizinCardSet battleKaizinCardSet) : this(battleKaizinCardSet._battleKaizinCardList)
	{
	}

	/// <summary>
	/// Sums floor(atk) + skill power + deckSkillAtk over the cards, so deckSkillAtk counts once per
	/// card. Example: atk 10.5, 8 and 7, skill 1 each, deckSkillAtk 2 give 13 + 11 + 10 = 34. An
	/// empty set gives 0.
	/// </summary>
	public int GetDeckAttackDamage(int deckSkillAtk)
	{
		int num = 0;
		foreach (BattleKaizinCard battleKaizinCard in _battleKaizinCardList)
		{
			int num2 = (int)System.Math.Floor((double)battleKaizinCard.GetAtkPower()) + battleKaizinCard.GetSkillPower() + deckSkillAtk;
			num += num2;
		}
		return num;
	}

	public void GetCardAttackActionList(float damageMul, int offensePower, int deckSkillAtk, out List<CardAction> cardAttackActionList, int slotPatternDbId = -1)
	{
		cardAttackActionList = new List<CardAction>();
		foreach (BattleKaizinCard current in this._battleKaizinCardList)
		{
			// The multiplier scales attack plus offense, and skill terms are added unscaled.
			// Example: atk 10, offense 4, mul 1.5, skill 2, deckSkillAtk 1 gives floor(21) + 2 + 1
			// = 24.
			int damage = (int)System.Math.Floor((double)((current.GetAtkPower() + offensePower) * damageMul)) + current.GetSkillPower() + deckSkillAtk;
			if (current._actorType == ActorType.User)
			{
				CvEventMgr.ReqAdjustTypeDamageEventArgs eventArgs =
					new CvEventMgr.ReqAdjustTypeDamageEventArgs(damage, current._battleKaizinCardData._id, slotPatternDbId);
				// The callback writes back into the captured local damage. The adjusted value
				// reaches the action below only if the callback has run by then.
				CvEventMgr.SendReqAdjustTypeDamageEvent(eventArgs,
					delegate(System.EventArgs args)
					{
						CvEventMgr.ResAdjustTypeDamageEventArgs e = args as CvEventMgr.ResAdjustTypeDamageEventArgs;
						damage = e._damage;
					});
			}
			CardAttackAction cardAttackAction = new CardAttackAction(current._battleSlotIndex, damage, 0);
			cardAttackActionList.Add(cardAttackAction);
		}
	}

	public void GetCardCountAttackActionList(float damageMul, int offensePower, int deckSkillAtk, int curOppenKaizinCardDeckPower, out List<CardAction> cardAttackActionList, int slotPatternDbId = -1)
    {
		cardAttackActionList = new List<CardAction>();
		// Spreads the opponent deck power evenly with integer division. Example: 100 over 3 cards
		// adds 33 to each.
		int countPower = curOppenKaizinCardDeckPower / _battleKaizinCardList.Count;
		foreach (BattleKaizinCard current in this._battleKaizinCardList)
		{
			// Unlike the plain attack list, only offensePower is multiplied here, and attack power
			// enters unscaled.
			int damage = (int)System.Math.Floor((double)(current.GetAtkPower() + offensePower * damageMul)) + current.GetSkillPower() + deckSkillAtk + countPower;
			if (current._actorType == ActorType.User)
			{
				CvEventMgr.ReqAdjustTypeDamageEventArgs eventArgs =
					new CvEventMgr.ReqAdjustTypeDamageEventArgs(damage, current._battleKaizinCardData._id, slotPatternDbId);
				CvEventMgr.SendReqAdjustTypeDamageEvent(eventArgs,
					delegate(System.EventArgs args)
					{
						CvEventMgr.ResAdjustTypeDamageEventArgs e = args as CvEventMgr.ResAdjustTypeDamageEventArgs;
						damage = e._damage;
					});
			}
			CardAttackAction cardAttackAction = new CardAttackAction(current._battleSlotIndex, damage, 0);
			cardAttackActionList.Add(cardAttackAction);
		}
    }
}
