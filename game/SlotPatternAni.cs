
/// <summary>
/// Plays the slot pattern's effect and voice for an attack, both keyed by the sfx ID from the
/// tactics-machine pattern table. For the ThreeSpecialAttack pattern, each active card among the
/// first three has its portrait, as a transparent material, put into the effect's "kaizin0" to
/// "kaizin2" resource slots. The voice is stopped and the animation ends on StartNext once the
/// checker reports all effects there. Stop unloads the effect instead.
/// </summary>
public class SlotPatternAni : Ani
{
	private KaizinCardDeckUiCtrl _kaizinCardDeckUiCtrl;
	
	private AttackActionCvData _attackActionCvData;
	
	private SfxContainer _sfxContainer;
	
	public SlotPatternAni( KaizinCardDeckUiCtrl deckUiCtrl, AttackActionCvData attackActionCvData )
		:base( AniType.Normal )
	{
		_kaizinCardDeckUiCtrl = deckUiCtrl;
		_attackActionCvData = attackActionCvData;
	}
	
	public override void Start( CallbackType endCb )
	{
		base.Start( endCb );
		
		var action = _attackActionCvData._action as AttackAction;
		
		var sfxId = GetSfxId( action._slotMachType, action._slotPatternDbId );
		_sfxContainer = SfxManager.instance.LoadSfxBySfxId( sfxId, SfxEventCb );
		
		bool isThreeSpecialAttack = false;
		if( action._slotMachType == SlotMachType.TacticsMach )
		{
			var slotPattern = TacticsMachSlotPatternDbMgr.GetTmSlotPattern( action._slotPatternDbId );
			isThreeSpecialAttack = ( slotPattern == TacticsMachSlotPattern.ThreeSpecialAttack );
		}
		
		if( isThreeSpecialAttack ){
			// There is no length check here: this pattern assumes the deck holds at least three
			// card controls.
			for( int i=0; i<3; ++i ){
				var kaizinCardUiCtrl = _kaizinCardDeckUiCtrl._KaizinCardUiCtrlList[i];
				if( kaizinCardUiCtrl.IsActive() ){
					var kaizinCardDbData = KaizinCardDbMgr.Instance.GetKaizinCardDbData( kaizinCardUiCtrl._kaizinCardDbId );
					
					// The portrait path comes from the card's database row, looked up by the
					// card's DB ID.
					var resTex = RbResources.Instance.Load( kaizinCardDbData.portraitPath, typeof(UnityEngine.Texture2D) ,false) as UnityEngine.Texture2D;
					
					UnityEngine.Material materialRes = ClientCommonFunc.CreateTransparentColoresMaterial( resTex );
					
					var slotName = "kaizin" + i.ToString();
					
					_sfxContainer.SetResourceSlot( slotName, materialRes );
				}
			}
		}
		// The same ID names both the effect and the voice clip.
		ClientViewConst._soundMgrCtrl.SfxVoicePlay( sfxId );
	}
	
	public override void Stop()
	{
		if( _sfxContainer != null ){
			SfxManager.instance.UnloadSfx( _sfxContainer );
			_sfxContainer = null;
		}
		_sfxEventChecker.Reset();
		
		End();
	}
	
	protected override void HandleSfxEvent( SfxContainer cont, SfxEventType eventType, string slotName )
	{
		// 終了を判定したいものが複数ある場合はチェッカーを使うこと
		_sfxEventChecker.UpdateSfxEventType( cont.GetInstanceID(), eventType );
		
		switch( eventType ){
		case SfxEventType.StartNext: // 複数判定したい場合はこのケースは意味なし
			if( _sfxEventChecker.IsAllStartNextSfxEventType() ){
				ClientViewConst._soundMgrCtrl._sfxVoiceAudio.Stop();
				End();
			}
			break;
		}
	}
	
	private string GetSfxId( SlotMachType slotMachType, int slotPatternDbId )
	{
		string sfxId = null;
		
		if( slotMachType == SlotMachType.TacticsMach )
		{
			var data = TacticsMachSlotPatternDbMgr.Instance.GetTmSlotPatternDataDb( slotPatternDbId );
			sfxId = data.sfxId;
		}
		return sfxId;
	}
}
