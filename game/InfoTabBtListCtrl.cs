using UnityEngine;
/// <summary>
/// Each tab button passes a fixed index to the edit deck screen: 0 deck info, 1 deck buff info, 2
/// action buff info.
/// </summary>
public class InfoTabBtListCtrl : UiCtrl
{ // class start

	public EditDeckUiCtrl _EditDeckUiCtrl;
	
	public void HandleClickDeckInfoTabBt()
	{ // method start
		
		_EditDeckUiCtrl.HandleClickTabBt( 0 );
		
		ClientViewConst._soundMgrCtrl.PlayEffectSound( "system_radiobutton" );
		
	} // method end
	
	public void HandleClickDeckBuffInfoTabBt()
	{ // method start

		_EditDeckUiCtrl.HandleClickTabBt( 1 );
		
		ClientViewConst._soundMgrCtrl.PlayEffectSound( "system_radiobutton" );
		
	} // method end

	public void HandleClickActionBuffInfoTabBt()
	{ // method start
		
		_EditDeckUiCtrl.HandleClickTabBt( 2 );
		
		ClientViewConst._soundMgrCtrl.PlayEffectSound( "system_radiobutton" );
		
	} // method end

} // class end
