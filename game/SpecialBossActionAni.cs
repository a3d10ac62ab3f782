/*
 * Starts an attack effect on each attacking card and splits each card's damage into one hit per
 * activated card on the target deck, queued in order. Each Hit event then applies the next queued
 * hit to the target deck. The first StartNext event ends the animation.
 */
using System.Collections.Generic;

public class SpecialBossActionAni : ActionAni
{
	private AttackActionCvData _attackActionCvData;
	
	private int _maxHitCount;
	private int _curHitCount;
	
	private List<CardAttackActionCvData> _cardAttackActionCvDataList = new List<CardAttackActionCvData>();
	
	public SpecialBossActionAni( KaizinCardDeckUiCtrl kaizinCardDeckUiCtrl, AttackActionCvData attackActionCvData )
		:base( kaizinCardDeckUiCtrl )
	{
		_attackActionCvData = attackActionCvData;
	}
	
	public override void Start( CallbackType endCb )
	{
		base.Start( endCb );
		
		foreach( var a in _attackActionCvData._cardAttackActionCvDataList ){
			int sfxInsId = 0;
			var slotPatternIndex = a._cardAttackAction._battleSlotIndex;
			// A card attack whose battle slot index falls outside the deck's card list is skipped
			// and adds no hits.
			if( slotPatternIndex < 0 || slotPatternIndex >= _kaizinCardDeckUiCtrl._KaizinCardUiCtrlList.Length ){
				continue;
			}
			var attackKaizinCardUiCtrl = _kaizinCardDeckUiCtrl._KaizinCardUiCtrlList[slotPatternIndex];
			attackKaizinCardUiCtrl.StartAttackAction( SfxEventCb, ref sfxInsId );
			
			// 攻撃回数を決める
			var targetKaizinCardDeckUiCtrl = _kaizinCardDeckUiCtrl._BattleUiCtrl.GetKaizinCardDeckUiCtrl( _kaizinCardDeckUiCtrl._actionCvData._action._targetActorType );
			// The hit count is reset for every attack, and each attack adds that many hits
			// to the list.
			_maxHitCount = targetKaizinCardDeckUiCtrl.GetActivatedKaizinCount();
			
			// CardAttackActionCvDataを生成
			var damage = a._cardAttackAction._damage;
			// Damage is split evenly and the remainder goes to the last hit: damage 10 over 3 hits
			// gives 3, 3 and 4. With zero activated cards, the loop below adds nothing for that
			// attack.
			var eachDamage = (int)System.Math.Floor((float)damage / (float)_maxHitCount);
			var restDamage = damage;
			
			for( int i=0; i<_maxHitCount; ++i ){
				var eachHitDamage = 0;
				if( i == _maxHitCount - 1 ){
					eachHitDamage = restDamage;
				} else {
					eachHitDamage = eachDamage;
					restDamage -= eachDamage;
				}
				
				var cardAttackAction = new CardAttackAction( i, eachHitDamage, _attackActionCvData._attackTypeDbId );
				var cardAttackActionCvData = new CardAttackActionCvData( cardAttackAction );
				_cardAttackActionCvDataList.Add( cardAttackActionCvData );

			}
		}

	}
	
	public override void Stop()
	{
	}
	
	protected override void HandleSfxEvent( SfxContainer cont, SfxEventType eventType, string slotName )
	{
		switch( eventType ){
		case SfxEventType.Hit:
			// Hits past the end of the queue are ignored. The queue spans every attacker, so two
			// attackers against three active cards make six entries, taken one per Hit event
			// whichever effect sent it.
			if( _curHitCount < _cardAttackActionCvDataList.Count ){
				var targetKaizinCardDeckUiCtrl = _kaizinCardDeckUiCtrl._BattleUiCtrl.GetKaizinCardDeckUiCtrl( _kaizinCardDeckUiCtrl._actionCvData._action._targetActorType );
				var cardAttackActionCvData = _cardAttackActionCvDataList[_curHitCount];
				targetKaizinCardDeckUiCtrl.HandleAttackAction( cardAttackActionCvData );
				_curHitCount++;
			}
			break;
		case SfxEventType.StartNext:
			End();
			break;
		}
	}
}
