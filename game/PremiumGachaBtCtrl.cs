/*
 * Handles the premium gacha button. A click opens a queued box gacha popup whose buttons let the
 * player view obtainable cards in a web page, reset the gacha box, confirm a draw or cancel.
 * Confirming plays a sound and passes the draw to the linked PremiumGachaUiCtrl, which sends the
 * request. A reset first checks the client state and asks again in a message popup. It then sends
 * a reset request, and the response shows a success message and has the premium UI rebuild its
 * labels.
 */
using System;
using System.Collections.Generic;

public class PremiumGachaBtCtrl : UiCtrl
{
	public PremiumGachaUiCtrl _premiumGachaUiCtrl;

	private void OnClick()
	{
		var btDataList = new List<BtData>(); 
		btDataList.Add(new BtData("view_aquireable_card",HandleClickViewCardBtCb));
		btDataList.Add(new BtData("gacha_box_reset", HandleClickBoxResetBtCb));
		btDataList.Add(new BtData("confirm", HandleClickConfirmBtCb));
		btDataList.Add(new BtData("cancel", HandleClickCancelBtCb));
        
		var initData = new BoxGachaPopUpUiData(UiId.PopUpUi_BoxGachaPopUpUi, 1, btDataList);
		// During a tutorial no popup appears and the confirm handler runs directly, without the
		// popup sound.
		var tutorialFlag = ClCvCommonInterface._sceneEvtUiCtrl.IsDoingTutorial();
		if(tutorialFlag)
		{
			HandleClickConfirmBtCb();
		}
		else
		{
			ClientViewConst._soundMgrCtrl.PlayEffectSound("system_new_popup");
			CvEventMgr.SendActivateQueuedPopUpUiEvent(new CvEventMgr.ActivateQueuedPopUpUiEventArgs(initData));
		}
	}
	
	public void HandleClickConfirmBtCb()
	{
		ClientViewConst._soundMgrCtrl.PlayEffectSound("system_present");
		_premiumGachaUiCtrl.HandleClickPremiumGachaBt();
	}
	
	/// <summary>
	/// Does nothing; it is the cancel callback in every popup this class opens.
	/// </summary>
	public void HandleClickCancelBtCb()
	{
	}
	
	// カード情報の閲覧
	public void HandleClickViewCardBtCb()
	{
		
		Entity.GachaBoxInfo gachaBoxInfo = ClCvCommonInterface.Instance._clCtrl.GetGachaBoxInfo(1);
		GameWebLauncher.Instance.OpenWeb(gachaBoxInfo.cardReviewWebUrl);
	}
	
	// ガチャボックスのリセットボタン処理
	public void HandleClickBoxResetBtCb()
	{
		var btDataList = new List<BtData>();
		bool isBoxGachaReset = ClCvCommonInterface.Instance._clCtrl.IsBoxGachaReset(1);
		// True opens a confirm popup whose reset button sends the request. False shows a popup
		// with only a cancel button, so no request can be sent from it.
		if(isBoxGachaReset)
		{
			btDataList.Add(new BtData("gacha_box_reset", HandleClickBoxResetMgsBtCb));
			btDataList.Add(new BtData("cancel", HandleClickCancelBtCb));

			var msg = CapDbMgr.GetCap("gacha_box_warring4");
			var popUpInitData = new MsgPopUpUiData(UiId.PopUpUi_Msg, msg, btDataList);
			CvEventMgr.SendActivateQueuedPopUpUiEvent(new CvEventMgr.ActivateQueuedPopUpUiEventArgs(popUpInitData));
		}
		else
		{
			btDataList.Add(new BtData("cancel", HandleClickCancelBtCb));
			var msg = CapDbMgr.GetCap("gacha_box_warring1");				// すでにリセットしています
			var popUpInitData = new MsgPopUpUiData(UiId.PopUpUi_Msg, msg, btDataList);
			CvEventMgr.SendActivateQueuedPopUpUiEvent(new CvEventMgr.ActivateQueuedPopUpUiEventArgs(popUpInitData));
		}
		// The popup sound plays after either branch.
		ClientViewConst._soundMgrCtrl.PlayEffectSound("system_new_popup");
	}
	
	public void HandleClickBoxResetMgsBtCb()
	{
		ClCvEventMgr.SendReqBoxGachaResetEvent(HandResBoxGachaResetEvent, new ClCvEventMgr.ReqBoxGachaResetEventArgs(1));
	}
	
	/// <summary>
	/// Shows the success message without reading eventArgs, then rebuilds the premium gacha button
	/// labels and asset bar.
	/// </summary>
	private void HandResBoxGachaResetEvent(EventArgs eventArgs)
	{
		ClientViewFunc.ActivateMsgPopUpUi(CapDbMgr.GetCap("gacha_box_reset_success"), MsgPopUpUiType.CloseByTouch, null);
		_premiumGachaUiCtrl.UpdatePremiumGachaUi();
	}
}
