/*
 * Starts the recovery effect on all of the deck's cards, active or not, and ends after every
 * effect reaches StartNext, first pushing the sleep action's source guts to the source deck.
 */
using UnityEngine;

public class RecoveryEnemyActionAni : ActionAni {

    public RecoveryEnemyActionAni(KaizinCardDeckUiCtrl kaizinCardDeckUiCtrl) : base(kaizinCardDeckUiCtrl) {
    }

    public override void Start(CallbackType endCb) {

        base.Start(endCb);

        foreach (KaizinCardUiCtrl kaizinCardUiCtrl in _kaizinCardDeckUiCtrl._KaizinCardUiCtrlList) {

            int tmpSfxInstanceId = 0;
            // The ref argument receives the effect's instance ID, which is registered as started
            // for the end check.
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

                    SleepActionCvData sleepActionCvData = _kaizinCardDeckUiCtrl._actionCvData as SleepActionCvData;
                    KaizinCardDeckUiCtrl srcCardDeckUiCtrl = _kaizinCardDeckUiCtrl._BattleUiCtrl.GetKaizinCardDeckUiCtrl(
                        sleepActionCvData._action._sourceActorType);
                    // Guts are updated only once, when the last effect reaches StartNext, just
                    // before End.
                    srcCardDeckUiCtrl.UpdateCurGutsAndGutsUi(sleepActionCvData._sourceCurGuts);

                    End();

                }

                break;
        }


    }

}
