/*
 * Drives the auto control buttons. A start request first checks whether auto control is allowed,
 * then either queues a confirm popup or shows the notice with the current level. Confirming sends
 * the activate request event and switches the button UI at once, without waiting for any reply,
 * while StopAutoControl only switches the UI back. Scene activation and slot machine activation
 * call in from outside to keep these states in step.
 */
using UnityEngine;

/// <summary>
/// 自動操縦UIを制御する
/// </summary>
public class AutoControlUiCtrl : UiCtrl
{
	public StartAutoControlBtCtrl _startAutoControlBtCtrl;
	public GameObject _stopAutoControlBt;
	public GameObject _touchGuard;

	public AutoControlNoticeUiCtrl _AutoControlNoticeUiCtrl;


	//============================================================
	// 自動操縦の開始/終了操作
	//============================================================
	public void HandleActivateSceneUi(bool isAutoControl)
	{
		// When the scene comes back with auto control already on, the confirm path runs again, so
		// the activate request is sent again along with the UI switch.
		if(isAutoControl)
		{
			ConfirmStartAutoControl();
		}
		else
		{
			StopAutoControl();
		}
		
		// 自動操縦できない表示は消し
		_AutoControlNoticeUiCtrl.Deactivate(); 
	}


	//============================================================
	// マシンがActive状態にあるかによって,自動操縦のASレバー操作を制御
	//============================================================
	public void HandleSlotMachActivate(bool isActivated)
	{
		if(isActivated)
		{
			_startAutoControlBtCtrl.Enable();
		}
		else
		{
			_startAutoControlBtCtrl.Disable();
		}
	}


	/// <summary>
	/// 自動操縦開始を試みる
	/// </summary>
	public void StartAutoControl()
	{
		bool canAutoControl = ClCvCommonInterface.Instance._clCtrl.CanUseAutoControl();
		if(canAutoControl == true)
		{
			//確認ダイアログの表示
			System.Collections.Generic.List<BtData> btDataList = new System.Collections.Generic.List<BtData>();
			// Only the confirm button carries a callback; cancel has none here.
			btDataList.Add(new BtData("confirm", ConfirmStartAutoControl));
			btDataList.Add(new BtData("cancel"));

			string str = CapDbMgr.GetCap("confirm_start_auto_control");
			PopUpUiData popUpUiData = new MsgPopUpUiData(UiId.PopUpUi_Msg, str, btDataList, MsgPopUpUiType.CloseByTouch);

			CvEventMgr.SendActivateQueuedPopUpUiEvent(new CvEventMgr.ActivateQueuedPopUpUiEventArgs(popUpUiData));

		}
		else
		{
			// できない場合の表示出す
			int autoControlLv = ClCvCommonInterface.Instance._clCtrl.GetAutoControlLv();
			_AutoControlNoticeUiCtrl.ActivateAndUpdateUi(autoControlLv);
		}
	}


	/// <summary>
	/// 自動操縦開始を確定する
	/// </summary>
	public void ConfirmStartAutoControl()
	{
		// サーバへ自動操作開始状態に設定を要求する
		bool isAutoControl = true;
		ClCvEventMgr.SendReqActivateAutoControlEvent(new ClCvEventMgr.ReqActivateAutoControlEventArgs(isAutoControl, true, true));

		_startAutoControlBtCtrl.ActivateAutoControlAni(true);
		_stopAutoControlBt.SetActive(true);
		// The touch guard is optional; when it is not assigned, only the two buttons change.
		if(_touchGuard != null)
		{
			_touchGuard.SetActive(true);
		}
	}


	public void StopAutoControl()
	{
		_startAutoControlBtCtrl.ActivateAutoControlAni(false);
		_stopAutoControlBt.SetActive(false);
		if(_touchGuard != null)
		{
			_touchGuard.SetActive(false);
		}
	}
}
