
/// <summary>
/// Plays a two- or three-card search effect for the acting deck and binds its own cards and up to
/// three of the target deck's cards to the effect's slots. On a Hit event it hands every card
/// attack in the search data to the target deck. On StartNext it updates the stolen-coin display
/// and ends. Slot patterns other than TwoSearch and ThreeSearch load no effect here.
/// </summary>
public class SearchActionAni : ActionAni
{
	private SearchActionCvData _searchActionCvData;

	public SearchActionAni( KaizinCardDeckUiCtrl kaizinCardDeckUiCtrl, SearchActionCvData searchActionCvData )
		:base( kaizinCardDeckUiCtrl )
	{
		_searchActionCvData = searchActionCvData;
	}
	
	public override void Start( CallbackType endCb )
	{
		base.Start( endCb );
		
		var action = _searchActionCvData._action as AttackAction;
		
		var slotPattern = TacticsMachSlotPatternDbMgr.GetTmSlotPattern( action._slotPatternDbId );
		if( slotPattern == TacticsMachSlotPattern.TwoSearch ){
			// HandleSfxEvent is passed directly as the effect callback. Own cards 0 and 1 are
			// indexed without a length check, so the acting deck needs at least two card controls.
			var sfx = SfxManager.instance.LoadSfxBySfxId( "search_two", HandleSfxEvent );
			sfx.SetGameObjectSlot( "cc", _kaizinCardDeckUiCtrl._KaizinCardUiCtrlList[0].gameObject );
			sfx.SetGameObjectSlot( "cc2", _kaizinCardDeckUiCtrl._KaizinCardUiCtrlList[1].gameObject );
			
			var targetKaizinCardDeckUiCtrl = _kaizinCardDeckUiCtrl._BattleUiCtrl.GetKaizinCardDeckUiCtrl( _searchActionCvData._action._targetActorType );
			// Target cards are bound only as far as the target deck has them: with two target
			// cards, "cc3" and "cc4" are set and "cc5" stays empty.
			if( targetKaizinCardDeckUiCtrl._KaizinCardUiCtrlList.Length >= 1 ){
				sfx.SetGameObjectSlot( "cc3", targetKaizinCardDeckUiCtrl._KaizinCardUiCtrlList[0].gameObject );
			}
			if( targetKaizinCardDeckUiCtrl._KaizinCardUiCtrlList.Length >= 2 ){
				sfx.SetGameObjectSlot( "cc4", targetKaizinCardDeckUiCtrl._KaizinCardUiCtrlList[1].gameObject );
			}
			if( targetKaizinCardDeckUiCtrl._KaizinCardUiCtrlList.Length >= 3 ){
				sfx.SetGameObjectSlot( "cc5", targetKaizinCardDeckUiCtrl._KaizinCardUiCtrlList[2].gameObject );
			}
		}
		else if( slotPattern == TacticsMachSlotPattern.ThreeSearch ){
			var sfx = SfxManager.instance.LoadSfxBySfxId( "search_three", HandleSfxEvent );
			// This branch indexes own cards 0 to 2, so the acting deck needs three card controls.
			sfx.SetGameObjectSlot( "1", _kaizinCardDeckUiCtrl._KaizinCardUiCtrlList[0].gameObject );
			sfx.SetGameObjectSlot( "2", _kaizinCardDeckUiCtrl._KaizinCardUiCtrlList[1].gameObject );
			sfx.SetGameObjectSlot( "3", _kaizinCardDeckUiCtrl._KaizinCardUiCtrlList[2].gameObject );
			
			var targetKaizinCardDeckUiCtrl = _kaizinCardDeckUiCtrl._BattleUiCtrl.GetKaizinCardDeckUiCtrl( _searchActionCvData._action._targetActorType );
			if( targetKaizinCardDeckUiCtrl._KaizinCardUiCtrlList.Length >= 1 ){
				sfx.SetGameObjectSlot( "4", targetKaizinCardDeckUiCtrl._KaizinCardUiCtrlList[0].gameObject );
			}
			if( targetKaizinCardDeckUiCtrl._KaizinCardUiCtrlList.Length >= 2 ){
				sfx.SetGameObjectSlot( "5", targetKaizinCardDeckUiCtrl._KaizinCardUiCtrlList[1].gameObject );
			}
			if( targetKaizinCardDeckUiCtrl._KaizinCardUiCtrlList.Length >= 3 ){
				sfx.SetGameObjectSlot( "6", targetKaizinCardDeckUiCtrl._KaizinCardUiCtrlList[2].gameObject );
			}
		}
	}

	public override void Stop()
	{
	}

	public override void Update()
	{
		base.Update();
	}
	
	protected override void HandleSfxEvent( SfxContainer cont, SfxEventType eventType, string slotName )
	{
		if( eventType == SfxEventType.Hit ){
			var targetKaizinCardDeckUiCtrl = _kaizinCardDeckUiCtrl._BattleUiCtrl.GetKaizinCardDeckUiCtrl( _searchActionCvData._action._targetActorType );
			// The whole list is passed on every Hit event, not one entry per event.
			foreach( var c in _searchActionCvData._cardAttackActionCvDataList ){
				targetKaizinCardDeckUiCtrl.HandleSearchAction( c );
			}
		}
		else if( eventType == SfxEventType.StartNext ){
			// コイン増やす
			_kaizinCardDeckUiCtrl._BattleUiCtrl.UpdateStealedCoin( _searchActionCvData._curStealedCoin );

			End();
		}
	}
}
