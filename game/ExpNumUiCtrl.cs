/*
 * Shows one digit as a sprite: UpdateUi maps 0 to 9 onto the matching img_font_heal sprite name,
 * and ActivateAndUpdateUi activates the object before setting it.
 */
using UnityEngine;

public class ExpNumUiCtrl : UiCtrl
{
    public UISprite _expNumSp;

    public void ActivateAndUpdateUi(int num)
    {
        Activate();
        UpdateUi(num);
    }

    public void UpdateUi(int num)
    {
        string spriteName = string.Empty;
        // For example, 7 selects "img_font_heal_7". Any value outside 0 to 9, such as 10 or -1,
        // falls to default, and string.Empty is still assigned to the sprite.
        switch (num)
        {
            case 0:
                spriteName = "img_font_heal_0";
                break;
            case 1:
                spriteName = "img_font_heal_1";
                break;
            case 2:
                spriteName = "img_font_heal_2";
                break;
            case 3:
                spriteName = "img_font_heal_3";
                break;
            case 4:
                spriteName = "img_font_heal_4";
                break;
            case 5:
                spriteName = "img_font_heal_5";
                break;
            case 6:
                spriteName = "img_font_heal_6";
                break;
            case 7:
                spriteName = "img_font_heal_7";
                break;
            case 8:
                spriteName = "img_font_heal_8";
                break;
            case 9:
                spriteName = "img_font_heal_9";
                break;
            default:
                break;
        }
        _expNumSp.spriteName = spriteName;
    }
}
