
/// <summary>
/// Shows a popup describing the attack's slot pattern, plays the "ShowSpecialActionName" effect
/// bound to the popup and starts the deck's intro card animation. The popup is hidden and the
/// animation ends on Stop. It also ends when a Destroy event arrives and the checker reports all
/// effects at StartNext.
/// </summary>
public class SlotPatternDescAni : Ani
{
	private KaizinCardDeckUiCtrl _kaizinCardDeckUiCtrl;
	
	private AttackActionCvData _attackActionCvData;
	
	private SfxContainer _sfxContainer;
	
	public SlotPatternDescAni( KaizinCardDeckUiCtrl deckUiCtrl, AttackActionCvData attackActionCvData )
		:base( AniType.Normal )
	{
		_kaizinCardDeckUiCtrl = deckUiCtrl;
		_attackActionCvData = attackActionCvData;
	}
	
	public override void Start( CallbackType endCb )
	{
		base.Start( endCb );
		
		var action = _attackActionCvData._action as AttackAction;
		
		string desc = null;
		
		// All-out attacks use one fixed caption; other actions take the caption ID from the
		// pattern table.
		if( action._actionType == ActionType.AllOutAttack ){
			desc = CapDbMgr.GetCap( "all_out_attack" );
		} else {
			var descCapId = GetDescCapId( action._slotMachType, action._slotPatternDbId );
			// For special actions, the buff ratio is formatted as a percent string and passed to
			// GetCap as an argument to fill the caption.
			if( action._actionType == ActionType.Special ){
				var special = action as SpecialAction;
				var percentStr = SkillActionFunc.GetPercentStr( special._buffRatio );
				desc = CapDbMgr.GetCap( descCapId, percentStr );
			} else {
				desc = CapDbMgr.GetCap( descCapId );
			}
		}
		
		_kaizinCardDeckUiCtrl._BattleUiCtrl._simpleMsgPopUpUiCtrl.ActivateAndUpdateUi( desc );
		
		_sfxContainer = SfxManager.instance.LoadSfxBySfxId( "ShowSpecialActionName", SfxEventCb );
		_sfxContainer.SetGameObjectSlot( "card get", _kaizinCardDeckUiCtrl._BattleUiCtrl._simpleMsgPopUpUiCtrl.gameObject );
		
		// Started right after the popup and effect, without waiting for either.
		_kaizinCardDeckUiCtrl.StartIntroCardAni( action );
	}
	
	public override void Stop()
	{
		if( _sfxContainer != null ){
			SfxManager.instance.UnloadSfx( _sfxContainer );
			_sfxContainer = null;
		}
		
		_kaizinCardDeckUiCtrl._BattleUiCtrl._simpleMsgPopUpUiCtrl.Deactivate();
		_sfxEventChecker.Reset();
		
		End();
	}
	
	protected override void HandleSfxEvent( SfxContainer cont, SfxEventType eventType, string slotName )
	{
		// 終了を判定したいものが複数ある場合はチェッカーを使うこと
		_sfxEventChecker.UpdateSfxEventType( cont.GetInstanceID(), eventType );

		switch( eventType ){
		case SfxEventType.Destroy: // 複数判定したい場合はこのケースは意味なし
			if( _sfxEventChecker.IsAllStartNextSfxEventType() ){
				_kaizinCardDeckUiCtrl._BattleUiCtrl._simpleMsgPopUpUiCtrl.Deactivate();
				End();
			}
			break;
		}
	}
	
	private string GetDescCapId( SlotMachType slotMachType, int slotPatternDbId )
	{
		string sfxId = null;
		
		if( slotMachType == SlotMachType.TacticsMach )
		{
			var data = TacticsMachSlotPatternDbMgr.Instance.GetTmSlotPatternDataDb( slotPatternDbId );
			sfxId = data.descCapId;
		}
		return sfxId;
	}
}
