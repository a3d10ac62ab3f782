/*
 * Raid version of the ranking screen. It registers under RaidRankingSceneUi, fetches board pages
 * through a raid ranking request and hands the result to the base UpdateUi. Back and escape both
 * return to the raid scene.
 */
using UnityEngine;

using Ent = Entity;


public class RaidRankingUiCtrl : RankingUiCtrl 
{
	public RaidRankingUiCtrl() : base()
	{}

	void Awake()
	{
		AwakeUi(UiId.RaidRankingSceneUi);
	}

	public override void Init(IUiInitData initData = null)
	{
		base.Init(initData);
	}

	protected override void InitEventHandler()
	{
		base.InitEventHandler();
	}

    public override void Uninit()
    {
        base.Uninit();
    }
    
    public override void Activate()
    {
		base.Activate();
    }

	protected override void HandleEscapeKeyEvent()
	{
		base.HandleEscapeKeyEvent();

		RaidSceneUiCtrl.MoveUi (this);
	}

	/// <summary>
	/// Sends the current tab and the query, and the response callback fills the board with the same
	/// type and parameter, so the near-player scroll can happen.
	/// </summary>
	protected override void UpdateRankingBoardUi(Ent.RankingBoardQueryType boardQueryType, int boardQueryParam)
	{
		base.UpdateRankingBoardUi(boardQueryType, boardQueryParam);
		
		ClCvEventMgr.SendReqRaidRankingEvent(new ClCvEventMgr.ReqRaidRankingEventArgs(_curRankingTabType, boardQueryType, boardQueryParam), 
			(eventArgs) => {
				ClCvEventMgr.ResRaidRankingEventArgs args = eventArgs as ClCvEventMgr.ResRaidRankingEventArgs;
				
				UpdateUi(boardQueryType, boardQueryParam, args._rankingCvDataList);
			});
	}

	protected override void ProcBackBtFunction()
	{
		base.ProcBackBtFunction ();
	}

	/// <summary>
	/// Unlike escape, this back path does not run the base escape handling before moving.
	/// </summary>
	public void HandleClickBackBtEvent()
	{
		RaidSceneUiCtrl.MoveUi (this);
	}

}
