/*
 * Chooses whether a position change applies at once or through animation.
 */
using UnityEngine;


public enum UpdatePosType
{
    InvalidType,

    Immediately,        // 即時反映
    Animation,          // アニメーション
}
