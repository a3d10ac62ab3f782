/*
 * Shows the consumed amount from an attack in the battle UI and plays the ConsumedBc effect tied
 * to that UI object, ending when the effect is destroyed.
 */
using UnityEngine;

public class ConsumeBeAni : Ani {

    private KaizinCardDeckUiCtrl _kaizinCardDeckUiCtrl;

    private AttackActionCvData _attackActionCvData;

    private SfxContainer _sfxContainer;

    public ConsumeBeAni(KaizinCardDeckUiCtrl deckUiCtrl,
        AttackActionCvData attackActionCvData) : base(AniType.Normal) {

        _kaizinCardDeckUiCtrl = deckUiCtrl;
        _attackActionCvData = attackActionCvData;

    }

    public override void Start(CallbackType endCb) {

        base.Start(endCb);

        AttackAction action = _attackActionCvData._action as AttackAction;

        _kaizinCardDeckUiCtrl._BattleUiCtrl._consumedBcUiCtrl.ActivateAndUpdateUi(action._consumedBe);

        _sfxContainer = SfxManager.instance.LoadSfxBySfxId("ConsumedBc", SfxEventCb);
        // The consumed display's game object is handed to the effect through its ConsumedBcUi
        // slot.
        _sfxContainer.SetGameObjectSlot("ConsumedBcUi", _kaizinCardDeckUiCtrl._BattleUiCtrl._consumedBcUiCtrl.gameObject);

    }

    public override void Stop() {
    }

    protected override void HandleSfxEvent(SfxContainer cont, SfxEventType eventType, string slotName) {

        switch (eventType) {

            // Only Destroy matters: the consumed display is hidden and the animation ends, while
            // other events are ignored.
            case SfxEventType.Destroy:
                _kaizinCardDeckUiCtrl._BattleUiCtrl._consumedBcUiCtrl.Deactivate();
                End();
                break;

        }

    }

}
