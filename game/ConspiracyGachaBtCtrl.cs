/*
 * Clicking this button queues a message popup asking the player to confirm the gacha draw. The
 * popup's confirm callback plays a sound and hands the draw to the linked gacha UI controller, and
 * its cancel callback does nothing.
 */
using System.Collections.Generic;
using UnityEngine;
public class ConspiracyGachaBtCtrl : UiCtrl
{ // class start

	public ConspiracyGachaUiCtrl _conspiracyGachaUiCtrl;
	
	private void OnClick()
	{ // method start

		var btDataList = new List<BtData>();
		btDataList.Add( new BtData( "confirm", HandleClickConfirmBtCb ) );
		btDataList.Add( new BtData( "cancel", HandleClickCancelBtCb ) );
		
		var msg = CapDbMgr.GetCap( "comfirm_gacha" );
		var msgPopUpUiData = new MsgPopUpUiData( UiId.PopUpUi_Msg, msg, btDataList, MsgPopUpUiType.CloseByTouch );
		ClientViewConst._soundMgrCtrl.PlayEffectSound( "system_new_popup" );
		// The popup is sent as an event rather than opened directly, so it is shown by whatever
		// handles queued popups.
		CvEventMgr.SendActivateQueuedPopUpUiEvent( new CvEventMgr.ActivateQueuedPopUpUiEventArgs( msgPopUpUiData ) );
		
	} // method end
    
    public void HandleClickConfirmBtCb()
    { // method start
        
		ClientViewConst._soundMgrCtrl.PlayEffectSound( "system_present" );
        // _conspiracyGachaUiCtrl must be assigned before confirm is pressed, or this call throws a
        // NullReferenceException.
        _conspiracyGachaUiCtrl.HandleClickConspiracyGachaBt();
       
    } // method end

    public void HandleClickCancelBtCb()
    { // method start
       
    } // method end

} // class end
