/*
 * Shows a gacha ticket button driven by two content flags on the client logic, kaizin type gacha
 * and event gacha. UpdateUi picks which ticket sprite shows and enables the collider only when at
 * least one flag is set. A click reads the same flags again to choose the gacha screen, or returns
 * home with a message when neither is set.
 */
using UnityEngine;

public class Ticket_NotificationIconUiCtrl : UiCtrl 
{
	public UISprite	_SilverTicketSp;
	public UISprite	_BronzeTicketSp;

	private BoxCollider _buttonCollider;

	public override void Init(IUiInitData initData = null)
	{
		base.Init(initData);

		// The BoxCollider must be on this same object, and Init must run before UpdateUi uses it.
		_buttonCollider = this.gameObject.GetComponent<BoxCollider>();
	}

	public void UpdateUi()
	{
		bool bKaizinTypeGacha = ClCvCommonInterface.Instance._clCtrl._clientLogic._isContentsKaizinTypeGacha;
		bool bEventGacha = ClCvCommonInterface.Instance._clCtrl._clientLogic._isContentsEventGacha;
		bool bEnable	= false;

		// Both flags set shows the bronze ticket, matching the event gacha screen the click opens
		// in that case.
		if (bKaizinTypeGacha == true && bEventGacha == true) {
			NGUITools.SetActive(_SilverTicketSp.gameObject, false);
			NGUITools.SetActive(_BronzeTicketSp.gameObject, true);

			bEnable = true;
		} else if (bKaizinTypeGacha == false && bEventGacha == false) {
			NGUITools.SetActive(_SilverTicketSp.gameObject, false);
			NGUITools.SetActive(_BronzeTicketSp.gameObject, false);

			bEnable = false;
		} else {
			// One flag set: kaizin type gacha alone shows silver, event gacha alone shows bronze.
			if (bKaizinTypeGacha == true) {
				NGUITools.SetActive(_SilverTicketSp.gameObject, true);
				NGUITools.SetActive(_BronzeTicketSp.gameObject, false);

				bEnable = true;
			} else if (bEventGacha == true) {
				NGUITools.SetActive(_BronzeTicketSp.gameObject, true);
				NGUITools.SetActive(_SilverTicketSp.gameObject, false);

				bEnable = true;
			}
		}

		// With neither flag set the collider is off, so the button cannot be clicked.
		_buttonCollider.enabled = bEnable;
	}

	void OnClick()
	{
		ClientViewConst._soundMgrCtrl.OneShotPlay("menu_open");
		MoveGachaUiScene();
	}

	private void MoveGachaUiScene()
	{
		GachaSceneUiData	gachaUiCtrlData	= null;
		bool bKaizinTypeGacha			= ClCvCommonInterface.Instance._clCtrl._clientLogic._isContentsKaizinTypeGacha;
		bool bEventGacha				= ClCvCommonInterface.Instance._clCtrl._clientLogic._isContentsEventGacha;
		// Both flags set opens the event gacha screen inside the gacha scene.
		if (bKaizinTypeGacha == true && bEventGacha == true) {
			gachaUiCtrlData	= new GachaSceneUiData( UiId.Gacha_EventGachaUi, null );
			
			// 가차 씬 Move.
			CvEventMgr.SendMoveUiEvent(this, new CvEventMgr.MoveUiEventArgs(UiId.GachaSceneUi, gachaUiCtrlData, null));
		} else if (bKaizinTypeGacha == false && bEventGacha == false) {
			// Neither flag set moves home and, after the move, queues the expired promotion
			// message.
			CvEventMgr.SendMoveUiEvent(this, new CvEventMgr.MoveUiEventArgs(UiId.HomeUi, null, () => {
				string msg = CapDbMgr.GetCap("expired_promotion_code");
				ClientViewFunc.ActivateQueuedSimpleMsgPopUpUi(msg);}));
		} else {
			// One flag set opens the gacha screen matching that flag.
			if (bKaizinTypeGacha == true) {
				gachaUiCtrlData	= new GachaSceneUiData( UiId.Gacha_KaizinTypeGachaUi, null );	
				
				// 가차 씬 Move.
				CvEventMgr.SendMoveUiEvent(this, new CvEventMgr.MoveUiEventArgs(UiId.GachaSceneUi, gachaUiCtrlData, null));
			} else if (bEventGacha == true) {
				gachaUiCtrlData	= new GachaSceneUiData( UiId.Gacha_EventGachaUi, null );
				
				// 가차 씬 Move.
				CvEventMgr.SendMoveUiEvent(this, new CvEventMgr.MoveUiEventArgs(UiId.GachaSceneUi, gachaUiCtrlData, null));
			}
		}
	}
}
