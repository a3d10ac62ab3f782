/*
 * Drives the sounds, effects and gimmick actions for maximum mode: its start, each combo step,
 * success and end. Initialize must run first, because it stores the mission and slot-machine
 * controllers that the other methods use. The start and end paths enable this object's collider
 * and load an effect. The load callback then disables the collider and starts the background loop
 * or invokes the caller's callback. Voice and gimmick calls run right after the load is requested,
 * without waiting for that callback.
 */
using System;
using UnityEngine;

public class CmMaximumModeSfxUiCtrl : UiCtrl
{
    private MissionUiCtrl _missionUiCtrl;

    public CmMaximumModeSfxUiCtrl()
    {
    }

    private ConquestMachNewUiCtrl _cmUiCtrl;

    /// <summary>
    /// Call this before any other method here, because both references are used later without
    /// checks. The collider stays disabled until an effect begins.
    /// </summary>
    public void Initialize(MissionUiCtrl missionUiCtrl, ConquestMachNewUiCtrl cmUiCtrl)
    {
        _missionUiCtrl = missionUiCtrl;
        _cmUiCtrl = cmUiCtrl;
        this.collider.enabled = false;
    }

    public void StartMaximumModeSfx()
    {
        // The collider stays enabled while the start effect loads, and the load callback turns it
        // off.
        this.collider.enabled = true;

        // Index 0 of the slot controller's effect-sound list must exist.
        _cmUiCtrl.EffectSoundPlay(0);
        ClientViewConst._soundMgrCtrl.PlayAmientAudio2("bridge_missionbonus");

        SfxManager.instance.LoadSfxBySfxId(
            "start_maximum_mode",
            (cont, eventType, slotName) =>
            {
                this.collider.enabled = false;

                // 「MaximumModeMeteor」のプレハブ名を取得して、ループSfxを再生する
                string sfxPrefabName = SfxDbMgr.GetSfxPrefabName("MaximumModeMeteor");
                // The meteor loop starts only once the start effect's load callback fires.
                _missionUiCtrl.StartBgSfx(sfxPrefabName);
            }
        );

        ClientViewConst._soundMgrCtrl.SfxVoicePlay("start_maximum_mode");
        GimmickManager.instance.DoAction(GimmickAction.MaximumModeBegin);
    }

    /// <summary>
    /// Any combo count restarts the drum loop and plays the voice, but the counter is set only
    /// above 0. For example, 3 sets SfxMaximumCombo to 3 and plays the voice id "3".
    /// </summary>
    public void ContinueMaximumModeComboSfx(int comboCount)
    {
        UnityEngine.Object target = null;

        // 「MaximumModeComboStart」のプレハブ名を取得して、コンボドラムのループSfxを再生する
        string sfxPrefabName = SfxDbMgr.GetSfxPrefabName("MaximumModeComboStart");
        target = _missionUiCtrl.StartBgSfx(sfxPrefabName);

        // StartBgSfx returns an Object, and only a GameObject result can carry the combo counter.
        GameObject gameObj = target as GameObject;

        if (gameObj != null && comboCount > 0)
        {
            var combo = gameObj.GetComponent<SfxMaximumCombo>();

            if (combo != null)
            {
                combo.ChangeNumber(comboCount);
            }
        }

        ClientViewConst._soundMgrCtrl.SfxVoicePlay(comboCount.ToString());
        GimmickManager.instance.DoAction(GimmickAction.MaximumModeBegin);
    }

    /// <summary>
    /// The voice plays at once, but cb runs only in the load callback, before the ambient audio
    /// stops.
    /// </summary>
    public void CompleteMaximumModeSfx(CallbackType cb)
    {
        SfxManager.instance.LoadSfxBySfxId(
            "maximum_success",
            (cont, eventType, slotName) =>
            {
                cb.Invoke();

                ClientViewConst._soundMgrCtrl.StopAmientAudio2();
            }
        );

        ClientViewConst._soundMgrCtrl.SfxVoicePlay("maximum_success");
    }

    /// <summary>
    /// With a count of 0 or less, no end effect or popup loads and cb is never invoked. The voice,
    /// ambient stop and end gimmick run in every case.
    /// </summary>
    public void StopMaximumModeSfx(int finalMaximumComboCount, CallbackType cb, CmSlotPattern cmSlotPattern= CmSlotPattern.InvalidPattern)
    {
        if (finalMaximumComboCount >= 1)
        {
            this.collider.enabled = true;

            SfxManager.instance.LoadSfxBySfxId(
                "maximum_mode_end",
                (cont, eventType, slotName) =>
                {
                    ///乱入の場合はここでSfxが再生され、
                    ///見にきてくれているキャラに対する
                    ///セリフが再生されてしまうので、ここで一度return
                    if(cmSlotPattern == CmSlotPattern.TwoDanger ||
                       cmSlotPattern == CmSlotPattern.ThreeDanger
                        )
                    {
                        // This early return leaves the collider enabled and skips both the reward
                        // popup and cb.
                        return;
                    }

                    this.collider.enabled = false;

                    // The count fills the caption's argument, so a final count of 6 formats the
                    // reward text with 6.
                    string capText = CapDbMgr.GetCap("maximumBonus_reward", new object[] { finalMaximumComboCount });

                    PopUpUiData popUpMsgwindowData = new MsgPopUpUiData(UiId.PopUpUi_Msg, capText, null, MsgPopUpUiType.CloseByTouch, null, false);
                    CvEventMgr.SendActivateQueuedPopUpUiEvent(new CvEventMgr.ActivateQueuedPopUpUiEventArgs(popUpMsgwindowData));

                    cb.Invoke();
                }
            );
        }

        ClientViewConst._soundMgrCtrl.SfxVoicePlay("maximum_mode_end");

        // Ambient audio stops here at once, without waiting for the end effect to load.
        ClientViewConst._soundMgrCtrl.StopAmientAudio2();
        GimmickManager.instance.DoAction(GimmickAction.MaximumModeEnd);
    }
}
