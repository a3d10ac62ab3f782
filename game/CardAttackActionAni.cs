/*
 * Plays the attack effect for the single card slot named by one card attack. The effect's instance
 * ID is registered with the shared event checker as started, and event handling and ending are
 * left to the base class.
 */
using UnityEngine;

public class CardAttackActionAni : CardActionAni {

    public CardAttackActionAni(KaizinCardDeckUiCtrl kaizinCardDeckUiCtrl,
        AttackActionCvData attackActionCvData,
        CardAttackActionCvData cardAttackActionCvData) : base(kaizinCardDeckUiCtrl,
            attackActionCvData, cardAttackActionCvData) {

    }

    public override void Start(CallbackType endCb) {

        base.Start(endCb);

        int tmpSfxInstanceId = 0;

        int battleSlotIndex = _cardAttackActionCvData._cardAttackAction._battleSlotIndex;

        // An out-of-range slot returns before any effect starts, so nothing is registered.
        if (battleSlotIndex < 0 || battleSlotIndex >= _kaizinCardDeckUiCtrl._KaizinCardUiCtrlList.Length) {
            return;
        }

        KaizinCardUiCtrl kaizinCardUiCtrl = _kaizinCardDeckUiCtrl._KaizinCardUiCtrlList[battleSlotIndex];
        kaizinCardUiCtrl.StartAttackAction(SfxEventCb, ref tmpSfxInstanceId);
        _sfxEventChecker.UpdateSfxEventType(tmpSfxInstanceId, SfxEventType.Start);

    }
}
