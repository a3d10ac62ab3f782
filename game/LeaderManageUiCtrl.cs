/*
 * Leader management scene. Init prepares the leader info panel and its children. After each move
 * the scene activates that panel, which requests its own data. It also sends a separate leader
 * data request whose reply updates _leaderUiCtrl. The two replies are independent, so either panel
 * may refresh first.
 */
using System;
using UnityEngine;

public class LeaderManageUiCtrl : SceneUiCtrl
{
	public LeaderInfoUiCtrl _LeaderInfoUiCtrl;

	public LeaderUiCtrl _leaderUiCtrl;

	private void Awake()
	{
		AwakeUi (UiId.LeaderManageSceneUi);
	}

	public override void Init(IUiInitData initData = null)
	{
		base.Init (initData);

		// Required before any move, since it initializes the info panel's portrait and parts-card
		// children.
		_LeaderInfoUiCtrl.Init ();
	}
	
	protected override void InitEventHandler()
	{
		base.InitEventHandler ();
	}
	
	public override void Uninit()
	{
		base.Uninit ();
	}
	
	public override void ActivateAndUpdateAfterMove(IUiData uiData)
	{
		base.ActivateAndUpdateAfterMove (uiData);

		_LeaderInfoUiCtrl.ActivateAndUpdateUi ();

		ClCvEventMgr.SendReqLeaderDataCvEvent(null
		       ,new EventHandlerWithArgs((System.EventArgs eventArgs) => { 
													ClCvEventMgr.ResLeaderDataCvEventArgs args = eventArgs as ClCvEventMgr.ResLeaderDataCvEventArgs;
													_leaderUiCtrl.UpdateUi(args._leaderDataCv);
				                   }
				                   )
		       );

	}
	
	public override void Activate()
	{
		base.Activate ();
	}
	
	public void UpdateUi()
	{
		
	}
	
	public override void Deactivate()
	{
		base.Deactivate ();
	}
	
	public override void Reset()
	{
		base.Reset ();
		
	}
	
	protected override void HandleEscapeKeyEvent()
	{
		base.HandleEscapeKeyEvent ();
		// Escape leads to HomeUi only when the root UI allows moving by escape.
		if(GetRootUiCtrl().CanMoveUiByEscapeKey())
		{
			CvEventMgr.MoveUiEventArgs eventArgs = new CvEventMgr.MoveUiEventArgs(UiId.HomeUi);
			CvEventMgr.SendMoveUiEvent(this, eventArgs);
		}
	}

	protected override void InitForTest()
	{
		base.InitForTest ();
		
		Init ();
		ActivateAndUpdateAfterMove (null);
	}
}
