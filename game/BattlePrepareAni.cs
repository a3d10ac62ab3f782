/*
 * Chains the pre-battle animations: the deck intro, then each card-match buff in turn, then each
 * card-type buff in turn, then End. Each stage is started from the previous stage's end callback,
 * and the two index fields record the buff currently playing. Stop sets a flag that turns the
 * later buff callbacks into no-ops, stops the intro and every buff not yet finished, and then ends
 * directly.
 */
using UnityEngine;
using System.Collections.Generic;

public class BattlePrepareAni : Ani 
{
	BattleUiCtrl _battleUiCtrl;
	BattleUiData _battleUiData; 
	
	DeckIntroAni _deckIntroAni;
	
	List<CardMatchBuffActionAni> _cardMatchBuffActionAni = new List<CardMatchBuffActionAni>();
	int _curCardMatchBuffActionIndex = 0;
	
	List<CardTypeBuffActionAni> _cardTypeBuffActionAni = new List<CardTypeBuffActionAni>();
	int _curCardTypeBuffActionIndex = 0;
	
	bool _isStop = false;
	
	public BattlePrepareAni(BattleUiCtrl battleUiCtrl, BattleUiData battleUiData) : base(AniType.BattlePrepare)
	{
		_battleUiCtrl = battleUiCtrl;
		_battleUiData = battleUiData;
		
		_deckIntroAni = new DeckIntroAni(battleUiCtrl, battleUiData);
		
		// Buff actions are split by action type into the two lists, each bound to the deck of the
		// action's source actor; other action types are dropped.
		for(int i = _curCardMatchBuffActionIndex; i < _battleUiData._buffActionCvDataList.Count; ++i)
		{
			ActionCvData curBuffActionCvData = _battleUiData._buffActionCvDataList[i];
			KaizinCardDeckUiCtrl targetKaizinCardDeckUiCtrl = _battleUiCtrl.GetKaizinCardDeckUiCtrl(curBuffActionCvData._action._sourceActorType);
			
			if(curBuffActionCvData._action._actionType == ActionType.CardMatchBuff)
			{
				CardMatchBuffActionCvData cardMatchBuffActionCvData = curBuffActionCvData as CardMatchBuffActionCvData;
				CardMatchBuffActionAni cardMatchBuffActionAni = new CardMatchBuffActionAni(targetKaizinCardDeckUiCtrl, cardMatchBuffActionCvData);
				_cardMatchBuffActionAni.Add(cardMatchBuffActionAni);
			}
			else if(curBuffActionCvData._action._actionType == ActionType.CardTypeBuff)
			{
				CardTypeBuffActionCvData cardTypeBuffActionCvData = curBuffActionCvData as CardTypeBuffActionCvData;
				CardTypeBuffActionAni cardTypeBuffActionAni = new CardTypeBuffActionAni(targetKaizinCardDeckUiCtrl, cardTypeBuffActionCvData);
				_cardTypeBuffActionAni.Add(cardTypeBuffActionAni);
			}
		}
	}

	// アニメーションを開始する
	public override void Start(CallbackType endCb)
	{
		base.Start(endCb);
		
		_deckIntroAni.Start(DeckIntroAniEndCb);
	}

	// アニメーションを強制終了する
	public override void Stop()
	{
		_isStop = true;
		
		_deckIntroAni.Stop();
		
		// Starts at the current index, so buffs that have already finished are not stopped again.
		for(int i = _curCardMatchBuffActionIndex; i < _cardMatchBuffActionAni.Count; ++i)
		{
			CardMatchBuffActionAni matchAni = _cardMatchBuffActionAni[i];
			matchAni.Stop();
		}

		for(int i = _curCardTypeBuffActionIndex; i < _cardTypeBuffActionAni.Count; ++i)
		{
			CardTypeBuffActionAni typeAni = _cardTypeBuffActionAni[i];
			typeAni.Stop();
		}

		// Ends directly here; the _isStop flag keeps the buff end callbacks from advancing the
		// chain afterwards.
		End();
	}
	
	protected override void HandleSfxEvent(SfxContainer cont, SfxEventType eventType, string slotName)
	{

	}
	
	void DeckIntroAniEndCb()
	{
		if(_cardMatchBuffActionAni.Count > 0)
		{
			CardMatchBuffActionAni cardBuffActionAni = _cardMatchBuffActionAni[_curCardMatchBuffActionIndex];
			cardBuffActionAni.Start(CardMatchBuffActionEndCb);
		}
		else
		{
			// With no card-match buffs this calls the end callback directly. The index goes from 0
			// to 1, which is not below a count of 0, so the chain moves on to the card-type buffs.
			CardMatchBuffActionEndCb();
		}
	}
	
	void CardMatchBuffActionEndCb()
	{
		if(!_isStop)
		{
			// With two match buffs: when the first ends, the index becomes 1 and the second
			// starts; when that one ends, the index becomes 2 and the card-type phase begins.
			_curCardMatchBuffActionIndex++;

			if(_curCardMatchBuffActionIndex < _cardMatchBuffActionAni.Count)
			{
				CardMatchBuffActionAni cardBuffActionAni = _cardMatchBuffActionAni[_curCardMatchBuffActionIndex];
				cardBuffActionAni.Start(CardMatchBuffActionEndCb);
			}
			else
			{
				IntroTypeBuffAniEndCb();
			}
		}
	}
	
	void IntroTypeBuffAniEndCb()
	{
		if(!_isStop)
		{
			if(_cardTypeBuffActionAni.Count > 0)
			{
				CardTypeBuffActionAni cardTypeBuffActionAni = _cardTypeBuffActionAni[_curCardTypeBuffActionIndex];
				cardTypeBuffActionAni.Start(CardTypeBuffActionEndCb);
			}
			else
			{
				// As with the match buffs, an empty list passes straight through the end callback,
				// which then calls End.
				CardTypeBuffActionEndCb();
			}
		}
	}
	
	void CardTypeBuffActionEndCb()
	{
		if(!_isStop)
		{
			_curCardTypeBuffActionIndex++;

			if(_curCardTypeBuffActionIndex < _cardTypeBuffActionAni.Count)
			{
				CardTypeBuffActionAni cardTypeBuffActionAni = _cardTypeBuffActionAni[_curCardTypeBuffActionIndex];
				cardTypeBuffActionAni.Start(CardTypeBuffActionEndCb);
			}
			else
			{
				End();
			}
		}
	}
}
