/*
 * Plays the recovery effect on each active card of the deck. Once all of them report StartNext, it
 * updates the source deck's current guts from the deck's sleep action data and ends.
 */
using UnityEngine;

public class RecoveryActionAni : ActionAni {

	public RecoveryActionAni(KaizinCardDeckUiCtrl kaizinCardDeckUiCtrl) : base(kaizinCardDeckUiCtrl) {
	}
	
	public override void Start(CallbackType endCb) {

        base.Start(endCb);

        foreach (KaizinCardUiCtrl kaizinCardUiCtrl in _kaizinCardDeckUiCtrl._KaizinCardUiCtrlList) {

            // Inactive cards get no effect and so are not tracked by the checker.
            if (!kaizinCardUiCtrl.IsActive()) {
                continue;
            }

            int tmpSfxInstanceId = 0;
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

                    // The deck's current action data is read as SleepActionCvData; its source
                    // actor type picks the deck whose guts display is updated to _sourceCurGuts.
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
