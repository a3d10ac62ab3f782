/*
 * Builds the setup pop-up data with the setup pop-up UI id and false.
 */
using UnityEngine;

public class SetupPopUpUiData : PopUpUiData
{
	//---------------------------------
	// コンストラクタ
	//---------------------------------	
	public SetupPopUpUiData()			
	:base( UiId.PopUpUi_SetupPopUpUi, false )
	{
	}
}
