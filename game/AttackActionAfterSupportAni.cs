/*
 * Plays the linked three-card attack effect and applies the whole attack to the target deck once.
 * Start binds the first three card UIs to the effect and registers the container in the checker.
 * Events arrive through SfxEventCb, so they are handled only while active, and the checker gates
 * the single Hit and the End on StartNext.
 */
using UnityEngine;

public class AttackActionAfterSupportAni : ActionAni 
{
	AttackActionCvData _attackActionCvData;
	
	public AttackActionAfterSupportAni(KaizinCardDeckUiCtrl kaizinCardDeckUiCtrl, AttackActionCvData attackActionCvData) : base (kaizinCardDeckUiCtrl)
	{
		_attackActionCvData = attackActionCvData;
	}

	// アニメーションを開始する
	public override void Start(CallbackType endCb)
	{
		base.Start(endCb);
	
		SfxContainer sfxContainer = SfxManager.instance.LoadSfxBySfxId("ThreeLinkKaizin", SfxEventCb);
		// All three slots are filled without checking whether each card is active.
		GameObject kaizin01 = _kaizinCardDeckUiCtrl._KaizinCardUiCtrlList[0].gameObject;
		GameObject kaizin02 = _kaizinCardDeckUiCtrl._KaizinCardUiCtrlList[1].gameObject;
		GameObject kaizin03 = _kaizinCardDeckUiCtrl._KaizinCardUiCtrlList[2].gameObject;
		sfxContainer.SetGameObjectSlot("kaizin01", kaizin01);
		sfxContainer.SetGameObjectSlot("kaizin02", kaizin02);
		sfxContainer.SetGameObjectSlot("kaizin03", kaizin03);
		
		// Records the container as Start before any of its events arrive, so the checker holds an
		// entry for it from the outset.
		_sfxEventChecker.UpdateSfxEventType(sfxContainer.GetInstanceID(), SfxEventType.Start);
	}

	// アニメーションを強制終了する
	public override void Stop()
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

			case SfxEventType.StartNext:
				if (_sfxEventChecker.IsAllStartNextSfxEventType())
				{
					End();
				}
				break;
		}
	}
	
	void Hit()
	{
		KaizinCardDeckUiCtrl targetKaizinCardDeckUiCtrl = _kaizinCardDeckUiCtrl._BattleUiCtrl.GetKaizinCardDeckUiCtrl(_attackActionCvData._action._targetActorType);
		targetKaizinCardDeckUiCtrl.HandleAttackAction(_attackActionCvData);
	}
}
