/*
 * Plays a critical attack by starting the attack effect on each card listed in the attack and
 * registering each effect's instance ID as started. When all effects have reached Hit, the attack
 * is passed to the target deck's HandleAttackAction. When all have reached StartNext, the
 * animation ends; Stop does nothing.
 */
using UnityEngine;

public class CriticalActionAni : ActionAni {

    private AttackActionCvData _attackActionCvData;
    
    public CriticalActionAni(KaizinCardDeckUiCtrl kaizinCardDeckUiCtrl,
        AttackActionCvData attackActionCvData) : base(kaizinCardDeckUiCtrl) {

        _attackActionCvData = attackActionCvData;
        
    }

    public override void Start(CallbackType endCb) {

        base.Start(endCb);

        foreach (CardAttackActionCvData cardAttackActionCvData in _attackActionCvData._cardAttackActionCvDataList) {

            int tmpSfxInstanceId = 0;

            int battleSlotIndex = cardAttackActionCvData._cardAttackAction._battleSlotIndex;
            // An invalid slot index skips just that card.
            if (battleSlotIndex < 0 || battleSlotIndex >= _kaizinCardDeckUiCtrl._KaizinCardUiCtrlList.Length) {
                continue;
            }
            KaizinCardUiCtrl kaizinCardUiCtrl = _kaizinCardDeckUiCtrl._KaizinCardUiCtrlList[battleSlotIndex];

            kaizinCardUiCtrl.StartAttackAction(SfxEventCb, ref tmpSfxInstanceId);
            _sfxEventChecker.UpdateSfxEventType(tmpSfxInstanceId, SfxEventType.Start);

        }

    }

    public override void Stop() {
    }

    protected override void HandleSfxEvent(SfxContainer cont, SfxEventType eventType, string slotName) {

        _sfxEventChecker.UpdateSfxEventType(cont.GetInstanceID(), eventType);

        switch (eventType) {

            case SfxEventType.Hit:

                if (_sfxEventChecker.IsAllHitSfxEventType()) {

                    // The receiving deck is chosen by the target actor type of the action held in
                    // this deck's _actionCvData, not by the attack data itself.
                    KaizinCardDeckUiCtrl kaizinCardDeckUiCtrl = _kaizinCardDeckUiCtrl._BattleUiCtrl.GetKaizinCardDeckUiCtrl(
                        _kaizinCardDeckUiCtrl._actionCvData._action._targetActorType);
                    kaizinCardDeckUiCtrl.HandleAttackAction(_attackActionCvData);

                }

                break;
            case SfxEventType.StartNext:

                // End waits for every registered effect, so the slowest card's StartNext decides
                // when this animation finishes.
                if (_sfxEventChecker.IsAllStartNextSfxEventType()) {
                    End();
                }

                break;

        }
    
    }
    
}
