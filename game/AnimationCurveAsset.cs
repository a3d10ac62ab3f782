/*
 * Holds an AnimationCurve that starts flat, keyed to zero at times 0 and 1.
 */
using UnityEngine;

public class AnimationCurveAsset : ScriptableObject
{
    public AnimationCurveAsset()
    {
        this.curve = new AnimationCurve();
        this.curve.AddKey(0f, 0f);
        this.curve.AddKey(1f, 0f);
    }

    public AnimationCurve curve;
}
