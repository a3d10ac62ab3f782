
/// <summary>
/// Plays the "SpecialAtt" effect across the acting deck's three cards. Once the checker reports all
/// effects at Hit, the whole attack is applied to the target deck. Once all of them reach
/// StartNext, the animation ends.
/// </summary>
public class SpecialActionAni : ActionAni
{
	private AttackActionCvData _attackActionCvData;

	public SpecialActionAni( KaizinCardDeckUiCtrl kaizinCardDeckUiCtrl, AttackActionCvData attackActionCvData )
		:base( kaizinCardDeckUiCtrl )
	{
		_attackActionCvData = attackActionCvData;
	}
	
	public override void Start( CallbackType endCb )
	{
		base.Start( endCb );
		
		var sfx = SfxManager.instance.LoadSfxBySfxId( "SpecialAtt", SfxEventCb );
		
		// Cards 0, 1 and 2 are used without a length check, so the deck must hold three card
		// controls.
		var objLeft = _kaizinCardDeckUiCtrl._KaizinCardUiCtrlList[0].gameObject;
		var objCenter = _kaizinCardDeckUiCtrl._KaizinCardUiCtrlList[1].gameObject;
		var objRight = _kaizinCardDeckUiCtrl._KaizinCardUiCtrlList[2].gameObject;
		// 左端のカード 
		sfx.SetGameObjectSlot( "1", objLeft );
		// 真ん中のカード
		sfx.SetGameObjectSlot( "3", objCenter );
		// 右端のカード
		sfx.SetGameObjectSlot( "2", objRight );

		// Recording Start here registers this container with the checker before any of its events
		// arrive.
		_sfxEventChecker.UpdateSfxEventType( sfx.GetInstanceID(), SfxEventType.Start );
	}
	
	public override void Stop()
	{
	}
	
	protected override void HandleSfxEvent( SfxContainer cont, SfxEventType eventType, string slotName )
	{
		// 終了を判定したいものが複数ある場合はチェッカーを使うこと
		_sfxEventChecker.UpdateSfxEventType( cont.GetInstanceID(), eventType );
		
		switch( eventType ){
		case SfxEventType.Hit:
			if( _sfxEventChecker.IsAllHitSfxEventType() ){
				Hit();
			}
			break;
		case SfxEventType.StartNext: // 複数判定したい場合はこのケースは意味なし
			if( _sfxEventChecker.IsAllStartNextSfxEventType() ){
				End();
			}
			break;
		}
	}
	
	private void Hit()
	{
		// The target deck is found from the action's target actor type.
		var kaizinCardDeckUiCtrl = _kaizinCardDeckUiCtrl._BattleUiCtrl.GetKaizinCardDeckUiCtrl( _attackActionCvData._action._targetActorType );
		kaizinCardDeckUiCtrl.HandleAttackAction( _attackActionCvData );
	}
}
