/*
 * Describes the actions a card takes in battle as small objects that fix all their values at
 * construction and are tagged with an ActionType. Attack actions carry a slot index, a damage
 * amount and an attack type id; search and all-out attacks derive from them, and the two buff
 * actions carry only a card index.
 */
using System.Text;
using UnityEngine;

public abstract class CardAction {
    public CardAction(ActionType actionType) { _actionType = actionType; }
    public ActionType _actionType { get; private set; }
}

public class CardAttackAction : CardAction {
    /// <summary>
    /// Defaults the type to Attack; the longer constructor lets subclasses such as CardSearchAction
    /// supply another type.
    /// </summary>
    public CardAttackAction(int battleSlotIndex, int damage, int attackTypeDbId = 0)
            : this(ActionType.Attack, battleSlotIndex, damage, attackTypeDbId) { }
    public CardAttackAction(ActionType actionType, int battleSlotIndex, int damage, int attackTypeDbId = 0) : base(actionType) {
        _battleSlotIndex = battleSlotIndex;
        _damage = damage;
        _attackTypeDbId = attackTypeDbId;
    }
    public int _battleSlotIndex { get; private set; }
    public int _damage { get; private set; }
    public int _attackTypeDbId { get; private set; }
    /// <summary>
    /// Slot 2 with damage 150 gives "[2], damage : 150"; the attack type id is left out.
    /// </summary>
    public override string ToString() {
        var sb = new StringBuilder(1024);
        sb.AppendFormat("[{0}], damage : {1}", _battleSlotIndex, _damage);
        return sb.ToString();
    }
}

public class CardSearchAction : CardAttackAction {
    public CardSearchAction(int battleSlotIndex, int damage, int attackTypeDbId = 0)
            : base(ActionType.Search, battleSlotIndex, damage, attackTypeDbId) { }
}

public class CardAttackActionCvData {
    public CardAttackActionCvData(CardAttackAction cardAttackAction) { _cardAttackAction = cardAttackAction; }
    public CardAttackAction _cardAttackAction { get; private set; }
}

public class CardMatchBuffCardAction : CardAction {
    public CardMatchBuffCardAction(int cardIndex) : base(ActionType.CardMatchBuff) { _cardIndex = cardIndex; }
    public int _cardIndex { get; private set; }
}

public class CardTypeBuffCardAction : CardAction {
    public CardTypeBuffCardAction(int cardIndex) : base(ActionType.CardTypeBuff) { _cardIndex = cardIndex; }
    public int _cardIndex { get; private set; }
}

public class CardAllOutAttack : CardAttackAction {
    /// <summary>
    /// Takes the Attack action type through the short constructor and adds the deck index.
    /// </summary>
    public CardAllOutAttack(int deckIndex, int battleSlotIndex, int damage, int attackTypeDbId = 0)
            : base(battleSlotIndex, damage, attackTypeDbId) { _deckIndex = deckIndex; }
    public int _deckIndex { get; private set; }
}
