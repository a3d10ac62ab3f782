/*
 * Each tab button forwards its kaizin type to the list controller when clicked. The list
 * controller stores it as the selection and relays it by Unity SendMessage to the _eventHandler
 * object.
 */
using UnityEngine;

public class KaizinTypeTabBtListCtrl : UiCtrl {

	public GameObject _eventHandler = null;

	private KaizinType _selectedKaizinType;
	
	public void ActivateAndUpdateUi() {
		Activate();
		// Each activation resets the selection to None.
		_selectedKaizinType = KaizinType.None;
	}

	public KaizinType GetSelectedKaizinType(){
		return _selectedKaizinType;
	}
	
	public void HandleClickKaizinTypeTabBtEvent(KaizinType kaizinType) {
		_selectedKaizinType = kaizinType;
		// SendMessage calls a method named HandleClickKaizinTypeTabBtEvent on the components of
		// _eventHandler, passing the type.
		_eventHandler.SendMessage("HandleClickKaizinTypeTabBtEvent", kaizinType);
	}
}

public class KaizinTypeTabBtCtrl : UiCtrl {

	public KaizinTypeTabBtListCtrl _tabBtListCtrl = null;
	public KaizinType _kaizinType;
	
	public void OnClick() {
		_tabBtListCtrl.HandleClickKaizinTypeTabBtEvent(_kaizinType);
	}
}
