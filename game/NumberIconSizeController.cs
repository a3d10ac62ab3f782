/*
 * Widens a sliced-sprite icon to 1.6 times its width once the shown number reaches 10, and
 * restores the captured width otherwise. On enable, the linked label is given a reference to this
 * component.
 */
using UnityEngine;
using System;

[ExecuteInEditMode]
public class NumberIconSizeController : MonoBehaviour 
{
    public UILabel _numberLabel;
    UISlicedSprite _numberIconSp;

    float _origXScale;

    void OnEnable()
    {
        _numberIconSp = GetComponent<UISlicedSprite>();
        if (_numberIconSp != null)
        {
            // The width captured here is the baseline for both branches below, so repeated calls
            // set the width rather than compounding it.
            _origXScale = _numberIconSp.cachedTransform.localScale.x;
        }

        if (_numberLabel != null)
        {
            _numberLabel.mNumberIconSizeController = this;
        }
    }

    public void CheckAndChangeNumberIconSize(string numberText)
    {
        // Convert.ToInt32 throws on non-numeric text and gives 0 for null. For example, "12"
        // widens the icon, while "9" or "-12" keeps the original width.
        int num = Convert.ToInt32(numberText);
        if (num >= 10)
        {
            Vector3 curScale = _numberIconSp.cachedTransform.localScale;
            _numberIconSp.cachedTransform.localScale = new Vector3(_origXScale * 1.6f, curScale.y, curScale.z);
        }
        else
        {
            Vector3 curScale = _numberIconSp.cachedTransform.localScale;
            _numberIconSp.cachedTransform.localScale = new Vector3(_origXScale, curScale.y, curScale.z);
        }
    }
}
