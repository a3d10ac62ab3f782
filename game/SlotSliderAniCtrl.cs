using UnityEngine;

/// <summary>
/// Slider animation of the slot machine screens, whose bar colour can change.
/// </summary>
public class SlotSliderAniCtrl : SliderAniCtrl
{
    public UISprite _foregroundSp;

    public void ChangeForegroundColor(Color color)
    {
        _foregroundSp.color = color;
    }
}
