/*
 * Wraps a card match buff action together with its adjusted maximum guts value.
 */
using UnityEngine;

public class CardMatchBuffActionCvData : ActionCvData {
    public CardMatchBuffActionCvData(CardMatchBuffAction cardMatchBuffAction, int adjustedMaxGuts)
            : base(cardMatchBuffAction) { _adjustedMaxGuts = adjustedMaxGuts; }
    public int _adjustedMaxGuts { get; private set; }
}
