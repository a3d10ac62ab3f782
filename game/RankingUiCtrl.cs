/*
 * Base ranking screen that pages through a server ranking board. Init builds the sort menu, one
 * "from my ranking" entry then one per configured start rank. Arriving on the screen resets the
 * sort and asks for the rows around the player. Subclasses override UpdateRankingBoardUi to send
 * the request and call UpdateUi with the result. UpdateUi records the lowest and highest virtual
 * rank shown, which the previous and next buttons use to ask for the adjacent range. The sort menu
 * and tab handlers turn the chosen start rank into a near-player or lower-list query.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

using Ent = Entity;

using Osc = ClientLogicConst;
using Cl = ClCvCommonInterface;
using Cwl = GameWebLauncher;

public class RankingUiCtrl : SceneUiCtrl
{
	// グループごとのランキング表示可能数
	const int GroupRankingListCount = 20;

	public SortUiCtrl	_totalRankingSortUiCtrl;
	public PrefabLoader	_RankingContentsUiPl;
    public GameObject _rewardPageBt;

	protected RankingUiData	_rankingUiData;
	/// <summary>
	/// Start rank chosen in the sort menu, with -1 meaning the rows around the player.
	/// </summary>
	protected int _curSortRanking;

	/// <summary>
	/// Sent with each subclass request; only the total-ranking tab changes it here.
	/// </summary>
	protected RankingType _curRankingTabType;

	List<GameObject> _rankingContentsUiList = new List<GameObject>();

	// 現在表示されている範囲の最小順位
	protected long _dispMinRanking = -1;
	// 現在表示されている範囲の最大順位
	protected long _dispMaxRanking = -1;

	public RankingUiCtrl() : base()
	{}

	public override void Init(IUiInitData initData = null)
	{
		base.Init(initData);

		List<ButtonContentsUiData> startTotalRankingUiDataList = new List<ButtonContentsUiData>();
		startTotalRankingUiDataList.Add(new RankingContentsUiData(-1, CapDbMgr.GetCap("sort_from_my_ranking")));
		foreach(int num in Osc._data.StartTotalRankingList) {
			startTotalRankingUiDataList.Add(new RankingContentsUiData(num, CapDbMgr.GetCap("sort_from_ranking", num)));
		}

		// The string names the method the sort UI calls on a click.
		_totalRankingSortUiCtrl.Init(new SortUiInitData(startTotalRankingUiDataList, "HandleClickContentsUiEvent"));

		_curSortRanking = -1;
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

    /// <summary>
    /// The sort UI resets to its first entry, which is "from my ranking", before the data is stored
    /// and the first near-player query goes out.
    /// </summary>
    public override void ActivateAndUpdateAfterMove(IUiData uiData)
    {
		base.ActivateAndUpdateAfterMove(uiData);

		ActivateAndUpdateSortUi();
		_rankingUiData = uiData as RankingUiData;

		UpdateRankingBoardUi(Ent.RankingBoardQueryType.NearPlayer, -1);
	}


	public void UpdateUi(Ent.RankingBoardQueryType boardQueryType, int boardQueryParam, List<RankingCvData> rankingCvDataList)
	{
        // An open state of 1 shows the reward page button; any other value hides it.
        if (_rewardPageBt != null)
        {
            if (_rankingUiData._openState == 1)
            {
                _rewardPageBt.SetActive(true);
            }
            else
            {
                _rewardPageBt.SetActive(false);
            }
        }

        // An empty result returns early, so the previous rows and displayed range stay as they
        // were.
        if (rankingCvDataList.Count <= 0)
        {
			return;
		}
		var updateRankingList = new List<RankingCvData>();
		updateRankingList = rankingCvDataList;
		_dispMinRanking = updateRankingList[0]._vRanking;
		_dispMaxRanking = updateRankingList[updateRankingList.Count-1]._vRanking;

		// The scroll is reset before rows are filled so the near-player move below starts from the
		// top.
		_RankingContentsUiPl.GetComponent<UIDraggablePanel>().ResetPosition();
		_RankingContentsUiPl.GetGoList(updateRankingList.Count, _rankingContentsUiList);
		for(var i=0; i<_rankingContentsUiList.Count; i++){
			var rankingContentsUiCtrl = _rankingContentsUiList[i].GetComponent<RankingContentsUiCtrl>();
			if (i < updateRankingList.Count) {
				var rankingCvData = updateRankingList[i];
				rankingContentsUiCtrl.ActivateAndUpdateUi (rankingCvData);
			} else {
				rankingContentsUiCtrl.Deactivate();
			}
		}

		// Scrolls to the local player's row by row height times index, e.g. index 3 with 80-unit
		// rows moves 240. A missing player stays at the top.
		if(boardQueryType == Ent.RankingBoardQueryType.NearPlayer){
			long myPlayerId = Cl.Instance._clCtrl.GetPlayerId();
			int index = updateRankingList.FindIndex(temp => temp._playerId == myPlayerId);
			if(index < 0){
				index = 0;
			}

			Vector3	movePos = Vector3.zero;
			movePos.y = _RankingContentsUiPl._goSize.y * index;
			_RankingContentsUiPl.GetComponent<UIDraggablePanel>().MoveRelative(movePos);
		}
	}

	/// <summary>
	/// Empty in the base class; subclasses send the board request here.
	/// </summary>
	protected virtual void UpdateRankingBoardUi(Ent.RankingBoardQueryType boardQueryType, int boardQueryParam)
	{
	}

	protected virtual void ProcBackBtFunction()
	{
	}

	void ActivateAndUpdateSortUi()
	{
		_totalRankingSortUiCtrl.ActivateAndUpdateUi(0);
	}

	/// <summary>
	/// Keeps the entries with a virtual rank at or above startRanking, then at most count of them,
	/// e.g. start 21 and count 20 from ranks 1–60 gives 21–40.
	/// </summary>
	List<RankingCvData> GetRange(List<RankingCvData> srcRankingCvDataList, int startRanking, int count)
	{
		List<RankingCvData> retRankingCvDataList = srcRankingCvDataList.FindAll (temp => temp._vRanking >= startRanking);
		if(retRankingCvDataList.Count > count){
			retRankingCvDataList = retRankingCvDataList.GetRange(0, count);
		}
		return retRankingCvDataList;
	}

	/// <summary>
	/// Resets the sort to the player's own ranking, so the new tab opens around the player.
	/// </summary>
	void UpdateRankingTab()
	{
		_curSortRanking = -1;
		ActivateAndUpdateSortUi();
		Ent.RankingBoardQueryType boardQueryType = Ent.RankingBoardQueryType.NearPlayer;
		if(_curSortRanking != -1){
			boardQueryType = Ent.RankingBoardQueryType.LowerList;
		}
		UpdateRankingBoardUi(boardQueryType, _curSortRanking);
	}

	public void HandleClickTotalRankingBt()
	{
		if(_curRankingTabType != RankingType.TotalRanking){
			ClientViewConst._soundMgrCtrl.PlayEffectSound("system_radiobutton");
			_curRankingTabType = RankingType.TotalRanking;
			UpdateRankingTab();		
		}
	}

	public void HandleClickRewardPageBt()
	{
		ClientViewConst._soundMgrCtrl.PlayEffectSound("system_button");
        Cwl.Instance.OpenWeb(_rankingUiData._rewardsDescWebUri, false);
    }

    /// <summary>
    /// Asks for the range above the first row shown, e.g. showing 21–40 asks UpperList with 20.
    /// Nothing is sent while no range has been shown.
    /// </summary>
    public void HandleClickPrevPageBt()
	{
		if(_dispMinRanking > 0){
			UpdateRankingBoardUi(Ent.RankingBoardQueryType.UpperList, (int)_dispMinRanking - 1);
		}
	}

	/// <summary>
	/// Reloads from the current sort choice, around the player when it is -1.
	/// </summary>
	public void HandleClickCurPageBt()
	{
		Ent.RankingBoardQueryType	boardQueryType = Ent.RankingBoardQueryType.NearPlayer;
		if(_curSortRanking != -1){
			boardQueryType = Ent.RankingBoardQueryType.LowerList;
		}
		UpdateRankingBoardUi(boardQueryType, _curSortRanking);
	}

	/// <summary>
	/// Asks for the range below the last row shown, e.g. 41 after 21–40; -1 means nothing has been
	/// shown yet.
	/// </summary>
	public virtual void HandleClickNextPageBt()
	{
		if(_dispMaxRanking != -1){
			UpdateRankingBoardUi(Ent.RankingBoardQueryType.LowerList, (int)_dispMaxRanking + 1);
		}
	}

	/// <summary>
	/// Picking the current sort entry again sends no request; a new pick sets _curSortRanking and
	/// queries from that rank.
	/// </summary>
	public void HandleClickContentsUiEvent()
	{
		ButtonContentsUiData buttonContentsUiData = null;

		buttonContentsUiData = _totalRankingSortUiCtrl.GetSelectedContentsUiData();

		RankingContentsUiData rankingContentsUiData = buttonContentsUiData as RankingContentsUiData;
		if(rankingContentsUiData != null){
			if(_curSortRanking != rankingContentsUiData._ranking){
				_curSortRanking = rankingContentsUiData._ranking;

				Ent.RankingBoardQueryType	boardQueryType = Ent.RankingBoardQueryType.NearPlayer;
				if(_curSortRanking != -1){
					boardQueryType = Ent.RankingBoardQueryType.LowerList;
				}
				UpdateRankingBoardUi(boardQueryType, _curSortRanking);
			}
		}
    }

	void HandleClickBackBtEvent()
	{
		ProcBackBtFunction();
	}

	protected override void HandleEscapeKeyEvent()
	{
		base.HandleEscapeKeyEvent();

		if (GetRootUiCtrl().CanMoveUiByEscapeKey()) {
			ProcBackBtFunction();
		}
	}

	/// <summary>
	/// Runs the full Init and arrival path with an empty reward link and the default open state.
	/// </summary>
	protected override void InitForTest()
	{
		base.InitForTest();

		RankingUiData rankingUiData = new RankingUiData(string.Empty);
		Init ();
		ActivateAndUpdateAfterMove (rankingUiData);
	}
}

/// <summary>
/// The reward link is opened by the reward page button; an open state of 1 makes that button
/// visible.
/// </summary>
public class RankingUiData : IUiData
{
	public RankingUiData(string rewardsDescWebUri, int openState = 0)
	{
		_rewardsDescWebUri = rewardsDescWebUri;
        _openState = openState;
	}

	public string _rewardsDescWebUri	{ get; private set; }
    public int _openState;
}

/// <summary>
/// Sort menu entry carrying the start rank it selects, with -1 for the player's own position.
/// </summary>
public class RankingContentsUiData : ButtonContentsUiData
{
	public RankingContentsUiData(int ranking, string cap)
		: base(cap, false)
	{
		_ranking = ranking;
	}

	public int _ranking { get; private set; }

}
