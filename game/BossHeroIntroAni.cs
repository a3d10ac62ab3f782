/*
 * Plays the boss hero intro with the music paused. Start pauses the BGM and loads the intro
 * effect. It fills the effect's "hero" slot with the hero's battle illustration and its "BG" slot
 * with the mission stage's illustration, each wrapped in a transparent material. The effect's
 * inline callback handles Destroy by resuming the BGM, cleaning up effect sounds and ending, so it
 * is not gated by the active flag.
 */
using UnityEngine;

public class BossHeroIntroAni : Ani
{
	SfxContainer _bossHeroIntroSfx;
	int _missionDbId = -1;
	
	public BossHeroIntroAni(int missionDbId) : base(AniType.Normal)
	{
		_missionDbId = missionDbId;
	}

	public override void Start(CallbackType endCb)
	{
		base.Start(endCb);
		
		// BGMを一時停止する
		ClientViewConst._soundMgrCtrl.PauseBgm();

		_bossHeroIntroSfx = SfxManager.instance.LoadSfxBySfxId("hero_intro", (SfxContainer sfxContainer, SfxEventType sfxEventType, string slotName) =>
		{
			if(sfxEventType == SfxEventType.Destroy)
			{
				// BGMを再生
				ClientViewConst._soundMgrCtrl.PlayBgm();
				ClientViewConst._soundMgrCtrl.SfxSoundDestory();

				End();
			}
		});
		
		int heroEnemyDbId = ClientCommonFunc.GetHeroEnemyDbId(_missionDbId);
		
		// ヒーロー立ち絵
		EnemyDbData heroEnemyDbData = EnemyDbMgr.Instance.GetEnemyDbData(heroEnemyDbId);
		Texture2D heroTexture = RbResources.Instance.Load(heroEnemyDbData.illustBattlePath, typeof(Texture2D), false) as Texture2D;
		Material heroMaterial = ClientCommonFunc.CreateTransparentColoresMaterial(heroTexture);
		
		_bossHeroIntroSfx.SetResourceSlot("hero", heroMaterial);
		
		// 背景画像
		int stageDbId = MissionDbMgr.GetStageDbId(_missionDbId);
		StageDbData stageDbData = StageDbMgr.Instance.GetStageDbData(stageDbId);
		Texture2D bgTexture = RbResources.Instance.Load(stageDbData.illustPath, typeof(Texture2D), false) as Texture2D;
		Material bgMaterial = ClientCommonFunc.CreateTransparentColoresMaterial(bgTexture);

		_bossHeroIntroSfx.SetResourceSlot("BG", bgMaterial);
	}

	public override void Stop()
	{
		if(_bossHeroIntroSfx != null)
		{
			SfxManager.instance.UnloadSfx(_bossHeroIntroSfx);
			// Clearing the field keeps a second Stop from unloading the same container again.
			_bossHeroIntroSfx = null;
		}

		End();
	}

	protected override void HandleSfxEvent (SfxContainer cont, SfxEventType eventType, string slotName)
	{
		
	}
}
