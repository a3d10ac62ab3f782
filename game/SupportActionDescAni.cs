
/// <summary>
/// Checks whether the support attack has the friends its slot pattern needs; if so, it ends at once
/// with nothing shown. Otherwise it shows the "not_enough_friend" popup and plays the
/// "ShowSpecialActionName" effect. It then ends on Stop, or when a Destroy event arrives and the
/// checker reports all effects at StartNext.
/// </summary>
public class SupportActionDescAni : Ani
{
	private KaizinCardDeckUiCtrl _kaizinCardDeckUiCtrl;
	
	private AttackActionCvData _attackActionCvData;
	
	private SfxContainer _sfxContainer;
	
	public SupportActionDescAni( KaizinCardDeckUiCtrl deckUiCtrl, AttackActionCvData attackActionCvData )
		:base( AniType.Normal )
	{
		_kaizinCardDeckUiCtrl = deckUiCtrl;
		_attackActionCvData = attackActionCvData;
	}
	
	public override void Start( CallbackType endCb )
	{
		base.Start( endCb );
		
		var action = _attackActionCvData._action as AttackAction;
		// The action must be a SupportAction, since its friend attack list is read below without a
		// null check.
		var supportAction = action as SupportAction;
		
		string desc = null;
		
		bool isTwoSupportAttackEnoughFriend = IsTwoSupportAttackEnoughFriend( action._slotMachType, action._slotPatternDbId, supportAction._friendAttackActionList.Count );
		
		bool isThreeSupportAttackEnoughFriend = IsThreeSupportAttackEnoughFriend( action._slotMachType, action._slotPatternDbId, supportAction._friendAttackActionList.Count );
		
		// Only an exact count passes: TwoNormalAttack needs one friend and ThreeNormalAttack needs
		// two, so ThreeNormalAttack with one friend shows the popup. Any machine type other than
		// TacticsMach always shows it.
		if( isTwoSupportAttackEnoughFriend || isThreeSupportAttackEnoughFriend ){
			End();
		} else {
			desc = CapDbMgr.GetCap( "not_enough_friend" );
			_kaizinCardDeckUiCtrl._BattleUiCtrl._simpleMsgPopUpUiCtrl.ActivateAndUpdateUi( desc );
			
			// Unlike the other description animations, no object is bound to a slot of this
			// effect.
			_sfxContainer = SfxManager.instance.LoadSfxBySfxId( "ShowSpecialActionName", SfxEventCb );
		}
	}
	
	private bool IsTwoSupportAttackEnoughFriend( SlotMachType slotMachType, int slotPatternDbId, int friendCount )
	{
		bool result = false;
		
		if( slotMachType == SlotMachType.TacticsMach )
		{
			var slotPattern = TacticsMachSlotPatternDbMgr.GetTmSlotPattern( slotPatternDbId );
			result = ( slotPattern == TacticsMachSlotPattern.TwoNormalAttack && friendCount == 1 );
		}
		
		return result;
	}
	
	private bool IsThreeSupportAttackEnoughFriend( SlotMachType slotMachType, int slotPatternDbId, int friendCount )
	{
		bool result = false;
		
		if( slotMachType == SlotMachType.TacticsMach )
		{
			var slotPattern = TacticsMachSlotPatternDbMgr.GetTmSlotPattern( slotPatternDbId );
			result = ( slotPattern == TacticsMachSlotPattern.ThreeNormalAttack && friendCount == 2 );
		}
		
		return result;
	}
	
	public override void Stop()
	{
		if( _sfxContainer != null ){
			SfxManager.instance.UnloadSfx( _sfxContainer );
			_sfxContainer = null;
		}
		
		// The popup is deactivated here even when Start ended without showing it.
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
}
