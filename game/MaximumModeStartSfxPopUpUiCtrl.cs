/*
 * Starts maximum mode. Activation sends the mission-bonus effect sound event, starts the
 * bridge_missionbonus ambient track, plays the start voice and fires the begin gimmick. When the
 * sfx is destroyed, it starts the MaximumModeMeteor background sfx.
 */
using UnityEngine;

public class MaximumModeStartSfxPopUpUiCtrl : SfxPopUpUiCtrl
{
    #region Unity callback method

    private void Awake()
    {
        AwakeUi(UiId.PopUpUi_MaximumModeStartSfxPopUp);
    }

    #endregion

    #region Public method

    /// <summary>
    /// 更新したUiを表示
    /// </summary>
    /// <param name="uiData"></param>
    public override void ActivateAndUpdateUi(PopUpUiData uiData, CallbackType deactivateCb)
    {
        base.ActivateAndUpdateUi(uiData, deactivateCb);

        CvEventMgr.SendEffectSoundPlayEvent(new CvEventMgr.EffectSoundPlayEventArgs((int)SoundType_EffectSoundPlayEvent.MissionBonus));

        ClientViewConst._soundMgrCtrl.PlayAmientAudio2("bridge_missionbonus");

        ClientViewConst._soundMgrCtrl.SfxVoicePlay("start_maximum_mode");

        GimmickManager.instance.DoAction(GimmickAction.MaximumModeBegin);
    }

    #endregion


    protected override void SfxDestroyCb(SfxContainer cont, SfxEventType eventType, string slotName)
    {
        // Links the end of the start cue to the meteor background; the base destroy handling still
        // runs afterwards.
        CvEventMgr.SendStartBgSfxEvent(new CvEventMgr.StartBgSfxEventArgs("MaximumModeMeteor"));
        base.SfxDestroyCb(cont, eventType, slotName);
    }
}
