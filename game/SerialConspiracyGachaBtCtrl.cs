/*
 * Serial conspiracy gacha button. A click asks ConspiracyGachaUiCtrl whether a serial draw is
 * allowed and, only if so, opens a queued confirm popup; confirming plays a sound and passes the
 * draw back to that controller.
 */
using System.Collections.Generic;
using UnityEngine;

public  class SerialConspiracyGachaBtCtrl : MonoBehaviour
{
	public ConspiracyGachaUiCtrl _conspiracyGachaUiCtrl;
	
	private void OnClick()
	{
		bool ret = _conspiracyGachaUiCtrl.CheckEnableSerialConspiracyGacha();
		// When the draw is not allowed, the click does nothing: no popup and no sound.
		if (ret)
		{
			// 連ガチャを引きます。宜しいですか？
			var btDataList = new List<BtData>();
			btDataList.Add(new BtData("confirm", HandleClickConfirmBtCb));
			btDataList.Add(new BtData("cancel", HandleClickCancelBtCb));
			var msg = CapDbMgr.GetCap("comfirm_gacha");
			var popUpInitData = new MsgPopUpUiData(UiId.PopUpUi_Msg, msg, btDataList);
			ClientViewConst._soundMgrCtrl.PlayEffectSound("system_new_popup");
			CvEventMgr.SendActivateQueuedPopUpUiEvent(new CvEventMgr.ActivateQueuedPopUpUiEventArgs(popUpInitData));
		}
	}
	
	public void HandleClickConfirmBtCb()
	{
		ClientViewConst._soundMgrCtrl.PlayEffectSound("system_present");
		_conspiracyGachaUiCtrl.HandleClickSerialConspiracyGachaBt();
	}
	
	public void HandleClickCancelBtCb()
	{
	}
}
