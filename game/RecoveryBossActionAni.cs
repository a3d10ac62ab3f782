/*
 * Plays the recovery effect on every card in the deck, with no active check. When all report
 * StartNext, it sets the source deck's guts from the sleep action data before ending.
 */
using UnityEngine;

public class RecoveryBossActionAni : ActionAni {

    public RecoveryBossActionAni(KaizinCardDeckUiCtrl kaizinCardDeckUiCtrl) : base(kaizinCardDeckUiCtrl) {
    }

    public override void Start(CallbackType endCb) {

        base.Start(endCb);

        foreach (KaizinCardUiCtrl kaizinCardUiCtrl in _kaizinCardDeckUiCtrl._KaizinCardUiCtrlList) {

            int tmpSfxInstanceId = 0;
            // Each card's effect ID, returned by ref, is marked Start so the end waits for all of
            // them.
            kaizinCardUiCtrl.StartRecoveryAction(SfxEventCb, ref tmpSfxInstanceId);
            _sfxEventChecker.UpdateSfxEventType(tmpSfxInstanceId, SfxEventType.Start);

        }

    }

    public override void Stop() {
    }

    protected override void HandleSfxEvent(SfxContainer cont, SfxEventType eventType, string slotName) {

        _sfxEventChecker.UpdateSfxEventType(cont.GetInstanceID(), eventType);

        switch (eventType) {

            case SfxEventType.StartNext:

                if (_sfxEventChecker.IsAllStartNextSfxEventType()) {

                    // The source deck is found by the sleep action's source actor type, and its
                    // current guts are set to _sourceCurGuts.
                    SleepActionCvData sleepActionCvData = _kaizinCardDeckUiCtrl._actionCvData as SleepActionCvData;
                    KaizinCardDeckUiCtrl srcCardDeckUiCtrl = _kaizinCardDeckUiCtrl._BattleUiCtrl.GetKaizinCardDeckUiCtrl(
                        sleepActionCvData._action._sourceActorType);
                    srcCardDeckUiCtrl.UpdateCurGutsAndGutsUi(sleepActionCvData._sourceCurGuts);

                    End();

                }

                break;
        }


    }

}
