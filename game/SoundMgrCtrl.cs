/*
 * Central audio controller. On Awake it publishes itself as ClientViewConst._soundMgrCtrl, which
 * is how other code reaches it. It keeps a separate AudioSource per channel: BGM, two voice
 * sources, system effects, two ambient sources and two loop effect sources. BGM volume is the
 * saved setting times 0.2, and Update recomputes it every frame, muting or ducking it while voices
 * play. Most effect and voice calls do nothing unless ClientViewConst._setupData.SeVolume is above
 * 0. Clips are found by id through SoundDbMgr and loaded through RbResources.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
//遊戲主體音樂聲音

public class SoundMgrCtrl : MonoBehaviour
{
    /// <summary>
    /// Any positive count makes Update force BGM volume to 0 every frame, which overrides both
    /// ducking and restoring.
    /// </summary>
    public int _pressConut ;
    public AudioSource _bgmAudio = new AudioSource();
    public AudioSource _sfxVoiceAudio = new AudioSource();
    public AudioSource _systemEffectAudio = new AudioSource();
    public AudioSource _systemVoiceAudio = new AudioSource();
    public AudioSource _ambientAudio = new AudioSource();
    public AudioSource _ambientAudio2 = new AudioSource();
	public AudioSource _effectloopSound = new AudioSource();
    public AudioSource _effectloopSound2 = new AudioSource();
    /// <summary>
    /// Factor used by BgmSupPress; 1.0 means no ducking. For example, a setting of 5 with 0.5 gives
    /// a volume of 5 * 0.2 * 0.5 = 0.5.
    /// </summary>
    public float _voiceRevise = 1.0f;
    /// <summary>
    /// Emptied by SfxSoundDestory, which destroys each non-null source in it.
    /// </summary>
    public List<AudioSource> _sfxAudioList = new List<AudioSource>();
    /// <summary>
    /// The setter saves through SaveMgr on every assignment but does not touch _bgmAudio.volume;
    /// Update applies the new value on the next frame unless BGM is muted or ducked.
    /// </summary>
    public int BgmVolume
    {
        get
        {
            return _bgmVolumeInt;
        }
        set
        {
            _bgmVolumeInt = value;
            SaveMgr.SaveBgmVolume(_bgmVolumeInt);
        }
    }
    /// <summary>
    /// Stays -1 until Start loads the saved value; while it is 0 or less, PlayBgmAndStopPrevBgm and
    /// BgmPlay do nothing.
    /// </summary>
    private int _bgmVolumeInt = -1;
    /// <summary>
    /// Set while a voice plays, so that the first frame after the voice stops restores full BGM
    /// volume once and clears the flag.
    /// </summary>
    private bool _isNotVoice;
    /// <summary>
    /// Set from the bgmPress argument of PlayBgmAndStopPrevBgm; while true, BGM stays ducked even
    /// when no voice is playing.
    /// </summary>
    private bool _pressBgm;

    private SoundMgrCtrl() { }

    void Awake()
    {
        // Has to run before anything calls through ClientViewConst._soundMgrCtrl, since the guards
        // in this class also read the setting through that reference.
        ClientViewConst._soundMgrCtrl = this;
    }

    void Start()
    {
        // Makes BGM ignore AudioListener.volume, so only the scaling below controls its loudness.
        _bgmAudio.ignoreListenerVolume = true;
        _bgmVolumeInt = SaveMgr.LoadBgmVolume();
        // A setting of 5 gives full volume 1.0 and a setting of 2 gives 0.4.
        _bgmAudio.volume = _bgmVolumeInt * 0.2f;
    }

    void Update()
    {
        // Checks run in priority order: a press count mutes; a playing system or effect voice
        // ducks; the end of a voice restores once; a bgmPress request ducks; otherwise full
        // setting volume applies.
        if (_pressConut > 0)
        {
            _bgmAudio.volume = 0f;
        }
        else if (_systemVoiceAudio.isPlaying || _sfxVoiceAudio.isPlaying)
        {
            BgmSupPress();
            _isNotVoice = true;
        }
        else if (_isNotVoice)
        {
            _bgmAudio.volume = _bgmVolumeInt * 0.2f;
            _isNotVoice = false;
        }
        else if (_pressBgm)
        {
            BgmSupPress();
        }
        else
        {
            _bgmAudio.volume = _bgmVolumeInt * 0.2f;
        }
    }

	public void PlayBgmAndStopPrevBgm (String soundId,bool bgmPress = false) {
        if(ClientViewConst._soundMgrCtrl.BgmVolume > 0)
        {
            _pressBgm = bgmPress;
            var soundName = SoundDbMgr.GetSoundName(soundId);
            var clip = RbResources.Instance.Load(soundName, typeof(AudioClip)) as AudioClip;
            if (clip != null)
            {
                // A request for the clip already assigned keeps it playing from its current
                // position instead of restarting it.
                if (_bgmAudio.clip != clip)
                {
                    _bgmAudio.Stop();
                    _bgmAudio.clip = clip;
                    _bgmAudio.Play();
                }
                // Volume is reset even when the clip is unchanged; Update may duck it again on the
                // next frame.
                _bgmAudio.volume = _bgmVolumeInt*0.2f;
            }
        }
	}
	//单次播放音效
	public void PlayEffectSound(String soundId)
    {
        // A single source handles these effects, so each call cuts off the previous one; the
        // source's own volume is not changed here.
        if (ClientViewConst._setupData.SeVolume > 0)
        {
            var soundName = SoundDbMgr.GetSoundName(soundId);
            var clip = RbResources.Instance.Load(soundName, typeof(AudioClip)) as AudioClip;
            if (clip != null)
            {
                _systemEffectAudio.Stop();
                _systemEffectAudio.clip = clip;
                _systemEffectAudio.Play();
            }
        }
	}
    //循环播放音效
    public void PlayLoopEffectSound(AudioClip clip)
    {
        // A null clip is ignored; otherwise the source is stopped and restarted with the new clip
        // from the beginning.
        if (ClientViewConst._setupData.SeVolume > 0 && clip != null)
        {
            _effectloopSound.Stop();
            _effectloopSound.clip = clip;
            _effectloopSound.Play();
        }
    }
    //停止循环播放音效
    public void StopLoopEffectSound()
    {
        _effectloopSound.Stop();
    }

    //循环播放音效
    public void PlayLoopEffectSound2(AudioClip clip)
    {
        if (ClientViewConst._setupData.SeVolume > 0 && clip != null)
        {
            _effectloopSound2.Stop();
            _effectloopSound2.clip = clip;
            _effectloopSound2.Play();
        }
    }
    //停止循环播放音效
    public void StopLoopEffectSound2()
    {
        _effectloopSound2.Stop();
    }
    public void StopBgm ( ) {
		_bgmAudio.Stop ();
	}
    public void PauseBgm()
    {
        _bgmAudio.Pause();
    }
    public void PlayBgm()
    {
        _bgmAudio.Play();
    }
    public void BgmSupPress()
    {
        _bgmAudio.volume = _bgmVolumeInt * 0.2f * _voiceRevise;
    }
    /// <summary>
    /// NGUITools.PlaySound plays at SeVolume * 0.2, for example 3 gives 0.6. These sounds are not
    /// one of the named sources, so SoundAllStop and SeSoundStop leave them alone.
    /// </summary>
    public void OneShotPlay(String soundId)
    {
        if (ClientViewConst._setupData.SeVolume > 0)
        {
            var soundName = SoundDbMgr.GetSoundName(soundId);
            var volume = ClientViewConst._setupData.SeVolume * 0.2f;
            var clip = RbResources.Instance.Load(soundName, typeof(AudioClip)) as AudioClip;
            NGUITools.PlaySound(clip, volume);
        }
    }
    /// <summary>
    /// Returns the source from NGUITools.PlaySound, or null when SeVolume is 0 or less.
    /// </summary>
    public AudioSource OneShotPlay(AudioClip clip)
    {
        if (ClientViewConst._setupData.SeVolume > 0)
        {
            var volume = ClientViewConst._setupData.SeVolume * 0.2f;
            return NGUITools.PlaySound(clip, volume);
        }
        return null;
    }
	//播放声优语音
    public void PlayVoice(AudioClip clip)
    {
        // Ducks the BGM after starting the voice; Update then keeps it ducked for as long as the
        // voice source is playing.
        if (ClientViewConst._setupData.SeVolume > 0)
        {
            _sfxVoiceAudio.clip = clip;
            _sfxVoiceAudio.Play();
            BgmSupPress();
        }
	}
    /// <summary>
    /// Shares _sfxVoiceAudio with the clip overload, so the two overloads interrupt each other.
    /// </summary>
    public void PlayVoice(String SfxId)
    {
        if (ClientViewConst._setupData.SeVolume > 0)
        {

            var soundName = SoundDbMgr.GetSoundName(SfxId);
            var clip = RbResources.Instance.Load(soundName, typeof(AudioClip)) as AudioClip;

            BgmSupPress();
            _sfxVoiceAudio.Stop();
            _sfxVoiceAudio.clip = clip;
            _sfxVoiceAudio.Play();
        }
    }
    /// <summary>
    /// Uses its own source, so a system voice can overlap an effect voice; Update ducks BGM while
    /// either of them plays.
    /// </summary>
    public void PlaySystemVoice(String soundId)
    {
        if (ClientViewConst._setupData.SeVolume > 0)
        {
            var soundName = SoundDbMgr.GetSoundName(soundId);
            var clip = RbResources.Instance.Load(soundName, typeof(AudioClip)) as AudioClip;

            BgmSupPress();
            _systemVoiceAudio.Stop();
            _systemVoiceAudio.clip = clip;
            _systemVoiceAudio.Play();
        }
    }
    public void PlayAmientAudio(String soundId)
    {
        if (ClientViewConst._setupData.SeVolume > 0)
        {
            var soundName = SoundDbMgr.GetSoundName(soundId);
            var clip = RbResources.Instance.Load(soundName, typeof(AudioClip)) as AudioClip;

            _ambientAudio.Stop();
            _ambientAudio.clip = clip;
            _ambientAudio.Play();
        }
    }
    public void PauseAmientAudio()
    {
        _ambientAudio.Pause();
    }
    public void StopAmientAudio()
    {
        _ambientAudio.Stop();
    }
    public void PlayAmientAudio2(String soundId)
    {
        if (ClientViewConst._setupData.SeVolume > 0)
        {
            var soundName = SoundDbMgr.GetSoundName(soundId);
            var clip = RbResources.Instance.Load(soundName, typeof(AudioClip)) as AudioClip;

            _ambientAudio2.Stop();
            _ambientAudio2.clip = clip;
            _ambientAudio2.Play();
        }
    }
    public void StopAmientAudio2()
    {
        _ambientAudio2.Stop();
    }
    /// <summary>
    /// Null list entries are skipped. BGM is returned to the full setting volume afterwards.
    /// </summary>
    public void SfxSoundDestory()
    {
        for (int i = 0; i < _sfxAudioList.Count; i++)
        {
            if (_sfxAudioList[i] != null)
            {
                Destroy(_sfxAudioList[i]);
            }
        }
        _sfxAudioList.Clear();
        _bgmAudio.volume = _bgmVolumeInt * 0.2f;

    }

    /// <summary>
    /// Maps an event id to a voice id; ids not listed play nothing. Each mapped id goes through
    /// PlayVoice except "mission_search_three", which goes through PlaySystemVoice and so plays on
    /// the system voice source.
    /// </summary>
    public void SfxVoicePlay(string SfxId)
    {
        switch (SfxId)
        {
            case "mission_burst_two":
                PlayVoice("voice_twoburst1");
                break;

            case "mission_streal_two":
                PlayVoice("voice_twosteal1");
                break;

            case "mission_search_two":
                PlayVoice("voice_twosearch" + UnityEngine.Random.Range(1, 2));
                break;

            case "mission_danger_two":
                PlayVoice("voice_twodanger" + UnityEngine.Random.Range(1, 2));
                break;
            case "mission_sleep_two":
                PlayVoice("voice_twosleep" + UnityEngine.Random.Range(1, 2));
                break;
            case "mission_burst_three":
                PlayVoice("voice_threeburst");
                break;

            case "mission_streal_three":
                PlayVoice("voice_threesteal");
                break;

            case "mission_search_three":
                PlaySystemVoice("voice_thresearch");
                break;

            case "mission_danger_three":
                PlayVoice("voice_threedanger");
                break;
            case "mission_sleep_three":
                PlayVoice("voice_missionthreesleep");
                break;
            case "battle_normal_two":
                PlayVoice("voice_twostrike");
                break;

            case "battle_special_two":
                PlayVoice("voice_twocritical");
                break;

            case "battle_steal_two":
                PlayVoice("voice_twosearch");
                break;

            case "battle_provoke_two":
                PlayVoice("voice_twoprovoke");
                break;

            case "battle_normal_three":
                PlayVoice("voice_threestrike");
                break;

            case "battle_special_three":
                PlayVoice("voice_threecritical");
                break;

            case "battle_steal_three":
                PlayVoice("voice_threesearch");
                break;

            case "battle_provoke_three":
                PlayVoice("voice_threeprovoke");
                break;
            case "battle_sleep_three":
                PlayVoice("voice_battlethreesleep");
                break;
            case "Raid_Slot_Attact":
                PlayVoice("voice_raidslotattact");
                break;
            case "Raid_Slot_Steal":
                PlayVoice("voice_raidslotsteel");
                break;
            case "Raid_Slot_Search":
                PlayVoice("voice_raidslotsearch");
                break;
            case "Raid_Slot_Seven_city":
                PlayVoice("voice_raidslotseven");
                break;
            case "start_maximum_mode":
                PlayVoice("voice_maximumstart");
                break;
            case "1":
                PlayVoice("voice_maximumcombo1");
                break;
            case "2":
                PlayVoice("voice_maximumcombo2");
                break;
            case "3":
                PlayVoice("voice_maximumcombo3");
                break;
            case "4":
                PlayVoice("voice_maximumcombo4");
                break;
            case "5":
                PlayVoice("voice_maximumcombo5");
                break;
            case "6":
                PlayVoice("voice_maximumcombo6");
                break;
            case "maximum_mode_end":
                PlayVoice("voice_maximumfail" + UnityEngine.Random.Range(1, 2));
                break;
            case "maximum_success":
                PlayVoice("voice_maximumunlimit");
                break;
            case "mission_fail":
                // The integer Range excludes its upper bound, so this picks 1 or 2.
                PlayVoice("voice_missionfail" + UnityEngine.Random.Range(1, 3));
                break;
            case "mission_clear":
                PlayVoice("voice_missionclear");
                break;
        }
    }

    /// <summary>
    /// 画面毎のBGM判定
    /// </summary>
    /// <param name="Scence">Scence.</param>
    public void BgmPlay(UiId Scence, int battleKaizinId = -1)
    {
        if (ClientViewConst._soundMgrCtrl.BgmVolume > 0)
        {
         
            switch (Scence)
            {
                case UiId.HomeUi:
                case UiId.Pvp_DnaInfoPageUi:
                case UiId.Pvp_DnaPvpPageUi:
                    PlayBgmAndStopPrevBgm("bgm_main1");
                    break;
                case UiId.ShopSceneUi:
                    PlayBgmAndStopPrevBgm("bgm_shop" + UnityEngine.Random.Range(1, 2));
                    break;

                case UiId.Gacha_PremiumGachaUi:
                    PlayBgmAndStopPrevBgm("bgm_gacha");
                    break;

                case UiId.Battle_BossBattleUi:
                    PlayBgmAndStopPrevBgm("bgm_boss");
                    break;

                case UiId.Battle_PvpBattleUi:
                case UiId.BattleMissionSceneUi:
                    PlayBgmAndStopPrevBgm("bgm_battle2");
                    break;

                case UiId.Battle_AcdBattleUi:
                    PlayBgmAndStopPrevBgm("bgm_battle1");
                    break;

                case UiId.Battle_RaidBattleUi:
                    PlayBgmAndStopPrevBgm("event_spacepolice");
                    break;

                case UiId.KaizinCardEnhanceSceneUi:
                    PlayBgmAndStopPrevBgm("bgm_kaizinlap");
                    break;

                case UiId.TitleSceneUi:
                case UiId.LogInSceneUi:
                case UiId.CharSelectUi:
                    PlayBgmAndStopPrevBgm("bgm_characterselect");
                    break;
                case UiId.MissionSelectSceneUi:
                    PlayBgmAndStopPrevBgm("bgm_stageselect");
                    break;
                case UiId.MissionUi:
                    PlayBgmAndStopPrevBgm("bgm_mission" + UnityEngine.Random.Range(1, 2));
                    break;
                case UiId.PvpSceneUi:
                    PlayBgmAndStopPrevBgm("bgm_main1");
                    break;
                case UiId.RaidSceneUi:
                    PlayBgmAndStopPrevBgm("bgm_main1");
                    break;
                case UiId.PopUpUi_MissionAcquiredItemCal:
                    PlayBgmAndStopPrevBgm("bgm_mission_result1");
                    break;
                case UiId.PopUpUi_PvpBattleResult:
                case UiId.PopUpUi_EventRaidBattleResultUi:
                case UiId.PopUpUi_BattleResult:
                    PlayBgmAndStopPrevBgm("bgm_battle_result" + UnityEngine.Random.Range(1, 2));
                    break;
                default:
                    break;
            }
        }
	}

    /// <summary>
    /// Stops every named source except _effectloopSound2; one-shot sources from NGUITools.PlaySound
    /// are not included.
    /// </summary>
    public void SoundAllStop()
    {

        _bgmAudio.Stop();
        _sfxVoiceAudio.Stop();
        _systemEffectAudio.Stop();
        _systemVoiceAudio.Stop();
        _ambientAudio.Stop();
        _ambientAudio2.Stop();
        _effectloopSound.Stop();
    }

    /// <summary>
    /// Same as SoundAllStop but leaves BGM playing.
    /// </summary>
    public void SeSoundStop()
    {
        _sfxVoiceAudio.Stop();
        _systemEffectAudio.Stop();
        _systemVoiceAudio.Stop();
        _ambientAudio.Stop();
        _ambientAudio2.Stop();
        _effectloopSound.Stop();
    }
}
