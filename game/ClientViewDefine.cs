/*
 * Shared numeric and string constants for the view layer; the two four-element counts size the
 * arrays built in AreaCvData and StageCvData.
 */
using UnityEngine;

public class ClientViewDefine
{
    public const float MaxSliderValue = 1.0f;
    public const float MinSliderValue = 0.0f;

    public const int HeroCountInAreaInfoUi = 4;

    public const int MaxTargetCardCount = 4;

    public const int MaxDailyStamp = 28;
    public const int FirstMissionNo = 1;

    public const int True = 1;
    public const int False = 0;

    /// <summary>
    /// Volume steps run from MinVolume to MaxVolume; five steps of VolumeUnit 0.2 reach 1.0, the
    /// same as MaxSliderValue.
    /// </summary>
    public const int DefaultVolume = 3;
    public const int MaxVolume = 5;
    public const int MinVolume = 0;
    public const float VolumeUnit = 0.2f;

    // シェーダキーワード
    public const string TransparentColoredShaderAlpha = "Unlit/Transparent Colored (AlphaClip)";
    public const string TransparentColoredShader = "Unlit/Transparent Colored";
    public const string GreyScaleShader = "Custom/Unlit_GreyScale";

    // Ten Coin Con count
    public const int MaxTenCoinCount = 10;

    // Max Slot Count
    public const int MaxSlotCount = 30;
}
