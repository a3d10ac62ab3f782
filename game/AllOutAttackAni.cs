/*
 * Plays a two-stage all-out attack: a disappear effect on the attacking cards, then an attack
 * effect that applies each card's damage to the opposing deck. The constructor totals the damage
 * for the on-screen display. Start launches the first effect; its Destroy event launches the
 * second, whose Hit events apply card attacks in list order and whose StartNext event hides the
 * total and ends. Both effects call their handlers directly, not through SfxEventCb, so their
 * events are not gated by the active flag.
 */
using UnityEngine;

public class AllOutAttackAni : ActionAni 
{
	AttackActionCvData _attackActionCvData;
	
	int _maxHitCount = 0;
	int _curHitCount = 0;
	
	int _allOutAttackDamage = 0;
	
	public AllOutAttackAni(KaizinCardDeckUiCtrl kaizinCardDeckUiCtrl, AttackActionCvData attackActionCvData) : base (kaizinCardDeckUiCtrl)
	{
		_attackActionCvData = attackActionCvData;
		_allOutAttackDamage = 0;
		// Sums every card's damage into one displayed total; for example, card damages 120, 80 and
		// 50 give 250.
		foreach (CardAttackActionCvData cardAttackActionCvData in _attackActionCvData._cardAttackActionCvDataList)
		{
			_allOutAttackDamage += cardAttackActionCvData._cardAttackAction._damage;
		}
	}

	// アニメーションを開始する
	public override void Start(CallbackType endCb)
	{
		base.Start(endCb);

		SfxContainer userDisappearSfx = SfxManager.instance.LoadSfxBySfxId("UserDisappear", UserDisappearSfx_DeactivateCb);
		// Only the first three card UIs are considered here, and slot names use the 0-based index,
		// so index 0 fills "kaizin0".
		for (int i = 0; i < 3; i++)
		{
			KaizinCardUiCtrl kaizinCardUiCtrl = _kaizinCardDeckUiCtrl._KaizinCardUiCtrlList[i];
			if (kaizinCardUiCtrl.IsActive())
			{
				string slotName = string.Format("kaizin{0}", i);
				userDisappearSfx.SetGameObjectSlot(slotName, kaizinCardUiCtrl.gameObject);
			}
		}
	}
	
	void UserDisappearSfx_DeactivateCb(SfxContainer cont, SfxEventType eventType, string name)
	{
		if (eventType != SfxEventType.Destroy) return;
		
		// 使用者（提示中のカイジン）をすべて非表示にする。
		_kaizinCardDeckUiCtrl.UpdateAllBatleKaizinCardUi();
		
		SfxContainer sfxContainer = SfxManager.instance.LoadSfxBySfxId("AllOutAttack", HandleSfxEvent);
		// Here slot names are 1-based, so index 0 fills "kaizin1", and each active card adds one
		// to the hit count.
		for (int i = 0; i < _kaizinCardDeckUiCtrl._KaizinCardUiCtrlList.Length; i++)
		{
			KaizinCardUiCtrl cardUiCtrl = _kaizinCardDeckUiCtrl._KaizinCardUiCtrlList[i];
			if (cardUiCtrl.IsActive())
			{
				string slotName = string.Format("kaizin{0}", i + 1);
				sfxContainer.SetGameObjectSlot(slotName, cardUiCtrl.gameObject);
				
				_maxHitCount++;
			}
		}
		
		NGUITools.SetActive(_kaizinCardDeckUiCtrl._BattleUiCtrl._AllOutAttackDamage.gameObject, true);
		_kaizinCardDeckUiCtrl._BattleUiCtrl._AllOutAttackDamage.SetNumber(_allOutAttackDamage);
		
		sfxContainer.SetGameObjectSlot("damage", _kaizinCardDeckUiCtrl._BattleUiCtrl._AllOutAttackDamage.gameObject);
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
				// Hits beyond the number of active cards or beyond the card attack list are
				// ignored; for example, 2 active cards and 3 card attacks apply only the first
				// two.
				if (_curHitCount < _maxHitCount)
				{
					int targetIndex = _curHitCount;
					if (targetIndex < _attackActionCvData._cardAttackActionCvDataList.Count)
					{
						CardAttackActionCvData cardAttackActionCvData = _attackActionCvData._cardAttackActionCvDataList[targetIndex];
						KaizinCardDeckUiCtrl targetKaizinCardDeckUiCtrl = _kaizinCardDeckUiCtrl._BattleUiCtrl.GetKaizinCardDeckUiCtrl(_kaizinCardDeckUiCtrl._actionCvData._action._targetActorType);
						targetKaizinCardDeckUiCtrl.HandleAttackAction(cardAttackActionCvData);
						
						_curHitCount++;
					}
				}
				
				break;
				
			case SfxEventType.StartNext:
				NGUITools.SetActive(_kaizinCardDeckUiCtrl._BattleUiCtrl._AllOutAttackDamage.gameObject, false);
				
				End();
				break;
		}
	}
}
