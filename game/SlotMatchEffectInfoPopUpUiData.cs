/*
 * Carries the list of action effect infos that the slot match effect pop-up turns into rows, one
 * entry per row, matched by index.
 */
using System.Collections.Generic;
using UnityEngine;

public class SlotMatchEffectInfoPopUpUiData : PopUpUiData
{
	//---------------------------------
	// 変数
	//---------------------------------
	public List< ActionTypeEffectInfo >			_actionTypeEffectInfoList;
	
	//---------------------------------
	// コンストラクタ
	//---------------------------------
	
	public SlotMatchEffectInfoPopUpUiData( List< ActionTypeEffectInfo >	actionTypeEffectInfoList )			
	: base( UiId.PopUpUi_SlotMatchEffectInfo, false )
	{
		_actionTypeEffectInfoList = actionTypeEffectInfoList;
	}
}
