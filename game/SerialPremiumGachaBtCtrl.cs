/*
 * Handles the serial premium gacha button for box gacha 1. A click opens a popup with view cards,
 * box reset, confirm and cancel buttons, except during the tutorial, where it confirms at once.
 * Box reset asks for confirmation only when IsBoxGachaReset(1) is true and otherwise shows a
 * warning with just a cancel button. A confirmed reset sends the request; on the response it shows
 * a success message and refreshes the gacha UI through _premiumGachaUiCtrl.
 */
using System.Collections.Generic;

public class SerialPremiumGachaBtCtrl : UiCtrl
{
	public PremiumGachaUiCtrl	 _premiumGachaUiCtrl;
	
	// UI クリック反応ハンドラ
	private void OnClick()
	{
		List<BtData> btDataList = new List<BtData>();
		btDataList.Add(new BtData( "view_aquireable_card", HandleClickViewCardBtCb, true ) );
		btDataList.Add(new BtData( "gacha_box_reset", HandleClickBoxResetBtCb, true ) );
		btDataList.Add(new BtData( "confirm", HandleClickConfirmBtCb, true ) );
		btDataList.Add(new BtData( "cancel", HandleClickCancelBtCb, true ) );
		
		BoxGachaPopUpUiData boxGachaPopUpUiData = new BoxGachaPopUpUiData(UiId.PopUpUi_BoxGachaPopUpUi,1,btDataList);
		bool isDoingTutorial = ClCvCommonInterface._sceneEvtUiCtrl.IsDoingTutorial();
		// The tutorial skips the popup and its sound and goes straight to the confirm path.
		if(isDoingTutorial)
		{
			HandleClickConfirmBtCb();
		}
		else
		{
			ClientViewConst._soundMgrCtrl.PlayEffectSound(SystemSeType.system_new_popup);
			CvEventMgr.SendActivateQueuedPopUpUiEvent(new CvEventMgr.ActivateQueuedPopUpUiEventArgs(boxGachaPopUpUiData, null));
		}
	}
	
	public void HandleClickConfirmBtCb()
	{
		ClientViewConst._soundMgrCtrl.PlayEffectSound(SystemSeType.system_present);
		// The false argument is passed unchanged to the gacha controller's serial draw handler.
		_premiumGachaUiCtrl.HandleClickSerialPremiumGachaBt(false);
	}
	
	public void HandleClickCancelBtCb()
	{
	}
	
	public void HandleClickBoxResetBtCb()
	{
		List<BtData> btDataList = new List<BtData>();
		bool isDonatedNecessaryItem = ClCvCommonInterface.Instance._clCtrl.IsBoxGachaReset(1);
		
		if(isDonatedNecessaryItem)
		{
			btDataList.Add(new BtData( "gacha_box_reset", HandleClickBoxResetMgsBtCb, true ) );
			btDataList.Add(new BtData( "cancel", HandleClickCancelBtCb, true ) );
			
			string msgText = CapDbMgr.GetCap(CommonCapId.gacha_box_warring4);
			MsgPopUpUiData data = new MsgPopUpUiData(UiId.PopUpUi_Msg, msgText, btDataList, MsgPopUpUiType.CloseByTouch);
			CvEventMgr.SendActivateQueuedPopUpUiEvent(new CvEventMgr.ActivateQueuedPopUpUiEventArgs(data, null));
		}
		else
		{
			btDataList.Add(new BtData( "cancel", HandleClickCancelBtCb, true ) );
			string msgText = CapDbMgr.GetCap(CommonCapId.gacha_box_warring1);
			MsgPopUpUiData data = new MsgPopUpUiData(UiId.PopUpUi_Msg, msgText, btDataList, MsgPopUpUiType.CloseByTouch);
			CvEventMgr.SendActivateQueuedPopUpUiEvent(new CvEventMgr.ActivateQueuedPopUpUiEventArgs(data, null));
		}
		// The popup sound plays in both branches.
		ClientViewConst._soundMgrCtrl.PlayEffectSound(SystemSeType.system_new_popup);
	}
	
	public void HandleClickViewCardBtCb()
	{
		Entity.GachaBoxInfo gachaBoxInfo = ClCvCommonInterface.Instance._clCtrl.GetGachaBoxInfo(1);
		GameWebLauncher.Instance.OpenWeb(gachaBoxInfo.cardReviewWebUrl, false);
	}
	
	public void HandleClickBoxResetMgsBtCb()
	{
		// The reset request names box 1, matching the check in HandleClickBoxResetBtCb, and
		// HandResBoxGachaResetEvent runs on the response.
		ClCvEventMgr.SendReqBoxGachaResetEvent(HandResBoxGachaResetEvent, new ClCvEventMgr.ReqBoxGachaResetEventArgs(1));
	}

	private void HandResBoxGachaResetEvent( System.EventArgs eventArgs)
	{
		ClientViewFunc.ActivateMsgPopUpUi(CapDbMgr.GetCap(CommonCapId.gacha_box_reset_success), MsgPopUpUiType.CloseByTouch);
		_premiumGachaUiCtrl.UpdatePremiumGachaUi();
	}
}
