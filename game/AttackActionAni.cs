/*
 * Plays a multi-card attack by starting one per-card animation at a fixed interval. Start builds
 * one child animation per card attack and primes the timer, and Update starts the next child each
 * time the interval elapses. Each child's end callback is counted, so this animation ends only
 * after every child has finished, whatever order they finish in.
 */
using UnityEngine;
using System.Collections.Generic;

public class AttackActionAni : ActionAni 
{
	AttackActionCvData _attackActionCvData;
	
	bool _isStarted = false;
	float _elapsedTime;
	int _cardAttackEndCount;
	
	int _curCardAttackIndex = 0;
	
	List<CardAttackActionAni> _cardAttackActionAniList = new List<CardAttackActionAni>();
	
	public AttackActionAni(KaizinCardDeckUiCtrl kaizinCardDeckUiCtrl, AttackActionCvData attackActionCvData) : base (kaizinCardDeckUiCtrl)
	{
		_attackActionCvData = attackActionCvData;
	}

	// アニメーションを開始する
	public override void Start(CallbackType endCb)
	{
		base.Start(endCb);

		foreach (CardAttackActionCvData cardAttackActionCvData in _attackActionCvData._cardAttackActionCvDataList)
		{
			CardAttackActionAni cardAttackActionAni = new CardAttackActionAni(_kaizinCardDeckUiCtrl, _attackActionCvData, cardAttackActionCvData);
			_cardAttackActionAniList.Add(cardAttackActionAni);
		}
		
		_isStarted = true;
		_elapsedTime = ClientViewConst._data.AttackIntervalTime; // 最初のカードのモーション再生が終わったタイミングなので、強制的に最初のバトルモーションを再生してもらうため、経過時間はAttackIntervalTimeとする。間隔に当たらないとモーションしなくなってしまう。
		
		ClientViewConst._soundMgrCtrl.OneShotPlay("battle_fly_card");
	}

	// アニメーションを強制終了する
	public override void Stop()
	{

	}
	
	public override void Update()
	{
		base.Update();
		
		if(_isStarted)
		{
			// With an interval of 0.3 seconds and three cards, children start at about 0, 0.3 and
			// 0.6 seconds; resetting the timer to zero drops any overshoot.
			_elapsedTime += Time.deltaTime;
			if(_elapsedTime >= ClientViewConst._data.AttackIntervalTime)
			{
				CardAttackActionAni cardAttackActionAni = _cardAttackActionAniList[_curCardAttackIndex];
				cardAttackActionAni.Start(CardAttackAniCb);
				
				_curCardAttackIndex++;
				_elapsedTime = 0;
				if(_curCardAttackIndex >= _cardAttackActionAniList.Count)
				{
					_isStarted = false;
				}
			}
		}
	}

	protected void CardAttackAniCb()
	{
		_cardAttackEndCount++;
		// Children may overlap, so completions are counted rather than tracked by index.
		if(_cardAttackEndCount == _cardAttackActionAniList.Count)
		{
			End();
		}
	}

	protected override void HandleSfxEvent(SfxContainer cont, SfxEventType eventType, string slotName)
	{

	}
}
