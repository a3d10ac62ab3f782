/*
 * Shows, in a message popup, the description of the hero action chosen by AI id and action index,
 * timed by a name effect bound to the popup. Start picks the caption text by action type, shows
 * the popup and loads the effect. The animation hides the popup and ends on the effect's Destroy
 * event once the checker's all-StartNext test passes, or at once when stopped.
 */
using UnityEngine;

public class BossSlotPatternDescAni : Ani
{
	KaizinCardDeckUiCtrl _kaizinCardDeckUiCtrl;
	int _heroAiDbId;
	int _heroActionIndex;
	
	SfxContainer _sfxContainer;

	public BossSlotPatternDescAni(KaizinCardDeckUiCtrl deckUiCtrl, int heroAiDbId, int heroActionIndex) : base(AniType.Normal)
	{
		_kaizinCardDeckUiCtrl = deckUiCtrl;
		_heroAiDbId = heroAiDbId;
		_heroActionIndex = heroActionIndex;
	}

	public override void Start(CallbackType endCb)
	{
		base.Start(endCb);
		
		HeroAiDbData heroAiDbData = HeroAiDbMgr.Instance.GetHeroAiDbData(_heroAiDbId);
		HeroActionDbData heroActionDbData = heroAiDbData._heroActionDbDataList[_heroActionIndex];
		
		string descText = null;
		// Attack actions use one fixed caption, while Special and Recovery actions use the caption
		// id stored on the action; any other type leaves the text null.
		switch(heroActionDbData._heroActionType)
		{
			case ActionType.Attack:
				descText = CapDbMgr.GetCap("no_match_pattern_desc");
				break;
				
			case ActionType.Special:
				SpecialHeroActionDbData specialHeroActionDbData = heroActionDbData as SpecialHeroActionDbData;
				descText = CapDbMgr.GetCap(specialHeroActionDbData._actionCapId);
				break;
				
			case ActionType.Recovery:
				RecoveryHeroActionDbData recoveryHeroActionDbData = heroActionDbData as RecoveryHeroActionDbData;
				descText = CapDbMgr.GetCap(recoveryHeroActionDbData._actionCapId);
				break;
		}
		_kaizinCardDeckUiCtrl._BattleUiCtrl._simpleMsgPopUpUiCtrl.ActivateAndUpdateUi(descText);
		
		_sfxContainer = SfxManager.instance.LoadSfxBySfxId("ShowSpecialActionName", SfxEventCb);
		_sfxContainer.SetGameObjectSlot("card get", _kaizinCardDeckUiCtrl._BattleUiCtrl._simpleMsgPopUpUiCtrl.gameObject);
	}
	
	public override void Stop ()
	{
		if(_sfxContainer != null)
		{
			SfxManager.instance.UnloadSfx(_sfxContainer);
			_sfxContainer = null;
		}
		
		_kaizinCardDeckUiCtrl._BattleUiCtrl._simpleMsgPopUpUiCtrl.Deactivate();
		
		// Clearing the checker drops the recorded container states before ending.
		_sfxEventChecker.Reset();
		
		End();
	}
	
	protected override void HandleSfxEvent(SfxContainer cont, SfxEventType eventType, string slotName)
	{
		_sfxEventChecker.UpdateSfxEventType(cont.GetInstanceID(), eventType);
		
		switch (eventType)
		{
			case SfxEventType.Destroy:
				if (_sfxEventChecker.IsAllStartNextSfxEventType())
				{
					_kaizinCardDeckUiCtrl._BattleUiCtrl._simpleMsgPopUpUiCtrl.Deactivate();
					
					End();
				}
				break;
		}
	}
}
