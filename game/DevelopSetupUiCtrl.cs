/*
 * Developer settings screen with paired on/off checkboxes for sound effects, sound, HUD and
 * frame-rate variation. Activate checks the box that matches each current value in
 * ClientViewConst._setupData. The click handlers write the chosen value back to that shared data.
 * Turning sound off also stops audio and zeroes volumes, and the HUD handlers destroy or create
 * the HUD object.
 */
using UnityEngine;

public class DevelopSetupUiCtrl : UiCtrl
{
    public UICheckbox SfxCheckboxOn;
    public UICheckbox SfxCheckboxOff;
    public UICheckbox SoundCheckboxOn;
    public UICheckbox SoundCheckboxOff;
    public UICheckbox HudCheckboxOn;
    public UICheckbox HudCheckboxOff;
    public UICheckbox FrameRateVariationOn;
    public UICheckbox FrameRateVariationOff;

    #region LifeCycle Event
    /// <summary>
    /// Sets startsChecked on only one box of each pair and leaves the other box unchanged.
    /// </summary>
    public override void Activate()
    {
        base.Activate();

        if (ClientViewConst._setupData._sfxOn)
        {
            SfxCheckboxOn.startsChecked = true;
        }
        else
        {
            SfxCheckboxOff.startsChecked = true;
        }
        if (ClientViewConst._setupData._soundOn)
        {
            SoundCheckboxOn.startsChecked = true;
        }
        else
        {
            SoundCheckboxOff.startsChecked = true;
        }
        if (ClientViewConst._setupData._hudOn)
        {
            HudCheckboxOn.startsChecked = true;
        }
        else
        {
            HudCheckboxOff.startsChecked = true;
        }

        // Frame Rate Variation
        if (ClientViewConst._setupData._isFrameRateVariation)
        {
            FrameRateVariationOn.startsChecked = true;
        }
        else
        {
            FrameRateVariationOff.startsChecked = true;
        }
    }
    #endregion

    #region Public Method
    void HandleClickSfxOffBt()
    {
        ClientViewConst._setupData._sfxOn = false;
    }

    void HandleClickSfxOnBt()
    {
        ClientViewConst._setupData._sfxOn = true;
    }

    /// <summary>
    /// Also stops all sounds and sets the BGM and SE volumes to 0. The sound-on handler only sets
    /// the flag and does not restore these volumes.
    /// </summary>
    void HandleClickSoundOffBt()
    {
        ClientViewConst._setupData._soundOn = false;
        ClientViewConst._soundMgrCtrl.SoundAllStop();
        ClientViewConst._soundMgrCtrl.BgmVolume = 0;
        ClientViewConst._setupData.SeVolume = 0;
    }

    void HandleClickSoundOnBt()
    {
        ClientViewConst._setupData._soundOn = true;
    }

    /// <summary>
    /// Finds the HUD by its instantiated name "HUD(Clone)", the name Instantiate gives a copy of
    /// the HUD prefab loaded in the on handler.
    /// </summary>
    void HandleClickHudOffBt()
    {
        ClientViewConst._setupData._hudOn = false;
        if (GameObject.Find("HUD(Clone)") != null)
        {
            Object.Destroy(GameObject.Find("HUD(Clone)"));
        }
    }

    /// <summary>
    /// Creates the HUD only when none is found, so repeated clicks make no duplicates.
    /// </summary>
    void HandleClickHudOnBt()
    {
        ClientViewConst._setupData._hudOn = true;
        if (GameObject.Find("HUD(Clone)") == null)
        {
            Object.Instantiate(Resources.Load("Prefab/Client/HUD"));
        }
    }

    void HandleClickFrameRateVariationOnBt()
    {
        ClientViewConst._setupData._isFrameRateVariation = true;
    }

    void HandleClickFrameRateVariationOffBt()
    {
        ClientViewConst._setupData._isFrameRateVariation = false;
    }
    #endregion
}
