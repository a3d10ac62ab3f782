/*
 * Shows either a rarity sprite or a multiplier number for a box gacha target card. Each UpdateUi
 * overload turns on only its own element and does not hide the other.
 */
using UnityEngine;

public class BoxGachaTargetCardRarityCtrl : UiCtrl
{
    public NumberUiCtrl _MuliplyValueNumberUiCtrl;
    public UISprite _RaritySp;

    protected override void StartUi()
    {
        base.StartUi();
    }

    public override void Init(IUiInitData initData = null)
    {
        base.Init(initData);
    }

    public void UpdateUi(int rarityType)
    {
        NGUITools.SetActive(_RaritySp.gameObject, true);
        _RaritySp.spriteName = RarityDbMgr.GetSpName(rarityType);
        // Resizes the sprite to the native size of its new image.
        _RaritySp.MakePixelPerfect();
    }

    public void UpdateUi(int multiplyValue, int depth)
    {
        NGUITools.SetActive(_MuliplyValueNumberUiCtrl.gameObject, true);
        _MuliplyValueNumberUiCtrl.UpdateUi(multiplyValue, NumType.Coin, false, depth);
    }
}
