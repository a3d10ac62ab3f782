/*
 * Turns a rarity into how many sprites are visible, and tints all of them with one color; the
 * thumbnail update shows the same sprites as UpdateUi.
 */
using UnityEngine;

/// <summary>
/// Shows a rarity as the first rarity+1 of its sprites.
/// </summary>
public class QualityUiCtrl : UiCtrl
{
    public UISprite[] _qualitySpList;

    public void UpdateUi(RarityType rarityType)
    {
        for (int i = 0; i < _qualitySpList.Length; i++)
        {
            // Example: rarity value 2 with five sprites shows sprites 0 to 2 and hides 3 and 4.
            NGUITools.SetActive(_qualitySpList[i].gameObject, i <= (int)rarityType);
        }
    }

    public void UpdateThumbUi(RarityType rarityType)
    {
        UpdateUi(rarityType);
    }

    public void UpdateColor(Color color)
    {
        foreach (UISprite qualitySp in _qualitySpList)
        {
            qualitySp.color = color;
        }
    }
}
