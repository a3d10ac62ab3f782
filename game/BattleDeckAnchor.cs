/*
 * Exposes a deck anchor's battle line sprite to other code.
 */
using UnityEngine;

public class BattleDeckAnchor : MonoBehaviour {
    public UISprite _battleLineSp;
}
