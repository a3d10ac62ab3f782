/*
 * Plays a hero's attack by starting each attacking card's effect and splitting every card's damage
 * into one hit per active card of the target deck. Start launches the effects, with events routed
 * through SfxEventCb, and builds a flat list of split card attacks. Each Hit event then applies
 * the next entry in order, and StartNext ends the animation.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class AttackHeroActionAni : ActionAni 
{
	AttackActionCvData _attackActionCvData;
	
	int _maxHitCount = 0;
	int _curHitCount = 0;
	
	List<CardAttackActionCvData> _cardAttackActionCvDataList = new List<CardAttackActionCvData>();
	
	public AttackHeroActionAni(KaizinCardDeckUiCtrl kaizinCardDeckUiCtrl, AttackActionCvData attackActionCvData) : base (kaizinCardDeckUiCtrl)
	{
		_attackActionCvData = attackActionCvData;
	}

	// アニメーションを開始する
	public override void Start(CallbackType endCb)
	{
		base.Start(endCb);
		
		foreach (CardAttackActionCvData cardAttackActionCvData in _attackActionCvData._cardAttackActionCvDataList)
		{	
			int sfxInstanceId = 0;
			
			int targetDeckIndex = cardAttackActionCvData._cardAttackAction._battleSlotIndex;
			// Card attacks whose battle slot index falls outside the card UI list are skipped
			// entirely, with no effect and no split hits.
			if(targetDeckIndex < 0 || targetDeckIndex >= _kaizinCardDeckUiCtrl._KaizinCardUiCtrlList.Length) continue;
			
			KaizinCardUiCtrl kaizinCardUiCtrl = _kaizinCardDeckUiCtrl._KaizinCardUiCtrlList[targetDeckIndex];
			kaizinCardUiCtrl.StartAttackAction(SfxEventCb, ref sfxInstanceId);
			
			KaizinCardDeckUiCtrl targetKaizinCardDeckUiCtrl = _kaizinCardDeckUiCtrl._BattleUiCtrl.GetKaizinCardDeckUiCtrl(_kaizinCardDeckUiCtrl._actionCvData._action._targetActorType);
			_maxHitCount = targetKaizinCardDeckUiCtrl.GetActivatedKaizinCount(); 
			
			int averageDamage = cardAttackActionCvData._cardAttackAction._damage;
			// For example, damage 100 over 3 hits gives floor(100 / 3) = 33 for each of the first
			// two hits, and the remaining 34 goes to the last hit, so the hits sum back to 100.
			int dividedAverageDamage = (int)Math.Floor((float)averageDamage / (float)_maxHitCount);
			int sumDividedAverageDamage = averageDamage;
			
			for(int i = 0; i < _maxHitCount; ++i)
			{
				int dividedDamage = 0;
				
				// 余りは最終ヒットに含める
				if(i == _maxHitCount - 1)
				{
					dividedDamage = sumDividedAverageDamage;
				}
				// 割った値を参照してもらう
				else
				{
					dividedDamage = dividedAverageDamage;
					sumDividedAverageDamage -= dividedAverageDamage;
				}

				// Each hit becomes a new card attack built from its position i, its damage share
				// and 0.
				CardAttackAction cardAttackAction = new CardAttackAction(i, dividedDamage, 0);

				CardAttackActionCvData newCardAttackActionCvData = new CardAttackActionCvData(cardAttackAction);
				_cardAttackActionCvDataList.Add(newCardAttackActionCvData);
			}
		}
	}

	// アニメーションを強制終了する
	public override void Stop()
	{

	}

	protected override void HandleSfxEvent(SfxContainer cont, SfxEventType eventType, string slotName)
	{
		switch (eventType)
		{
			case SfxEventType.Hit:
				int targetIndex = _curHitCount;
				if(targetIndex < _cardAttackActionCvDataList.Count)
				{
					CardAttackActionCvData cardAttackActionCvData = _cardAttackActionCvDataList[targetIndex];
					KaizinCardDeckUiCtrl targetKaizinCardDeckUiCtrl = _kaizinCardDeckUiCtrl._BattleUiCtrl.GetKaizinCardDeckUiCtrl(_kaizinCardDeckUiCtrl._actionCvData._action._targetActorType);
					targetKaizinCardDeckUiCtrl.HandleAttackAction(cardAttackActionCvData);
				}
				// The counter advances on every Hit, even past the end of the list, so extra hits
				// apply nothing.
				_curHitCount++;
				break;

			case SfxEventType.StartNext:
				End();
				break;
		}
	}
}
