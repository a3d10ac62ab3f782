/*
 * Shows one digit as an img_font_damage sprite: ActivateAndUpdateUi activates the object, then
 * UpdateUi picks the sprite name for the digit.
 */
using UnityEngine;

public class MoneyNumUiCtrl : UiCtrl
{
    public UISprite _moneyNumSp;

    public void ActivateAndUpdateUi(int num)
    {
        Activate();
        UpdateUi(num);
    }

    public void UpdateUi(int num)
    {
        string spriteName = string.Empty;
        // For example, 3 selects "img_font_damage_3". Values outside 0 to 9 hit default, and
        // string.Empty is then assigned as the sprite name.
        switch (num)
        {
            case 0:
                spriteName = "img_font_damage_0";
                break;
            case 1:
                spriteName = "img_font_damage_1";
                break;
            case 2:
                spriteName = "img_font_damage_2";
                break;
            case 3:
                spriteName = "img_font_damage_3";
                break;
            case 4:
                spriteName = "img_font_damage_4";
                break;
            case 5:
                spriteName = "img_font_damage_5";
                break;
            case 6:
                spriteName = "img_font_damage_6";
                break;
            case 7:
                spriteName = "img_font_damage_7";
                break;
            case 8:
                spriteName = "img_font_damage_8";
                break;
            case 9:
                spriteName = "img_font_damage_9";
                break;
            default:
                break;
        }
        _moneyNumSp.spriteName = spriteName;
    }
}
