
/// <summary>
/// Shows the skill value in the skill's colour on the acting card, or on every active card, and
/// hides them all when the last effect is destroyed.
/// </summary>
public class VariationInAtkSkillActionAni : ActionAni
{
	private SkillActionCvData _actionCvData;
	/// <summary>
	/// Counts started effects whose Destroy event has not yet arrived; it is reset in Start.
	/// </summary>
	private int _runningSfxNum;

	public VariationInAtkSkillActionAni( KaizinCardDeckUiCtrl kaizinCardDeckUiCtrl, SkillActionCvData actionCvData )
		:base( kaizinCardDeckUiCtrl )
	{
		_actionCvData = actionCvData;
	}
	
	public override void Start( CallbackType endCb )
	{
		base.Start( endCb );
		_runningSfxNum = 0;
		
		var action = _actionCvData._action as SkillAction;
		
		// The skill's database row supplies the colour of the displayed value.
		var kaizinSkillDb = KaizinSkillDbMgr.Instance.GetKaizinSkillDb( action._skillDbId );
		
		var color = ClientViewFunc.GetColor( kaizinSkillDb._effectNumColor );
		
		// MySelf shows the value only on the card at the action's battle slot; any other target
		// shows it on every active card.
		if( action._target == Skill.ApplyTarget.MySelf ){
			var kaizinCardUiCtrl = _kaizinCardDeckUiCtrl._KaizinCardUiCtrlList[action._battleSlotIndex];
			
			int sfxInsId = 0;
			kaizinCardUiCtrl._skillEffectDispUiCtrl.ActivateAndUpdateUi( action._value, color );
			kaizinCardUiCtrl.StartSkillEffectDispUiAction( SfxEventCb, ref sfxInsId );
			// The instance ID passed back through sfxInsId is recorded as started in the checker.
			_sfxEventChecker.UpdateSfxEventType( sfxInsId, SfxEventType.Start );
			_runningSfxNum++;
		} else {
			foreach( var kaizinCardUiCtrl in _kaizinCardDeckUiCtrl._KaizinCardUiCtrlList ){
				if( kaizinCardUiCtrl.IsActive() ){
					int sfxInsId = 0;
					kaizinCardUiCtrl._skillEffectDispUiCtrl.ActivateAndUpdateUi( action._value, color );
					kaizinCardUiCtrl.StartSkillEffectDispUiAction( SfxEventCb, ref sfxInsId );
					_sfxEventChecker.UpdateSfxEventType( sfxInsId, SfxEventType.Start );
					_runningSfxNum++;
				}
			}
		}
	}
	
	public override void Stop()
	{
		ProcStop();
	}
	
	/// <summary>
	/// Shared by Stop and the last Destroy; it hides the value on active cards only, then ends.
	/// </summary>
	private void ProcStop()
	{
		foreach( var kaizinCardUiCtrl in _kaizinCardDeckUiCtrl._KaizinCardUiCtrlList ){
			if( kaizinCardUiCtrl.IsActive() ){
				kaizinCardUiCtrl._skillEffectDispUiCtrl.Deactivate();
			}
		}

		End();
	}
	
	protected override void HandleSfxEvent( SfxContainer cont, SfxEventType eventType, string slotName )
	{
		_sfxEventChecker.UpdateSfxEventType( cont.GetInstanceID(), eventType );
		
		switch( eventType ){
		// Only the last running effect's Destroy ends the animation.
		case SfxEventType.Destroy:
			// With three active cards the count starts at 3, and the third Destroy brings it to 0
			// and calls ProcStop.
			_runningSfxNum--;
			if( _runningSfxNum == 0 ){
				ProcStop();
			}
			break;
		}
	}
}
