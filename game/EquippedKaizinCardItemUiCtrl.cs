using UnityEngine;
/// <summary>
/// Thumbnail for a card already in the deck; a tap sends this slot's index so the card can be
/// removed.
/// </summary>
public class EquippedKaizinCardItemUiCtrl : KaizinCardLongTouchUiCtrl
{ // class start

	public PrefabSlot _KaizinCardItemUi;

	/// <summary>
	/// Slot position within the deck, fixed at Init and sent with click events.
	/// </summary>
	int _index; // 0 ~ (MaxDeckCardCount - 1)

	public override void Init( IUiInitData initData = null )
	{ // method start
	
		base.Init( initData );

		var data = initData as EquippedKaizinCardItemUiInitData;
		_index = data._index;
		
		_kaizinCardItemUiCtrl = _KaizinCardItemUi._go.GetComponent<KaizinCardInfoThumbUiCtrl>();
		// Must follow the base Init, which may set up the long-touch handling that forwards to
		// LongTouchCtrl_ClickCb.
		_kaizinCardItemUiCtrl.Init( null );
		
	} // method end

	public void ActivateAndUpdateUi( KaizinCardDataCv kaizinCardDataCv )
	{ // method start
	
		Activate();
		UpdateUi( kaizinCardDataCv );
		
	} // method end
	
	public void UpdateUi( KaizinCardDataCv kaizinCardDataCv )
	{ // method start
	
		// Clears the equipped and linked flags on the shared data object before drawing, so the
		// thumbnail shows no equipped markers here.
		kaizinCardDataCv._isEquipped = false;
		kaizinCardDataCv._isLinkedByDeck = false;
		_kaizinCardItemUiCtrl.UpdateUi( kaizinCardDataCv );
		
	} // method end
	
	protected override void OnClick()
	{ // method start
	
		base.OnClick();
		
		ClientViewConst._soundMgrCtrl.PlayEffectSound( "deck_Equipped" );
		
	} // method end
	
	protected override void LongTouchCtrl_ClickCb()
	{ // method start

		CvEventMgr.SendClickEquippedKaizinCardItemUiEvent( _index );
	
	} // method end

} // class end
