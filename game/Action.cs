/*
 * Defines battle actions and the view-side records built from them. Action holds the action type,
 * the source and target actors and a private copy of the card action list. AttackAction adds slot
 * machine type, slot pattern, next card set index, consumed amount and attack type, and every
 * subclass of AttackAction fixes its own ActionType through the base constructor. Buff, skill and
 * intro actions derive straight from Action. The CvData classes wrap a finished action together
 * with damage and guts values computed by the caller, and AttackActionCvData turns each card
 * action into a CardAttackActionCvData in list order.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public abstract class Action
{
	public ActionType _actionType { get; private set; }
	public ActorType _sourceActorType { get; private set; }
	public TargetActorType _targetActorType { get; private set; }
	public List<CardAction> _cardActionList { get; private set; }

	public Action(ActionType actionType, ActorType sourceActorType, TargetActorType targetActorType, List<CardAction> cardActionList)
	{
		_actionType = actionType;
		_sourceActorType = sourceActorType;
		_targetActorType = targetActorType;

		// Copying means later changes to the caller's list do not reach this action. A null list
		// becomes an empty one, and the setter is private, so _cardActionList is never null after
		// construction.
		if(cardActionList != null)
			_cardActionList = new List<CardAction>(cardActionList);
		else
			_cardActionList = new List<CardAction>();
	}

	#region OVERRIDE_METHODS

	//=======================================
	// override methods
	//=======================================
	public override string ToString()
	{
		// Every card action is followed by ", ", including the last one. With no card actions the
		// text ends right after the target actor type and its trailing separator. The capacity of
		// 1024 is only a starting size, and the builder grows past it as needed.
		System.Text.StringBuilder sb = new System.Text.StringBuilder(1024);
		sb.AppendFormat("actionType : {0}, sourceActorType : {1}, targetActorType : {2}, ", _actionType, _sourceActorType, _targetActorType);

		foreach(CardAction cardAction in _cardActionList)
		{
			sb.Append(cardAction.ToString());
			sb.Append(", ");
		}

		return sb.ToString();
	}
	#endregion
}
public class AttackAction : Action
{
	/// <summary>
	/// AttackAction is the base for slot-driven actions. Its attack type defaults to 0 when the
	/// caller omits it.
	/// </summary>
	public SlotMachType _slotMachType { get; private set; }
	public int _slotPatternDbId { get; private set; }
	public int _nextBattleKaizinCardSetIndex { get; private set; }
	public int _consumedBe { get; private set; }
	public int _attackTypeDbId { get; private set; }

	public AttackAction(ActionType actionType, ActorType sourceActorType, TargetActorType targetActorType, SlotMachType slotMachType, int slotPatternDbId, List<CardAction> cardActionList
		, int nextBattleKaizinCardSetIndex, int consumedBe, int attackTypeDbId=0) : base(actionType, sourceActorType, targetActorType, cardActionList)
	{
		_slotMachType = slotMachType;
		_slotPatternDbId = slotPatternDbId;
		_nextBattleKaizinCardSetIndex = nextBattleKaizinCardSetIndex;
		_consumedBe = consumedBe;
		_attackTypeDbId = attackTypeDbId;
	}

	#region OVERRIDE_METHODS

	//=======================================
	// methods
	//=======================================
	public int GetTotalDamage()
	{
		// Sums _damage over the card actions and needs every entry to be a CardAttackAction. For
		// example, damages of 30 and 45 give 75, and an empty list gives 0. The sum is a plain int
		// addition, so in the default unchecked context it wraps past int.MaxValue.
		int totalDamage = 0;

		foreach(CardAction cardAction in _cardActionList)
		{
			CardAttackAction cardAttackAction = cardAction as CardAttackAction;
			totalDamage += cardAttackAction._damage;
		}

		return totalDamage;
	}
	#endregion
}
public class SpecialAction : AttackAction
{
	//=======================================
	// properties
	//=======================================
	public float _defaultDamageMul { get; private set; }
	/// <summary>
	/// SpecialAction always carries ActionType.Special and adds a damage multiplier and a buff
	/// ratio. The enemy and boss variants always pass a buff ratio of 0.
	/// </summary>
	public float _buffRatio { get; private set; }

	//======================================
	// constructor
	//======================================
	public SpecialAction(ActorType sourceActorType, TargetActorType targetActorType, SlotMachType slotMachType, int slotPatternDbId, List<CardAction> cardActionList
		, int nextBattleKaizinCardSetIndex, float defaultDamageMul, float buffRatio, int consumedBe, int attackTypeDbId=0) :
	base(ActionType.Special, sourceActorType, targetActorType, slotMachType, slotPatternDbId, cardActionList
		, nextBattleKaizinCardSetIndex, consumedBe, attackTypeDbId)
	{
		_defaultDamageMul = defaultDamageMul;
		_buffRatio = buffRatio;
	}
}
public class SearchAction : AttackAction
{
	/// <summary>
	/// SearchAction carries a coin amount, and it always passes 0 as the attack type.
	/// </summary>
	public int _coin { get; private set; }

	public SearchAction(ActorType sourceActorType, TargetActorType targetActorType, SlotMachType slotMachType, int slotPatternDbId, List<CardAction> cardActionList
		, int nextBattleKaizinCardSetIndex, int coin, int consumedBe) : base(ActionType.Search, sourceActorType, targetActorType, slotMachType, slotPatternDbId, cardActionList
		, nextBattleKaizinCardSetIndex, consumedBe, 0)
	{
		_coin = coin;
	}
}

public class SleepAction : AttackAction
{
	/// <summary>
	/// SleepAction carries ActionType.Recovery rather than a type of its own, plus a recovery
	/// ratio. The enemy and boss recovery actions build on it.
	/// </summary>
	public float _recoveryRatio { get; private set; }

	public SleepAction(ActorType sourceActorType, TargetActorType targetActorType, SlotMachType slotMachType, int slotPatternDbId, List<CardAction> cardActionList
		, int nextBattleKaizinCardSetIndex, float recoveryRatio, int consumedBe) : base(ActionType.Recovery, sourceActorType, targetActorType, slotMachType, slotPatternDbId, cardActionList
		, nextBattleKaizinCardSetIndex, consumedBe, 0)
	{
		_recoveryRatio = recoveryRatio;
	}
}

public class SupportAction : AttackAction
{
	public List<FriendAttackAction> _friendAttackActionList { get; private set; }

	public SupportAction(ActorType sourceActorType, TargetActorType targetActorType, SlotMachType slotMachType, int slotPatternDbId, List<CardAction> cardActionList
		, int nextBattleKaizinCardSetIndex, List<FriendAttackAction> friendAttackActionList, int consumedBe) :
	base(ActionType.Support, sourceActorType, targetActorType, slotMachType, slotPatternDbId, cardActionList
		, nextBattleKaizinCardSetIndex, consumedBe, 0)
	{
		// Unlike the base card list, this copy does not accept null: List's copy constructor
		// throws ArgumentNullException.
		_friendAttackActionList = new List<FriendAttackAction>(friendAttackActionList);
	}
}

public class FriendAttackAction : AttackAction
{
	/// <summary>
	/// FriendAttackAction always runs from User against Opponent, and it passes 0 for the next card
	/// set index, the consumed amount and the attack type.
	/// </summary>
	public Entity.BattlePlayer _friendInfo { get; private set; }		// PvP : my friend
	public List<CardAction> _friendCardAttackActionList { get; private set; }

	public FriendAttackAction(Entity.BattlePlayer friendInfo, SlotMachType slotMachType, int slotPatternDbId, List<CardAction> cardActionList) : 
	base(ActionType.FriendAttack, ActorType.User, TargetActorType.Opponent, slotMachType, slotPatternDbId, cardActionList
		, 0, 0, 0)
	{
		_friendInfo = friendInfo;
		// This is a second copy of the same card list, separate from the base copy. cardActionList
		// must not be null here, even though the base constructor alone would accept null.
		_friendCardAttackActionList = new List<CardAction>(cardActionList);
	}
}
public class EvadeAction : AttackAction
{
	/// <summary>
	/// EvadeAction passes its consumed amount through but always uses attack type 0.
	/// </summary>
	public EvadeAction(ActorType sourceActorType, TargetActorType targetActorType, SlotMachType slotMachType, int slotPatternDbId, List<CardAction> cardActionList
		, int nextBattleKaizinCardSetIndex, int consumedBe) : base(ActionType.Evade, sourceActorType, targetActorType, slotMachType, slotPatternDbId, cardActionList
		, nextBattleKaizinCardSetIndex, consumedBe, 0)
	{
	}
}
public class CounterAttackAction : AttackAction
{
	/// <summary>
	/// Counter attacks consume nothing: the consumed amount and the attack type are both passed as
	/// 0.
	/// </summary>
	public CounterAttackAction(ActorType sourceActorType, TargetActorType targetActorType, SlotMachType slotMachType, int slotPatternDbId, List<CardAction> cardActionList
		, int nextBattleKaizinCardSetIndex) : base(ActionType.CounterAttack, sourceActorType, targetActorType, slotMachType, slotPatternDbId, cardActionList
		, nextBattleKaizinCardSetIndex, 0, 0)
	{
	}
}

//====================================
// Buff Action
//====================================
public class CardMatchBuffAction : Action
{
	/// <summary>
	/// CardMatchBuffAction and CardTypeBuffAction hold the same two fields and differ only in the
	/// ActionType they pass to the base.
	/// </summary>
	public KaizinType _kaizinType { get; private set; }
	public float _gutsAdjustRatio { get; private set; }

	public CardMatchBuffAction(ActorType sourceActorType, TargetActorType targetActorType, List<CardAction> cardActionList, KaizinType kaizinType, float gutsAdjustRatio) : base(ActionType.CardMatchBuff, sourceActorType, targetActorType, cardActionList)
	{
		_kaizinType = kaizinType;
		_gutsAdjustRatio = gutsAdjustRatio;
	}
}

public class CardTypeBuffAction : Action
{
	public KaizinType _kaizinType { get; private set; }
	public float _gutsAdjustRatio { get; private set; }

	public CardTypeBuffAction(ActorType sourceActorType, TargetActorType targetActorType, List<CardAction> cardActionList, KaizinType kaizinType, float gutsAdjustRatio) : base(ActionType.CardTypeBuff, sourceActorType, targetActorType, cardActionList)
	{
		_kaizinType = kaizinType;
		_gutsAdjustRatio = gutsAdjustRatio;
	}
}
#region RAID_NPC_ACTION

public class AttackEnemyAction : AttackAction
{
	/// <summary>
	/// NPC attacks are not slot-driven: the slot type is InvalidType, the slot pattern is -1, and
	/// the index, consumed amount and attack type are all 0.
	/// </summary>
	public AttackEnemyAction(ActorType sourceActorType, TargetActorType targetActorType, List<CardAction> cardActionList) : base(ActionType.Attack, sourceActorType, targetActorType, SlotMachType.InvalidType, -1, cardActionList, 0, 0, 0)
	{
	}
}

public class SpecialEnemyAction : SpecialAction
{
	/// <summary>
	/// Adds the hero AI entry and action index to a special attack that uses the same non-slot
	/// defaults as the other NPC actions, with the buff ratio fixed at 0.
	/// </summary>
	public int _heroAiDbId { get; private set; }
	public int _heroActionIndex { get; private set; }

	public SpecialEnemyAction(ActorType sourceActorType, TargetActorType targetActorType, List<CardAction> cardActionList, float defaultDamageMul, int heroAiDbId, int heroActionIndex, int attackTypeDbId) :
	base(sourceActorType, targetActorType, SlotMachType.InvalidType, -1, cardActionList, 0, defaultDamageMul, 0.0f, 0, attackTypeDbId)
	{
		_heroAiDbId = heroAiDbId;
		_heroActionIndex = heroActionIndex;
	}
}

public class RecoveryEnemyAction : SleepAction
{
	/// <summary>
	/// Passes recoveryRatio to SleepAction with slot type InvalidType, pattern -1 and zero for the
	/// index and consumed amount.
	/// </summary>
	public int _heroAiDbId { get; private set; }
	public int _heroActionIndex { get; private set; }

	public RecoveryEnemyAction(ActorType sourceActorType, TargetActorType targetActorType, List<CardAction> cardActionList, float defaultDamageMul, float recoveryRatio, int heroAiDbId, int heroActionIndex) :
	base(sourceActorType, targetActorType, SlotMachType.InvalidType, -1, cardActionList, 0, recoveryRatio, 0)
	{
		_heroAiDbId = heroAiDbId;
		_heroActionIndex = heroActionIndex;
	}
}
#endregion

#region RAID_BOSS_ACTION
public class SpecialBossAction : SpecialAction
{
	/// <summary>
	/// SpecialBossAction is built exactly as SpecialEnemyAction; the two differ only in their type.
	/// </summary>
	public int _heroAiDbId { get; private set; }
	public int _heroActionIndex { get; private set; }

	public SpecialBossAction(ActorType sourceActorType, TargetActorType targetActorType, List<CardAction> cardActionList, float defaultDamageMul, int heroAiDbId, int heroActionIndex, int attackTypeDbId) :
	base(sourceActorType, targetActorType, SlotMachType.InvalidType, -1, cardActionList, 0, defaultDamageMul, 0.0f, 0, attackTypeDbId)
	{
		_heroAiDbId = heroAiDbId;
		_heroActionIndex = heroActionIndex;
	}
}

public class RecoveryBossAction : SleepAction
{
	/// <summary>
	/// RecoveryBossAction is built exactly as RecoveryEnemyAction; the two differ only in their
	/// type.
	/// </summary>
	public int _heroAiDbId { get; private set; }
	public int _heroActionIndex { get; private set; }

	public RecoveryBossAction(ActorType sourceActorType, TargetActorType targetActorType, List<CardAction> cardActionList, float defaultDamageMul, float recoveryRatio, int heroAiDbId, int heroActionIndex) :
	base(sourceActorType, targetActorType, SlotMachType.InvalidType, -1, cardActionList, 0, recoveryRatio, 0)
	{
		_heroAiDbId = heroAiDbId;
		_heroActionIndex = heroActionIndex;
	}
}
#endregion

//====================================
// for intro action
//====================================
public class DeckIntroAction : Action
{
	/// <summary>
	/// Has no source or target actor, and through the null list its card action list is empty.
	/// </summary>
	public DeckIntroAction() : base(ActionType.DeckIntro, ActorType.InvalidType, TargetActorType.InvalidType, null)
	{
	}
}

/// <summary>
/// All out attack.
/// </summary>
public class AllOutAttack : AttackAction
{
	/// <summary>
	/// AllOutAttack forwards every argument unchanged and only fixes ActionType.AllOutAttack.
	/// </summary>
	public AllOutAttack(ActorType sourceActorType, TargetActorType targetActorType, SlotMachType slotMachType, int slotPatternDbId, 
		List<CardAction> cardActionList, int nextBattleKaizinCardSetIndex, int consumedBe, int attackTypeDbId=0) 
	: base(ActionType.AllOutAttack, sourceActorType, targetActorType, slotMachType, slotPatternDbId, cardActionList, nextBattleKaizinCardSetIndex, consumedBe, attackTypeDbId)
	{
	}
}

/// <summary>
/// 스킬 Action.
/// </summary>
public class SkillAction : Action
{
	public Skill.ApplyTarget _target;
	public Skill.ApplyType _applyType;
	public int _skillDbId;
	public int _value;
	public int _extraValue;
	public string _nameCapId = string.Empty;

	public int _battleSlotIndex;
	public int _kzCardSetIndex;

	/// <summary>
	/// Both properties are publicly settable after construction; the constructor starts them at
	/// None and 0.
	/// </summary>
	public Skill.IconDispStep _iconDispStep { get; set; }
	public int _remainTurn { get; set; }

	public SkillAction(ActionType actionType, ActorType sourceActorType, TargetActorType targetActorType, int skillDbId
		, Skill.ApplyTarget target, Skill.ApplyType applyType, int value
		, int battleSlotIndex, int kzCardSetIndex, int extraValue) : base(actionType, sourceActorType, targetActorType, null)
	{

	    // The base receives a null list, so a skill action's card action list is always empty.
	    _skillDbId = skillDbId;
		_target = target;
		_applyType = applyType;
		_value = value;
		_battleSlotIndex = battleSlotIndex;
		_kzCardSetIndex = kzCardSetIndex;
		_extraValue = extraValue;
		_iconDispStep = Skill.IconDispStep.None;
		_remainTurn = 0;

		// Sorts the apply type by what it increases: the six attack types map to Atk, the six HP
		// types map to Hp, and IncBuffRatioFixed maps to BuffRatio. Any other apply type leaves
		// _applyGroupType at its enum default. For example, IncHpFromAtkPercent lands in Hp
		// because it raises HP, even though it reads attack.
		switch(_applyType)
		{
		case Skill.ApplyType.IncAtkPercent:
		case Skill.ApplyType.IncAtkFixed:
		case Skill.ApplyType.IncAtkFromHpPercent:
		case Skill.ApplyType.IncAtkFromDeckCurHpPercent:
		case Skill.ApplyType.IncAtkPercentByKzTypeCnt:
		case Skill.ApplyType.IncAtkPercentByBuffAction:
			_applyGroupType = Skill.ApplyGroupType.Atk;
			break;
		case Skill.ApplyType.IncHpFixed:
		case Skill.ApplyType.IncHpFromAtkPercent:
		case Skill.ApplyType.IncHpFromHpPercent:
		case Skill.ApplyType.IncHpFromDeckHpPercent:
		case Skill.ApplyType.IncHpPercentByKzTypeCnt:
		case Skill.ApplyType.IncHpPercentByBuffAction:
			_applyGroupType = Skill.ApplyGroupType.Hp;
			break;
		case Skill.ApplyType.IncBuffRatioFixed:
			_applyGroupType = Skill.ApplyGroupType.BuffRatio;
			break;
		}
	}
	/// <summary>
	/// This property is declared after the constructor, but it is set only inside the constructor,
	/// through the private setter.
	/// </summary>
	public Skill.ApplyGroupType _applyGroupType { get; private set; }
}

//==========================================================================================
// CvData
//==========================================================================================
public class ActionCvData
{
	/// <summary>
	/// Keeps a reference to the action, not a copy, so ToString below reflects the action's current
	/// card list.
	/// </summary>
	public Action _action { get; private set; }

	public ActionCvData(Action action)
	{
		_action = action;
	}

	public override string ToString()
	{
		return _action.ToString();
	}
}

public class DeckIntroActionCvData : ActionCvData
{
	public BattleUiData _battleUiData { get; private set; }

	/// <summary>
	/// Creates its own DeckIntroAction, so callers supply only the UI data.
	/// </summary>
	public DeckIntroActionCvData(BattleUiData battleUiData) : base(new DeckIntroAction())
	{
		_battleUiData = battleUiData;
	}
}

public class AttackActionCvData : ActionCvData
{
	public List<CardAttackActionCvData> _cardAttackActionCvDataList { get; private set; }
	public int _damage { get; private set; }
	public int _targetCurGuts { get; private set; }
	public int _attackTypeDbId { get; private set; }

	public AttackActionCvData(AttackAction attackAction, int damage, int targetCurGuts) : base(attackAction)
	{
		// Builds one CardAttackActionCvData per card action, in the same order. Every entry of the
		// action's card list must be a CardAttackAction, and an action with no card actions gives
		// an empty list.
		_cardAttackActionCvDataList = new List<CardAttackActionCvData>();

		foreach(CardAction cardAction in _action._cardActionList)
		{
			CardAttackAction cardAttackAction = cardAction as CardAttackAction;
			CardAttackActionCvData attackActionCvData = new CardAttackActionCvData(cardAttackAction);
			_cardAttackActionCvDataList.Add(attackActionCvData);
		}

		// Damage and the target's current guts come from the caller; this constructor does not sum
		// the card damages itself.
		_damage = damage;
		_targetCurGuts = targetCurGuts;
		// The attack type is read from the wrapped action rather than passed separately, so the
		// two always match.
		_attackTypeDbId = attackAction._attackTypeDbId;
	}
}
public class SpecialActionCvData : AttackActionCvData
{
	public SpecialActionCvData(SpecialAction specialAction, int damage, int targetCurGuts) : base(specialAction, damage, targetCurGuts)
	{
	}
}
public class SearchActionCvData : AttackActionCvData
{
	public long _curStealedCoin { get; private set; }
	public SearchActionCvData(SearchAction searchAction, int damage, int targetCurGuts, long curStealedCoin) : base(searchAction, damage, targetCurGuts)
	{
		// The stolen coin is stored as a long, supplied by the caller at the moment this record is
		// made.
		_curStealedCoin = curStealedCoin;
	}
}
public class SleepActionCvData : AttackActionCvData
{
	public int _sourceCurGuts { get; private set; }

	public SleepActionCvData(SleepAction sleepAction, int damage, int targetCurGuts, int sourceCurGuts) : base(sleepAction, damage, targetCurGuts)
	{
		// Records the source's current guts, alongside the target's value kept by the base.
		_sourceCurGuts = sourceCurGuts;
	}
}
public class SupportActionCvData : AttackActionCvData
{
	public List<FriendAttackActionCvData> _friendAttackActionCvDataList { get; private set; }
	public SupportActionCvData(SupportAction supportAction, int damage, int targetCurGuts, List<FriendAttackActionCvData> friendAttackActionCvDataList) : base(supportAction, damage, targetCurGuts)
	{
		// A null friend list throws ArgumentNullException from List's copy constructor.
		_friendAttackActionCvDataList = new List<FriendAttackActionCvData>(friendAttackActionCvDataList);
	}
}
public class FriendAttackActionCvData : AttackActionCvData
{
	public FriendAttackActionCvData(FriendAttackAction friendAttackAction, int damage, int targetCurGuts) : base(friendAttackAction, damage, targetCurGuts)
	{
	}
}
public class EvadeActionCvData : AttackActionCvData
{
	public EvadeActionCvData(EvadeAction evadeAction, int damage, int targetCurGuts) : base(evadeAction, damage, targetCurGuts)
	{
	}
}
public class CounterAttackActionCvData : AttackActionCvData
{
	public CounterAttackActionCvData(CounterAttackAction counterAttackAction, int damage, int targetCurGuts) : base(counterAttackAction, damage, targetCurGuts)
	{
	}
}
