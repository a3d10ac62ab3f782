
/// <summary>
/// Switches the deck to the card set named by the attack action, redraws the cards from that set
/// and updates the set number. It also plays an appear effect chosen by whether the deck belongs to
/// the user or the opponent. The animation ends when HandleSfxEvent receives StartNext.
/// </summary>
public class ReplaceActionAni : ActionAni
{
	public ReplaceActionAni( KaizinCardDeckUiCtrl kaizinCardDeckUiCtrl )
		:base( kaizinCardDeckUiCtrl )
	{
	}
	
	public override void Start( CallbackType endCb )
	{
		base.Start( endCb );
		
		var action = _kaizinCardDeckUiCtrl._actionCvData._action as AttackAction;
		
		// カードセットデータを差し替える
		_kaizinCardDeckUiCtrl._battleKaizinCardDeckData
			.SetCurKaizinCardSetIndex( action._nextBattleKaizinCardSetIndex );

		// 差し替えたカードセットで表示を更新する
		_kaizinCardDeckUiCtrl.UpdateBattleKaizinCardSetUi
			( _kaizinCardDeckUiCtrl._battleKaizinCardDeckData.GetCurKaizinCardSetCvData() );

		// SFX
		string sfxKey = null;
		if( _kaizinCardDeckUiCtrl._actorType == ActorType.User ){
			sfxKey = "user_appear";
		} else {
			sfxKey = "opponent_appear";
		}
		var sfx = SfxManager.instance.LoadSfxBySfxId( sfxKey, SfxEventCb );

		// アイコン貼り付け
		for( int i=0; i<3; ++i ){
			// Binds no more slots than the list holds: with two card controls only "kaizin0" and
			// "kaizin1" are bound.
			if( i < _kaizinCardDeckUiCtrl._KaizinCardUiCtrlList.Length ){
				var kaizinCardUiCtrl = _kaizinCardDeckUiCtrl._KaizinCardUiCtrlList[i];
				if( kaizinCardUiCtrl.IsActive() ){
					var slotName = "kaizin"+i;

					if( kaizinCardUiCtrl.gameObject.GetComponent<UserKaizinCardUiCtrl>() != null ){

						var t = kaizinCardUiCtrl.gameObject.GetComponent<UserKaizinCardUiCtrl>();
						t._KaizinCardThumbUiPs._go.GetComponent<KaizinCardThumbUiCtrl>().UpdateColor( new UnityEngine.Color(1.0f, 1.0f, 1.0f, 1.0f)  );
					}
					sfx.SetGameObjectSlot( slotName, kaizinCardUiCtrl.gameObject );
				}
			}
		}
		// The displayed set number is 1-based, so index 0 shows as 1.
		var nextKaizinCardSetNo = action._nextBattleKaizinCardSetIndex + 1;
		_kaizinCardDeckUiCtrl.UpdateKaizinCardSetNoUi( nextKaizinCardSetNo );
	}

	public override void Stop()
	{
	}
	
	protected override void HandleSfxEvent( SfxContainer cont, SfxEventType eventType, string slotName )
	{
		switch( eventType ){
		case SfxEventType.StartNext:
			End();
			break;
		}
	}
}
