/*
 * Hosts the login scene's child UIs and switches between them with MoveUi. After a move it opens
 * the child named by LogInSceneUiData, or LogInUi when no data is given. The button handlers are
 * called from the child forms. Escape closes the game when the root allows it.
 */
using UnityEngine;

public class LogInSceneUiCtrl :SceneUiCtrl
{
	private LogInSceneUiData _uiData;

	private void Awake()
	{
		AwakeUi (UiId.LogInSceneUi);
	}

	public override void Activate ()
	{
		base.Activate ();
	}
	
	public override void Deactivate ()
	{
		//deactivate in under places
		foreach(UiCtrl uiCtrl in _uiCtrlDic.Values)
		{
			uiCtrl.Deactivate ();
		}
		
		base.Deactivate ();
	}

	public override void Init (IUiInitData initData = null)
	{
		base.Init (initData);
	}

	public override void ActivateAndUpdateAfterMove (IUiData uiData = null)
	{
		base.ActivateAndUpdateAfterMove (uiData);

		// A non-null uiData must be a LogInSceneUiData; the as cast gives null for any other type
		// and reading _initChildUiId would then throw.
		if(uiData != null)
		{	
			_uiData = uiData as LogInSceneUiData;			
			MoveUi(_uiData._initChildUiId);
		}
		else
		{	
			MoveUi(UiId.LogInUi);
		}
	}

	protected override void HandleEscapeKeyEvent()
	{
		base.HandleEscapeKeyEvent();

		// Exit is skipped while the root's game-exit popup flag is set.
		if(GetRootUiCtrl()._isGameExitPopup == false  &&  GetRootUiCtrl().CanMoveUiByEscapeKey())
		{
			UnityToAndroid.GameExit();
		}
	}
	
	public void MoveUiAccountContact()
	{
		MoveUi(UiId.HelpLiveAccountUi);
	}

	public void HandleCreateAccountSuccess()
	{
		CvEventMgr.SendMoveUiEvent(null);
	}
	
	public void HandleClickCreateDevAccountBt()
	{
		MoveUi(UiId.CreateDevAccountUi);
	}
	
	public void HandleClickCreateLiveAccountBt()
	{
		MoveUi(UiId.CreateLiveAccountUi);
	}
	
	public void HandleClickLoginLiveAccountUiBt()
	{
		MoveUi(UiId.LoginLiveAccountUi);
	}
	
	public void HandleClickCancelCreateAccountBt()
	{
		MoveUi(UiId.LogInUi);
	}


	
}
