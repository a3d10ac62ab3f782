/*
 * Holds the player's sound, effect and HUD toggles with volume, vibration and push values, and
 * each int setter saves its new value through SaveMgr. Awake registers the instance in
 * ClientViewConst._setupData; Start then loads the saved language, passes it to ClientResource and
 * resets the four toggles to fixed defaults.
 */
using UnityEngine;

public class ClientViewSetupData : MonoBehaviour {

    //음소거 여부
    public bool _soundOn;
    public bool _sfxOn;
    public bool _hudOn;
    public bool _isFrameRateVariation;

    /// <summary>
    /// Volume and vibration start at -1, which the Vibrate summary marks as not yet chosen; push
    /// starts at 1.
    /// </summary>
    private int _seVolume = -1;
    private int _vibrate = -1;
    private int _push = 1;

    public CommonDefine.LangType _country = CommonDefine.LangType.Kor;

    public int SeVolume
    {
        get { return _seVolume; }
        set { _seVolume = value; SaveMgr.SaveSeVolume(_seVolume); }
    }

    /// <summary>
    /// -1 => 정해져지 않
    /// 0 => off
    /// 1 => on
    /// </summary>
    public int Vibrate
    {
        get { return _vibrate; }
        set { _vibrate = value; SaveMgr.SaveVibrateState(_vibrate); }
    }

    public int Push
    {
        get { return _push; }
        set { _push = value; SaveMgr.SavePushState(_push); }
    }

    // Use this for initialization
    void Awake () {

        ClientViewConst._setupData = this;


    }

    private void Start()
    {
        _country = SaveMgr.LoadLanguage();
        ClientResource.SetLangType((int)_country);
        _soundOn = true;
        _sfxOn = true;
        _hudOn = false;
        _isFrameRateVariation = false;
    }



}
