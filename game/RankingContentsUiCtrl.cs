/*
 * Shows one ranking row: the leader thumbnail, rank or a not-challenged caption with the player's
 * name, level and points. The row data is kept for the click handler, which opens that player's
 * info popup.
 */
using UnityEngine;

using Ent = Entity;

public class RankingContentsUiCtrl : UiCtrl
{
	public PrefabSlot	_LeaderThumbUiPs;
	LeaderThumbUiCtrl	_leaderThumbUiCtrl;

	public UILabel		_RankingLb;
	public UILabel		_RankingPointLb;
	public UILabel		_LvLb;

	RankingCvData _rankingCvData;

	public RankingContentsUiCtrl() : base()
	{}

	public override void Init(IUiInitData initData = null)
	{
		base.Init(initData);
	}

	public void ActivateAndUpdateUi(RankingCvData rankingCvData)
	{
		_rankingCvData = rankingCvData;

		if(null == _leaderThumbUiCtrl){
			_leaderThumbUiCtrl = _LeaderThumbUiPs._go.GetComponent<LeaderThumbUiCtrl>();
		}

		Activate();
		UpdateUi(_rankingCvData);

	}

	public void UpdateUi(RankingCvData rankingCvData)
	{
		// The kaizin type id in the row data is cast to KaizinType to look up the leader entry.
		LeaderDbData leaderDbData = LeaderDbMgr.Instance.GetLeaderDbData((KaizinType)rankingCvData._kaizinTypeDbId);

		_leaderThumbUiCtrl.UpdateUi(leaderDbData.id, rankingCvData._costumeDbId, rankingCvData._agitDbId, rankingCvData._countryCode);

		// A rank of 0 or below means no ranking yet, so the caption shows only the name.
		if(rankingCvData._ranking > 0){
			_RankingLb.text = CapDbMgr.GetCap("rank_and_player_name", rankingCvData._ranking, rankingCvData._playerName);
		}
		else{
			_RankingLb.text = CapDbMgr.GetCap("do_not_chanllenge_and_player_name", rankingCvData._playerName);
		}
		_LvLb.text = CapDbMgr.GetCap("lv", rankingCvData._lv);
		_RankingPointLb.text = CapDbMgr.GetCap("ranking_point", rankingCvData._rankingPoint);
	}


	/// <summary>
	/// Uses the data stored by ActivateAndUpdateUi, so it assumes a row has been filled.
	/// </summary>
	void HandleClickLeaderThumbEvent()
	{
		ClientViewFunc.ActivateFriendInfoPopUpUiByMsg(_rankingCvData._playerId);
	}
}
