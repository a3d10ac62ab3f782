/*
 * Base for one card's attack animation; it keeps the attacker's deck, the whole attack and this
 * card's attack data. Start only marks it active, leaving subclasses to launch effects. Events are
 * recorded per container in the checker: Hit applies the card's result to the target deck, and
 * Destroy ends the animation when the checker allows.
 */
using UnityEngine;

public class CardActionAni : Ani
{
	protected KaizinCardDeckUiCtrl _kaizinCardDeckUiCtrl;
	protected AttackActionCvData _attackActionCvData;
	protected CardAttackActionCvData _cardAttackActionCvData;
	
	public CardActionAni(KaizinCardDeckUiCtrl kaizinCardDeckUiCtrl, AttackActionCvData attackActionCvData, CardAttackActionCvData cardAttackActionCvData) : base(AniType.Normal)
	{
		_kaizinCardDeckUiCtrl = kaizinCardDeckUiCtrl;
		_attackActionCvData = attackActionCvData;
		_cardAttackActionCvData = cardAttackActionCvData;
	}
	
	public override void Start(CallbackType endCb)
	{
		base.Start(endCb);
	}
	
	public override void Stop ()
	{
			
	}
	
	protected override void HandleSfxEvent(SfxContainer cont, SfxEventType eventType, string slotName)
	{
		_sfxEventChecker.UpdateSfxEventType(cont.GetInstanceID(), eventType);

		switch (eventType)
		{
			case SfxEventType.Hit:
				if (_sfxEventChecker.IsAllHitSfxEventType())
				{
					Hit();
				}
				break;
			case SfxEventType.Destroy:
				if(_sfxEventChecker.IsAllStartNextSfxEventType())
				{
					End();
				}
				break;
		}
	}
	
	void Hit()
	{
		KaizinCardDeckUiCtrl targetKaizinCardDeckUiCtrl = _kaizinCardDeckUiCtrl._BattleUiCtrl.GetKaizinCardDeckUiCtrl(_attackActionCvData._action._targetActorType);
		// Search card actions go to the search handler; every other action type is applied as an
		// attack.
		if(_cardAttackActionCvData._cardAttackAction._actionType == ActionType.Search)
		{
			targetKaizinCardDeckUiCtrl.HandleSearchAction(_cardAttackActionCvData);
		}
		else
		{
			targetKaizinCardDeckUiCtrl.HandleAttackAction(_cardAttackActionCvData);
		}
	}
}
