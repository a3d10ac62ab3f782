/*
 * Shows the no-match pattern message in the simple popup while the ShowSpecialActionName effect
 * plays, with that popup placed in its card get slot. The animation ends on the effect's Destroy
 * event when the checker reports StartNext for all entries, or when Stop unloads the effect and
 * hides the popup.
 */
using UnityEngine;

public class EnemySlotPatternDescAni : Ani {

    private KaizinCardDeckUiCtrl _kaizinCardDeckUiCtrl;
    private SfxContainer _sfxContainer;

    public EnemySlotPatternDescAni(KaizinCardDeckUiCtrl deckUiCtrl,
        int heroAiDbId = -1,
        int heroActionIndex = -1) : base(AniType.Normal) {

        _kaizinCardDeckUiCtrl = deckUiCtrl;

    }

    public override void Start(CallbackType endCb) {

        base.Start(endCb);

        // 特殊行動メッセージ
        string msg = CapDbMgr.GetCap("no_match_pattern_desc");

        _kaizinCardDeckUiCtrl._BattleUiCtrl._simpleMsgPopUpUiCtrl.ActivateAndUpdateUi(msg);

        // Sfx
        _sfxContainer = SfxManager.instance.LoadSfxBySfxId("ShowSpecialActionName", SfxEventCb);
        _sfxContainer.SetGameObjectSlot("card get", _kaizinCardDeckUiCtrl._BattleUiCtrl._simpleMsgPopUpUiCtrl.gameObject);

    }

    public override void Stop() {

        // Unloading once and nulling the field lets Stop be called again without a second unload.
        if (_sfxContainer != null) {
            SfxManager.instance.UnloadSfx(_sfxContainer);
            _sfxContainer = null;
        }

        _kaizinCardDeckUiCtrl._BattleUiCtrl._simpleMsgPopUpUiCtrl.Deactivate();

        // The checker is cleared before End so no recorded events carry over.
        _sfxEventChecker.Reset();

        End();

    }

    protected override void HandleSfxEvent(SfxContainer cont, SfxEventType eventType, string slotName) {

        _sfxEventChecker.UpdateSfxEventType(cont.GetInstanceID(), eventType);

        switch (eventType) {

            case SfxEventType.Destroy:

                if (_sfxEventChecker.IsAllStartNextSfxEventType()) {
                    _kaizinCardDeckUiCtrl._BattleUiCtrl._simpleMsgPopUpUiCtrl.Deactivate();
                    End();
                }

                break;
        }

    }
}
