/*
 * Plays one card's part of an all-out attack on the card UI at the action's deck index, and hides
 * that card when it ends.
 */
using UnityEngine;

public class CardAllOutAttackAni : CardActionAni 
{
	public CardAllOutAttackAni(KaizinCardDeckUiCtrl kaizinCardDeckUiCtrl, AttackActionCvData attackActionCvData, CardAttackActionCvData cardAttackActionCvData) : base (kaizinCardDeckUiCtrl, attackActionCvData, cardAttackActionCvData)
	{
	}

	// アニメーションを開始する
	public override void Start(CallbackType endCb)
	{
		base.Start(endCb);
		
		int sfxInstanceId = 0;
		
		CardAllOutAttack cardAllOutAttack = _cardAttackActionCvData._cardAttackAction as CardAllOutAttack;
		KaizinCardUiCtrl kaizinCardUiCtrl = _kaizinCardDeckUiCtrl._KaizinCardUiCtrlList[cardAllOutAttack._deckIndex];
		kaizinCardUiCtrl.StartAttackAction(SfxEventCb, ref sfxInstanceId);
		
		// Registers the id filled in by StartAttackAction as Start before any of its events
		// arrive.
		_sfxEventChecker.UpdateSfxEventType(sfxInstanceId, SfxEventType.Start);
	}
	
	protected override void End()
	{
		CardAllOutAttack cardAllOutAttack = _cardAttackActionCvData._cardAttackAction as CardAllOutAttack;
		KaizinCardUiCtrl kaizinCardUiCtrl = _kaizinCardDeckUiCtrl._KaizinCardUiCtrlList[cardAllOutAttack._deckIndex];
		// The card is hidden before base.End runs the end callback, which may start the next
		// animation.
		kaizinCardUiCtrl.Deactivate();
		
		base.End();
	}
}
