/*
 * Wraps a card type buff action, passing it to ActionCvData unchanged.
 */
using UnityEngine;

public class CardTypeBuffActionCvData : ActionCvData {
    public CardTypeBuffActionCvData(CardTypeBuffAction cardTypeBuffAction) : base(cardTypeBuffAction) { }
    public int _adjustedMaxGuts { get; private set; }
}
