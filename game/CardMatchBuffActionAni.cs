/*
 * Plays the deck's match-buff effect: each card named in the action gets a buff effect on its
 * thumbnail, and once every one of those effects has reached Hit, a popup message with the buff
 * percentage is shown. Two checkers are kept, one for the card effects and one for the message.
 * The animation ends only when both report StartNext for all entries while it is still active.
 * Stop tears down the thumbnails and the message and clears the active flag.
 */
using UnityEngine;
using System;

public class CardMatchBuffActionAni : ActionAni {

    private CardMatchBuffActionCvData _cardMatchBuffActionCvData;

    /// <summary>
    /// Tracks only the message popup's effect, separate from the base checker that tracks the card
    /// thumbnails.
    /// </summary>
    private SfxEventChecker _msgSfxEventChecker = new SfxEventChecker();

    public CardMatchBuffActionAni(KaizinCardDeckUiCtrl kaizinCardDeckUiCtrl,
        CardMatchBuffActionCvData cvData) : base(kaizinCardDeckUiCtrl) {

        _cardMatchBuffActionCvData = cvData;

    }

    public override void Start(CallbackType endCb) {

        base.Start(endCb);

        // Each entry's card index selects the thumbnail; the effect's instance ID comes back
        // through the ref argument and is marked Start so completion checks wait for it.
        foreach (CardAction cardAction in _cardMatchBuffActionCvData._action._cardActionList) {

            CardMatchBuffCardAction cardMatchBuffCardAction = cardAction as CardMatchBuffCardAction;

            int tmpSfxInstanceId = 0;
            BattleKaizinCardThumbUiCtrl battleKaizinCardThumbUiCtrl = _kaizinCardDeckUiCtrl.
                _KaizinCardThumbUiCtrlList[cardMatchBuffCardAction._cardIndex].
                GetComponent<BattleKaizinCardThumbUiCtrl>();
            battleKaizinCardThumbUiCtrl.StartCardMatchBuffAction(SfxEventCb, ref tmpSfxInstanceId);
            _sfxEventChecker.UpdateSfxEventType(tmpSfxInstanceId, SfxEventType.Start);

        }

        // The adjusted max guts value is pushed to the UI both here and in Stop.
        _kaizinCardDeckUiCtrl.UpdateAdjustedMaxGutsUi(_cardMatchBuffActionCvData._adjustedMaxGuts);

    }

    public override void Stop() {

        foreach (CardAction cardAction in _cardMatchBuffActionCvData._action._cardActionList) {

            CardMatchBuffCardAction cardMatchBuffCardAction = cardAction as CardMatchBuffCardAction;

            BattleKaizinCardThumbUiCtrl battleKaizinCardThumbUiCtrl = _kaizinCardDeckUiCtrl.
                _KaizinCardThumbUiCtrlList[cardMatchBuffCardAction._cardIndex].
                GetComponent<BattleKaizinCardThumbUiCtrl>();
            battleKaizinCardThumbUiCtrl.StopCardMatchBuffAction();

        }

        _kaizinCardDeckUiCtrl.UpdateAdjustedMaxGutsUi(_cardMatchBuffActionCvData._adjustedMaxGuts);

        _kaizinCardDeckUiCtrl._BattleUiCtrl.DeactivateCardMathBuffMsg();

        _isActive = false;

    }

    protected override void HandleSfxEvent(SfxContainer cont, SfxEventType eventType, string slotName) {

        _sfxEventChecker.UpdateSfxEventType(cont.GetInstanceID(), eventType);

        switch (eventType) {

            case SfxEventType.Hit:

                if (_sfxEventChecker.IsAllHitSfxEventType()) {

                    // デッキのマッチバフ演出
                    string etcCap = CapDbMgr.GetCap("kaizin_card_type_buff");
                    string gutsCap = CapDbMgr.GetCap("guts");
                    CardMatchBuffAction action = _cardMatchBuffActionCvData._action as CardMatchBuffAction;
                    // The ratio becomes a whole percentage rounded down, e.g. 0.125 gives 12.5 and
                    // then 12.
                    float fValue = action._gutsAdjustRatio * 100.0f;
                    int iValue = (int)(System.Math.Floor(fValue));
                    string buffMsg = CapDbMgr.GetCap("deck_buff_desc", etcCap, gutsCap, iValue);

                    int tmpSfxInstanceId = 0;

                    _kaizinCardDeckUiCtrl._BattleUiCtrl.ActivateCardMatchBuffMsg(buffMsg, ref tmpSfxInstanceId, (con, type, name) => {

                        // Destroy of the message effect hides the popup; every event is still
                        // recorded and may finish the animation.
                        if (type == SfxEventType.Destroy) {
                            _kaizinCardDeckUiCtrl._BattleUiCtrl.DeactivateCardMathBuffMsg();
                        }

                        _msgSfxEventChecker.UpdateSfxEventType(con.GetInstanceID(), type);
                        CheckAndEndActionAni();

                    });

                    _msgSfxEventChecker.UpdateSfxEventType(tmpSfxInstanceId, SfxEventType.Start);

                }

                break;

            case SfxEventType.StartNext:

                CheckAndEndActionAni();

                break;

        }

    }

    private void CheckAndEndActionAni() {

        // The _isActive test keeps a late callback from ending the animation after Stop has
        // cleared it.
        if (_sfxEventChecker.IsAllStartNextSfxEventType() && _msgSfxEventChecker.IsAllStartNextSfxEventType() && _isActive) {
            End();
        }

    }

}
