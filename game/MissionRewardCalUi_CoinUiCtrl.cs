/*
 * Shows one digit as a coin font sprite: ActivateAndUpdateUi activates the object, then UpdateUi
 * picks the sprite name for the digit.
 */
using UnityEngine;

public class MissionRewardCalUi_CoinUiCtrl : UiCtrl
{
    public UISprite _coinSp;

    public void ActivateAndUpdateUi(int num)
    {
        Activate();
        UpdateUi(num);
    }

    public void UpdateUi(int num)
    {
        string spriteName = string.Empty;
        // For example, 4 selects "img_Font_Coin_4". Values outside 0 to 9 hit default, and
        // string.Empty is then assigned as the sprite name.
        switch (num)
        {
            case 0:
                spriteName = "img_Font_Coin_0";
                break;
            case 1:
                spriteName = "img_Font_Coin_1";
                break;
            case 2:
                spriteName = "img_Font_Coin_2";
                break;
            case 3:
                spriteName = "img_Font_Coin_3";
                break;
            case 4:
                spriteName = "img_Font_Coin_4";
                break;
            case 5:
                spriteName = "img_Font_Coin_5";
                break;
            case 6:
                spriteName = "img_Font_Coin_6";
                break;
            case 7:
                spriteName = "img_Font_Coin_7";
                break;
            case 8:
                spriteName = "img_Font_Coin_8";
                break;
            case 9:
                spriteName = "img_Font_Coin_9";
                break;
            default:
                break;
        }
        _coinSp.spriteName = spriteName;
    }
}
