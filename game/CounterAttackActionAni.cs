/*
 * Plays the attack effect on every card of an attack. Once all the effects have hit, it applies
 * that attack to the deck that is the target of this deck's current action. Each effect's instance
 * ID is registered as started, and the animation ends when every registered effect has reported
 * StartNext.
 */
using UnityEngine;

public class CounterAttackActionAni : ActionAni {
    
    private AttackActionCvData _attackActionCvData;

    public CounterAttackActionAni(KaizinCardDeckUiCtrl kaizinCardDeckUiCtrl,
        AttackActionCvData attackActionCvData) : base(kaizinCardDeckUiCtrl) {

        _attackActionCvData = attackActionCvData;
        
    }

    public override void Start(CallbackType endCb) {

        base.Start(endCb);

        // The card list comes from the attack passed to the constructor.
        AttackActionCvData cvData = _attackActionCvData;
        
        foreach (CardAttackActionCvData cardAttackActionCvData in cvData._cardAttackActionCvDataList) {

            int tmpSfxInstanceId = 0;

            int battleSlotIndex = cardAttackActionCvData._cardAttackAction._battleSlotIndex;
            // Slots outside the card list are skipped instead of aborting, so the remaining cards
            // still animate.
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

                // The attack is applied once, when the last effect reaches Hit; the target deck is
                // looked up by the target actor type of this deck's _actionCvData.
                if (_sfxEventChecker.IsAllHitSfxEventType()) {

                    KaizinCardDeckUiCtrl kaizinCardDeckUiCtrl = _kaizinCardDeckUiCtrl._BattleUiCtrl.GetKaizinCardDeckUiCtrl(
                        _kaizinCardDeckUiCtrl._actionCvData._action._targetActorType);
                    kaizinCardDeckUiCtrl.HandleAttackAction(_attackActionCvData);

                }

                break;
            case SfxEventType.StartNext:

                if (_sfxEventChecker.IsAllStartNextSfxEventType()) {

                    End();

                }

                break;

        }
    
    }
    
}
