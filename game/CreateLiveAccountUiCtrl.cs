/*
 * Runs the live-account form: an id plus a password entered twice. A click checks the fields
 * locally, then offers a queued popup with a new-start and a continue choice. Each choice hashes
 * the password and sends a create request; the two requests differ only in one boolean flag.
 * HandleResCreateAccountEvent then saves or clears the stored account and moves back to the login
 * scene on success.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using UnityEngine;
using System.Security.Cryptography;

public class CreateLiveAccountUiCtrl : UiCtrl
{
	public GameObject _accountIdIn;
	
	public UIInput _passwordIn;

	public UIInput _passwordCheckIn;

	/// <summary>
	/// Lowercased id kept from the click until the callbacks, which send it in the request and save
	/// it on success.
	/// </summary>
	private string _accountId;
	
	private void Awake()
	{
		AwakeUi(UiId.CreateLiveAccountUi);
	}
	
	/// <summary>
	/// Only the id field is cleared; both password fields keep their text.
	/// </summary>
	public override void Reset()
	{
		base.Reset ();
		
		//input
		UIInput uiInput = _accountIdIn.GetComponent<UIInput>();
		uiInput.text = string.Empty;
	}

	/// <summary>
	/// On error the stored account type and id are reset before anything else can use them. On
	/// success both are saved, then the player moves to MissionUi when a mission id is given, else
	/// to HomeUi.
	/// </summary>
	private void HandleResLogInEvent(EventArgs eventArgs)
	{
		ClCvEventMgr.ResLogInEventArgs args = eventArgs as ClCvEventMgr.ResLogInEventArgs;
		
		if(args._errorCode != (int)ClientErrorCode.NoError)
		{
			ClientViewFunc.ActivateLoginErrorPopUp(args._errorCode);
			SaveMgr.SaveAccountType(AccountType.None);
			SaveMgr.SaveAccountId(string.Empty);
		}
		else
		{
			SaveMgr.SaveAccountType(AccountType.LiveAccount);
			SaveMgr.SaveAccountId(_accountId);

			// -1 is the value that selects HomeUi instead of MissionUi.
			if(args._missionId != -1)
			{


				MissionUiData missionUiData = new MissionUiData(args._missionId, UiId.LogInSceneUi, BattleResultType.InvalidResultType, 0 ,false ,false ,0);
				
				CvEventMgr.MoveUiEventArgs moveUiEventArgs = new CvEventMgr.MoveUiEventArgs(UiId.MissionUi, missionUiData);
				CvEventMgr.SendMoveUiEvent(this, moveUiEventArgs);
			}
			else
			{

				CvEventMgr.MoveUiEventArgs moveUiEventArgs = new CvEventMgr.MoveUiEventArgs(UiId.HomeUi);
				CvEventMgr.SendMoveUiEvent(this, moveUiEventArgs);
			}

		}
	}

	private void HandleCreateAccountErrorEvent(EventArgs eventArgs)
	{
		ClCvEventMgr.ResLogInEventArgs args = eventArgs as ClCvEventMgr.ResLogInEventArgs;
		
		
		ClientViewFunc.ActivateCreationErrorPopUp(args._errorCode);
			
		SaveMgr.SaveAccountType(AccountType.None);
		SaveMgr.SaveAccountId(string.Empty);
		
	}

	private void HandleResEnterMissionEvent(EventArgs eventArgs)
	{

		ClCvEventMgr.ResEnterMissionEventArgs args = eventArgs as ClCvEventMgr.ResEnterMissionEventArgs;

		// Any result other than Done leaves the current UI as it is.
		if(args._enterMissionType == EnterMissionResultType.Done)
		{
			CvEventMgr.MoveUiEventArgs eventArgs2 = new CvEventMgr.MoveUiEventArgs(UiId.MissionUi, new MissionUiData(args._missionId, UiId.MissionSelectSceneUi, BattleResultType.InvalidResultType, 0 ,false ,args._isMaximumMode ,args._maximumModeComboCount));
			CvEventMgr.SendMoveUiEvent(this, eventArgs2);
		}
	}

	private void HandleResCreateAccountEvent(EventArgs eventArgs)
	{
		ClCvEventMgr.ResCreateAccountEventArgs args = eventArgs as ClCvEventMgr.ResCreateAccountEventArgs;

		// AlreadyExists and NotUse only show popups and keep the saved account; every other error
		// also clears the saved type and id.
		if(args._clientErrorCode != ClientErrorCode.None)
		{
			if(args._clientErrorCode == ClientErrorCode.AlreadyExists)
			{
				
				if(_accountId.Length > 0)
				{
					ClientViewFunc.ActivateErrorPopUpUi(args._clientErrorCode);
				}
				else
				{
					string caption = CapDbMgr.GetCap("input_account_id");
                    ClCvEventMgr.SendActivateMsgPopUpUiEvent(new ClCvEventMgr.ActivateMsgPopUpUiEventArgs(caption));
				}

			}
			else if(args._clientErrorCode == ClientErrorCode.NotUse)
			{
				ClientViewFunc.ActivateNotUseServerErrorPopUpUi();
			}
			else
			{
				ClientViewFunc.ActivateErrorPopUpUi(args._clientErrorCode);
				SaveMgr.SaveAccountType(AccountType.None);
				SaveMgr.SaveAccountId(string.Empty);
			}
		}
		else
		{			
			
			
			// Saves the account before moving, then opens the login scene directly on
			// LoginLiveAccountUi and shows the success popup.
			SaveMgr.SaveAccountType(AccountType.LiveAccount);
			SaveMgr.SaveAccountId(_accountId);
			
			LogInSceneUiData logInSceneUiData = new LogInSceneUiData(UiId.LoginLiveAccountUi);
			
			CvEventMgr.SendMoveUiEvent(this
			                           ,new CvEventMgr.MoveUiEventArgs(UiId.LogInSceneUi, logInSceneUiData));


			ClientViewFunc.ActivateMsgPopUpUi(CapDbMgr.Instance.GetCaption("create_live_account_success"));
		}
	}
	
	public void HandleClickCreateAccountBt()
	{
		_accountId = _accountIdIn.GetComponent<UIInput>().text;
		_accountId = _accountId.ToLower();

		string pass1 = _passwordIn.text;
		string pass2 = _passwordCheckIn.text;

		// The passwords are compared before the id is checked, so a mismatch is reported even when
		// the id is also invalid.
		if(pass1 != pass2)
		{
			string notCorrectly = CapDbMgr.GetCap("password_not_same");
			ClientViewFunc.ActivateQueuedSimpleMsgPopUpUi(notCorrectly);
		}
		else
		{

			// The id must be 4 to 14 ASCII letters or digits, e.g. "abc1" passes while "ab" or
			// "abc_1" fails; since the id was lowercased, only lowercase letters can match.
			Regex idRule = new Regex("^[0-9a-zA-Z]{4,14}$");
			bool isOkId = idRule.IsMatch(_accountId);
			if(!isOkId)
			{

				
				string notCorrectly = CapDbMgr.GetCap("account_create_rule");
				ClientViewFunc.ActivateQueuedSimpleMsgPopUpUi(notCorrectly);
			}
			else
			{
				
				// The password needs a letter, a digit and 6 to 14 letters or digits in total,
				// e.g. "abc123" passes, "abcdef" lacks a digit and "ab12" is too short.
				idRule = new Regex("[a-zA-Z]");
				bool isOkAlpha = idRule.IsMatch(pass1);

				idRule = new Regex("[0-9]");
				bool isOkDigit = idRule.IsMatch(pass1);


				idRule = new Regex("^[0-9a-zA-Z]{6,14}$");

				bool isOkLength = idRule.IsMatch(pass1);

				if(isOkAlpha && isOkDigit && isOkLength)
				{
					// Buttons are added new start first, then continue; each callback sends the
					// create request itself.
					List<BtData> extraBtDatas = new List<BtData>();
					extraBtDatas.Add(new BtData
					                 (
						"account_new_start",
						HandleClickNewStartBtCb
						)
					                 );
					extraBtDatas.Add(new BtData
					                 (
						"account_continue",
						HandleClickContinueBtCb
						)
					                 );
					
					
					string msg = CapDbMgr.GetCap("account_select_message");
					MsgPopUpUiData msgPopUpUiData = new MsgPopUpUiData(UiId.PopUpUi_Msg, msg, extraBtDatas, MsgPopUpUiType.CloseByTouch, null);	
					CvEventMgr.SendActivateQueuedPopUpUiEvent(new CvEventMgr.ActivateQueuedPopUpUiEventArgs(msgPopUpUiData));
				}
				else
				{
					string notCorrectly = CapDbMgr.GetCap("password_not_correctly");
					ClientViewFunc.ActivateQueuedSimpleMsgPopUpUi(notCorrectly);
				}


			}
		}

	}
	
	private void HandleClickContinueBtCb()
	{
	    // Only the MD5 hash of the first password field goes into the request; the flag is false
	    // here and true in the new-start callback.
	    MD5 md5Hash = MD5.Create();
		string hash = ClientCommonFunc.GetMd5Hash(md5Hash, _passwordIn.GetComponent<UIInput>().text);

		ClCvEventMgr.SendReqCreateAccountEvent(new ClCvEventMgr.ReqCreateAccountEventArgs(_accountId, AccountType.LiveAccount, false, hash)
		                                       , new EventHandlerWithArgs(HandleResCreateAccountEvent));
	}
	
	private void HandleClickNewStartBtCb()
	{
	    MD5 md5Hash = MD5.Create();
		string hash = ClientCommonFunc.GetMd5Hash(md5Hash, _passwordIn.GetComponent<UIInput>().text);

		ClCvEventMgr.SendReqCreateAccountEvent(new ClCvEventMgr.ReqCreateAccountEventArgs(_accountId, AccountType.LiveAccount, true, hash)
		                                       , new EventHandlerWithArgs(HandleResCreateAccountEvent));
	}
	
	
	/// <summary>
	/// Moves to LogInSceneUi with no scene data, which LogInSceneUiCtrl answers by opening LogInUi
	/// when it receives null.
	/// </summary>
	public void HandleClickCancelBt()
	{
		Reset();

		CvEventMgr.SendMoveUiEvent(this, new CvEventMgr.MoveUiEventArgs(UiId.LogInSceneUi));
	}
}
