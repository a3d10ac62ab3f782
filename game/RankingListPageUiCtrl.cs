/// <summary>
/// Ranking list page of the PvP scene. Refreshing the board sends a ranking board request for the
/// current tab and query, then fills the list from the response. The back button returns to the PvP
/// scene with the ranking my-page preselected.
/// </summary>
public class RankingListPageUiCtrl : RankingUiCtrl
{
	private void Awake ()
	{
		AwakeUi (UiId.Pvp_RankingListPageUi);
	}
	
	public override void Init (IUiInitData initData = null)
	{
		base.Init (initData);
	}
	
	protected override void InitEventHandler ()
	{
		base.InitEventHandler ();
	}
	
	public override void Uninit ()
	{
		base.Uninit ();
	}
	
	public override void Activate ()
	{
		base.Activate ();
	}
	
	protected override void UpdateRankingBoardUi (Entity.RankingBoardQueryType boardQueryType, int boardQueryParam)
	{
		base.UpdateRankingBoardUi(boardQueryType, boardQueryParam);

		var reqEventArgs
			= new ClCvEventMgr.ReqRankingBattleBoardEventArgs(_curRankingTabType, boardQueryType, boardQueryParam);
		
		ClCvEventMgr.SendReqRankingBattleBoardEvent(
			eventArgs: reqEventArgs,
			eventHandler: delegate(System.EventArgs eventArgs){

				var resEventArgs
					= eventArgs as ClCvEventMgr.ResRankingBattleBoardEventArgs;

				// The query type and parameter are captured by the closure, so the list is drawn
				// for the query that was sent.
				UpdateUi(boardQueryType, boardQueryParam,
					resEventArgs._rankingCvDataList);
			}
		);
	}
	
	protected override void ProcBackBtFunction ()
	{
		base.ProcBackBtFunction ();

		PvpSceneUiData pvpSceneUiData = new PvpSceneUiData(UiId.Pvp_RankingMyPageUi);
		CvEventMgr.SendMoveUiEvent (this, new CvEventMgr.MoveUiEventArgs (UiId.PvpSceneUi, pvpSceneUiData));
	}
}
