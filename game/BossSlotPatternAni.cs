/*
 * Plays the hero special-attack effect showing the hero's illustration, then ends on a StartNext
 * event once the checker's all-StartNext test passes. Events come through SfxEventCb, so they
 * count only while the animation is active.
 */
using UnityEngine;

public class BossSlotPatternAni : Ani
{
	KaizinCardDeckUiCtrl _kaizinCardDeckUiCtrl;
	SfxContainer _sfxContainer;

	public BossSlotPatternAni(KaizinCardDeckUiCtrl deckUiCtrl) : base(AniType.Normal)
	{
		_kaizinCardDeckUiCtrl = deckUiCtrl;
	}
	
	public override void Start(CallbackType endCb)
	{
		base.Start(endCb);
		
		_sfxContainer = SfxManager.instance.LoadSfxBySfxId("hero_special_attack", SfxEventCb);

		// ヒーロー立ち絵
		BattleKaizinCardCvData battleKaizinCardCvData = _kaizinCardDeckUiCtrl._battleKaizinCardDeckData._battleKaizinCardCvDataList[0];
		EnemyDbData enemyDbData = EnemyDbMgr.Instance.GetEnemyDbData(battleKaizinCardCvData._battlekaizinCardData._id);
		Texture2D heroTexture = RbResources.Instance.Load(enemyDbData.illustBattlePath, typeof(Texture2D), false) as Texture2D;
		Material heroMaterial = ClientCommonFunc.CreateTransparentColoresMaterial(heroTexture);
		
		_sfxContainer.SetResourceSlot("Hero", heroMaterial);
	}
	
	public override void Stop ()
	{
	}
	
	protected override void HandleSfxEvent(SfxContainer cont, SfxEventType eventType, string slotName)
	{
		_sfxEventChecker.UpdateSfxEventType(cont.GetInstanceID(), eventType);
		
		switch (eventType)
		{
			case SfxEventType.StartNext:
				if (_sfxEventChecker.IsAllStartNextSfxEventType())
				{
					End();
				}
				break;
		}
	}
}
