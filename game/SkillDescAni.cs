
/// <summary>
/// Shows the skill's name in the message box on the card at the action's battle slot and plays the
/// "ShowSpecialActionName" effect bound to that box. The box is hidden and the animation ends on
/// Stop. It also ends when a Destroy event arrives and the checker's IsAllStartNextSfxEventType
/// returns true.
/// </summary>
public class SkillDescAni : Ani
{
	private KaizinCardDeckUiCtrl _kaizinCardDeckUiCtrl;
	private SkillActionCvData _actionCvData;
	
	private SfxContainer _sfxContainer;
	
	public SkillDescAni( KaizinCardDeckUiCtrl deckUiCtrl, SkillActionCvData actionCvData )
		:base( AniType.Normal )
	{
		_kaizinCardDeckUiCtrl = deckUiCtrl;
		_actionCvData = actionCvData;
	}
	
	public override void Start( CallbackType endCb )
	{
		base.Start( endCb );
		
		var action = _actionCvData._action as SkillAction;
		
		var desc = CapDbMgr.GetCap( action._nameCapId );
		
		var kaizinCardUiCtrl = _kaizinCardDeckUiCtrl._KaizinCardUiCtrlList[action._battleSlotIndex];
		kaizinCardUiCtrl._skillNameMsgUiCtrl.ActivateAndUpdateUi( desc );
		
		_sfxContainer = SfxManager.instance.LoadSfxBySfxId( "ShowSpecialActionName", SfxEventCb );
		_sfxContainer.SetGameObjectSlot( "card get", kaizinCardUiCtrl._skillNameMsgUiCtrl.gameObject );
	}
	
	public override void Stop()
	{
		// Clearing the field after unloading means a second Stop finds null and does not unload
		// the container again.
		if( _sfxContainer != null ){
			SfxManager.instance.UnloadSfx( _sfxContainer );
			_sfxContainer = null;
		}
		
		ProcStop();
		_sfxEventChecker.Reset();
		
		End();
	}
	
	/// <summary>
	/// Shared by Stop and the Destroy path, so the name box is hidden whichever way the animation
	/// finishes.
	/// </summary>
	private void ProcStop()
	{
		var action = _actionCvData._action as SkillAction;
		
		var kaizinCardUiCtrl = _kaizinCardDeckUiCtrl._KaizinCardUiCtrlList[action._battleSlotIndex];
		kaizinCardUiCtrl._skillNameMsgUiCtrl.Deactivate();
	}
	
	protected override void HandleSfxEvent( SfxContainer cont, SfxEventType eventType, string slotName )
	{
		// 終了を判定したいものが複数ある場合はチェッカーを使うこと
		_sfxEventChecker.UpdateSfxEventType( cont.GetInstanceID(), eventType );
		
		switch( eventType ){
		case SfxEventType.Destroy: // 複数判定したい場合はこのケースは意味なし
			if( _sfxEventChecker.IsAllStartNextSfxEventType() ){
				ProcStop();
				End();
			}
			break;
		}
	}
}
