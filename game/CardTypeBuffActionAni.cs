/*
 * Plays the deck's type-buff effect in the same shape as the match-buff animation: a thumbnail
 * effect for each listed card, then a popup message once all of them reach Hit. It ends once both
 * the card effects and the message report StartNext. The message labels the value with the power
 * caption and a percentage derived from the action's _gutsAdjustRatio. Unlike the match-buff
 * version, it does not update the max guts display.
 */
using UnityEngine;
using System;

public class CardTypeBuffActionAni : ActionAni {

    private CardTypeBuffActionCvData _cardTypeBuffActionCvData;

    /// <summary>
    /// Separate checker for the popup message effect, so message events do not mix with the card
    /// effects held in the base checker.
    /// </summary>
    private SfxEventChecker _msgSfxEventChecker = new SfxEventChecker();

    public CardTypeBuffActionAni(KaizinCardDeckUiCtrl kaizinCardDeckUiCtrl,
        CardTypeBuffActionCvData cvData) : base(kaizinCardDeckUiCtrl) {

        _cardTypeBuffActionCvData = cvData;

    }

    public override void Start(CallbackType endCb) {

        base.Start(endCb);

        foreach (CardAction cardAction in _cardTypeBuffActionCvData._action._cardActionList) {

            CardTypeBuffCardAction cardTypeBuffCardAction = cardAction as CardTypeBuffCardAction;
            
            int tmpSfxInstanceId = 0;
            BattleKaizinCardThumbUiCtrl battleKaizinCardThumbUiCtrl = _kaizinCardDeckUiCtrl.
                _KaizinCardThumbUiCtrlList[cardTypeBuffCardAction._cardIndex].
                GetComponent<BattleKaizinCardThumbUiCtrl>();
            // The instance ID returned by ref is marked Start, so the all-Hit and all-StartNext
            // checks wait for this card.
            battleKaizinCardThumbUiCtrl.StartCardTypeBuffAction(SfxEventCb, ref tmpSfxInstanceId);
            _sfxEventChecker.UpdateSfxEventType(tmpSfxInstanceId, SfxEventType.Start);

        }

    }

    public override void Stop() {

        foreach (CardAction cardAction in _cardTypeBuffActionCvData._action._cardActionList) {

            CardTypeBuffCardAction cardTypeBuffCardAction = cardAction as CardTypeBuffCardAction;

            BattleKaizinCardThumbUiCtrl battleKaizinCardThumbUiCtrl = _kaizinCardDeckUiCtrl.
                _KaizinCardThumbUiCtrlList[cardTypeBuffCardAction._cardIndex].
                GetComponent<BattleKaizinCardThumbUiCtrl>();
            battleKaizinCardThumbUiCtrl.StopCardTypeBuffAction();
           
        }

        _kaizinCardDeckUiCtrl._BattleUiCtrl.DeactivateCardMathBuffMsg();

        _isActive = false;

    }

    protected override void HandleSfxEvent(SfxContainer cont, SfxEventType eventType, string slotName) {

        _sfxEventChecker.UpdateSfxEventType(cont.GetInstanceID(), eventType);

        switch (eventType) {

            case SfxEventType.Hit:

                if (_sfxEventChecker.IsAllHitSfxEventType()) {

                    // デッキのタイプバフ演出
                    string etcCap = CapDbMgr.GetCap("kaizin_card_type_buff");
                    string powerCap = CapDbMgr.GetCap("power");
                    CardTypeBuffAction action = _cardTypeBuffActionCvData._action as CardTypeBuffAction;
                    float fValue = action._gutsAdjustRatio * 100.0f;
                    // Floor of the ratio times 100, e.g. 0.5 gives 50.0 and then 50.
                    int iValue = (int)(System.Math.Floor(fValue));
                    string buffMsg = CapDbMgr.GetCap("deck_buff_desc", etcCap, powerCap, iValue);

                    int tmpSfxInstanceId = 0;

                    _kaizinCardDeckUiCtrl._BattleUiCtrl.ActivateCardTypeBuffMsg(buffMsg, ref tmpSfxInstanceId, (con, type, name) => {

                        // The popup is hidden when its effect is destroyed; the event is then
                        // recorded and may end the animation.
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

        // Requires both checkers at StartNext and the animation still active; Stop clears
        // _isActive so later callbacks do nothing.
        if (_sfxEventChecker.IsAllStartNextSfxEventType() && _msgSfxEventChecker.IsAllStartNextSfxEventType() && _isActive) {
            End();
        }

    }

}
