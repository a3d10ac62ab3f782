/*
 * Popup data carrying the home UI controller and the strike battle result to the result popup.
 */
using UnityEngine;

public class StrikeBattleResultUiPopUpData : PopUpUiData
{
	public HomeUiCtrl _homeUiCtrl;
	public DnaPvpBattleResultDataCv _dnaPvpBattleResultDataCv;
	
	public StrikeBattleResultUiPopUpData(UiId uiId, HomeUiCtrl homeUiCtrl, DnaPvpBattleResultDataCv dnaPvpBattleResultDataCv) : base (uiId, false)
	{
		_homeUiCtrl = homeUiCtrl;
		_dnaPvpBattleResultDataCv = dnaPvpBattleResultDataCv;
	}
}
