using UnityEngine;
/// <summary>
/// Thumbnail for a card outside the deck; a tap sends its list index so it can be equipped.
/// </summary>
public class UnequippedKaizinCardItemUiCtrl : KaizinCardLongTouchUiCtrl
{ // class start

	public PrefabSlot _KaizinCardItemUi;

	int _index;

	public override void Init( IUiInitData initData = null )
	{ // method start
	
		base.Init( initData );

		_kaizinCardItemUiCtrl = _KaizinCardItemUi._go.GetComponent<KaizinCardInfoThumbUiCtrl>();
		// Runs before the init data cast, unlike the equipped version; a wrong init data type
		// throws only after the thumbnail is set up.
		_kaizinCardItemUiCtrl.Init( null );

		var data = initData as UnequippedKaizinCardItemUiInitData;
		_index = data._index;

	} // method end

	public void ActivateAndUpdateUi( KaizinCardDataCv kaizinCardDataCv )
	{ // method start
	
		Activate();
		UpdateUi( kaizinCardDataCv );
		
	} // method end
	
	public void UpdateUi( KaizinCardDataCv kaizinCardDataCv )
	{ // method start
	
		kaizinCardDataCv._isEquipped = false;
		kaizinCardDataCv._isLinkedByDeck = false;
		_kaizinCardItemUiCtrl.UpdateUi( kaizinCardDataCv );
		
		// Keeps the card id for the base class; the equipped slot does not set it.
		_itemId = kaizinCardDataCv._id;
		
	} // method end
	
	protected override void OnClick()
	{ // method start
	
		base.OnClick();
		
		ClientViewConst._soundMgrCtrl.PlayEffectSound( "deck_Unequipped" );
		
	} // method end
	
	protected override void LongTouchCtrl_ClickCb()
	{ // method start

		CvEventMgr.SendClickUnequippedKaizinCardItemUiEvent( _index );
	
	} // method end
	
} // class end
