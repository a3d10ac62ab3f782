/*
 * Runs the developer-account form. A click reads and lowercases the id, then sends a dev-account
 * create request with HandleResCreateAccountEvent as the reply handler. On success the form hides
 * itself, stops the BGM and plays the intro scene event; that event's callback moves to
 * CharSelectUi for the id and restarts the BGM. Cancel clears the input and returns control to the
 * parent LogInSceneUiCtrl.
 */
using System;
using UnityEngine;

public class CreateDevAccountUiCtrl : UiCtrl
{	
	public GameObject _accountIdIn;
	
	/// <summary>
	/// Set on each click and read later by the reply handler, which passes it to
	/// CharSelectSceneUiData.
	/// </summary>
	private string _accountId;
	
	private void Awake()
	{
		AwakeUi(UiId.CreateDevAccountUi);
	}

	
	public override void Reset()
	{
		base.Reset ();
		
		//input
		UIInput uiInput = _accountIdIn.GetComponent<UIInput>();
		uiInput.text = string.Empty;
	}

	private void HandleResCreateAccountEvent(EventArgs eventArgs)
	{
		ClCvEventMgr.ResCreateAccountEventArgs args = eventArgs as ClCvEventMgr.ResCreateAccountEventArgs;
		
		if(args._clientErrorCode != ClientErrorCode.None)
		{
			ClientViewFunc.ActivateErrorPopUpUi(args._clientErrorCode);
		}
		else
		{
			base.gameObject.SetActive(false);
            ClientViewConst._soundMgrCtrl.StopBgm();
            ClCvCommonInterface._sceneEvtUiCtrl.StartIntroSceneEvent(
                ()=>
                {
                    CvEventMgr.MoveUiEventArgs moveUiEventArgs = new CvEventMgr.MoveUiEventArgs(
                        UiId.CharSelectUi, new CharSelectSceneUiData(_accountId));
                    CvEventMgr.SendMoveUiEvent(this, moveUiEventArgs);
                    ClientViewConst._soundMgrCtrl.PlayBgm();
                });
		}
	}
	
	public void HandleClickCreateAccountBt()
	{
		_accountId = _accountIdIn.GetComponent<UIInput>().text;
		_accountId = _accountId.ToLower();


		// ToLower does not trim, so only a truly empty id is rejected here; it sends no request
		// and shows the input_account_id caption.
		if(_accountId.Length > 0)
		{
			ClCvEventMgr.SendReqCreateAccountEvent(new ClCvEventMgr.ReqCreateAccountEventArgs(_accountId, AccountType.DevAccount, false, string.Empty)
				, new EventHandlerWithArgs(HandleResCreateAccountEvent));
		}
		else
		{
			string caption = CapDbMgr.GetCap("input_account_id");
		    ClCvEventMgr.SendActivateMsgPopUpUiEvent(new ClCvEventMgr.ActivateMsgPopUpUiEventArgs(caption));
		}
	}
	
	public void HandleClicCancelBt()
	{
		Reset();
		// _parentUiCtrl must carry a LogInSceneUiCtrl, which switches the login scene back to
		// LogInUi.
		LogInSceneUiCtrl logInSceneUiCtrl = _parentUiCtrl.GetComponent<LogInSceneUiCtrl>();
		logInSceneUiCtrl.HandleClickCancelCreateAccountBt();
	}
}
