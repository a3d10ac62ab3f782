/*
 * Runs the opening card animation for the user's deck and, unless the opponent is a Boss, for the
 * opponent's deck as well. Both effects are tracked in one checker, and the animation ends once
 * all of them report StartNext. Stop halts the same decks, clears the checker and then notifies
 * the battle UI.
 */
using UnityEngine;

public class DeckIntroAni : Ani {

    private BattleUiCtrl _battleUiCtrl;
    private BattleUiData _battleUiData;

    public DeckIntroAni(BattleUiCtrl battleUiCtrl,
        BattleUiData battleUiData) : base(AniType.Normal) {

        _battleUiCtrl = battleUiCtrl;
        _battleUiData = battleUiData;

    }

    public override void Start(CallbackType endCb) {

        base.Start(endCb);

        StartIntroDeckAni(_battleUiCtrl._userKaizinCardDeckUiCtrl, _battleUiData._userBattleKaizinCardDeckData);

        OpponentKaizinCardDeckUiCtrl opponentKaizinCardDeckUiCtrl = _battleUiCtrl._opponentKaizinCardDeckUiCtrl;

        // Bossのときは、DeckIntroをスキップする
        if (opponentKaizinCardDeckUiCtrl._opponentType != OpponentType.Boss) {
            StartIntroDeckAni(_battleUiCtrl._opponentKaizinCardDeckUiCtrl, _battleUiData._opponentBattleKaizinCardDeckData);
        }

    }

    /// <summary>
    /// Starts one deck's intro; the deck returns the effect's instance ID by ref, which is marked
    /// Start so the end check waits for it.
    /// </summary>
    private void StartIntroDeckAni(KaizinCardDeckUiCtrl deckUiCtrl, BattleKaizinCardDeckData deckData) {

        int tmpSfxInstanceId = 0;
        deckUiCtrl.StartIntroCardAni(ref tmpSfxInstanceId, SfxEventCb);
        _sfxEventChecker.UpdateSfxEventType(tmpSfxInstanceId, SfxEventType.Start);

    }

    public override void Stop() {

        _battleUiCtrl._userKaizinCardDeckUiCtrl.StopIntroCardAni();

        OpponentKaizinCardDeckUiCtrl opponentKaizinCardDeckUiCtrl = _battleUiCtrl._opponentKaizinCardDeckUiCtrl;

        // Bossのときは、DeckIntroをスキップする
        if (opponentKaizinCardDeckUiCtrl._opponentType != OpponentType.Boss) {
            _battleUiCtrl._opponentKaizinCardDeckUiCtrl.StopIntroCardAni();
        }

        // The checker is cleared before the battle UI is told the intro stopped, so none of this
        // intro's entries remain.
        _sfxEventChecker.Reset();

        _battleUiCtrl.HandleStopDeckIntroAni();

    }

    protected override void HandleSfxEvent(SfxContainer cont, SfxEventType eventType, string slotName) {

        _sfxEventChecker.UpdateSfxEventType(cont.GetInstanceID(), eventType);

        switch (eventType) {

            case SfxEventType.StartNext:

                if (_sfxEventChecker.IsAllStartNextSfxEventType()) {
                    End();
                }

                break;

        }

    }

}
