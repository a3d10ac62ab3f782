/*
 * Adds every character of the assigned text to the dynamic font's texture at startup.
 */
using UnityEngine;

// フォント動的生成テスト
public class FontSetting : MonoBehaviour
{
    public Font DynamicFont;
    public TextAsset TextSet;

    void Start()
    {
        DynamicFont.RequestCharactersInTexture(TextSet.ToString());
    }
}
