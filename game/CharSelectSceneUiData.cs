/*
 * Carries the account, the chosen leader, the invite rewards and a return flag into the character
 * selection scene; CharSelectSceneUiCtrl reads and updates it.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// キャラ選択シーンUIの初期Data.
/// </summary>
public class CharSelectSceneUiData : IUiData
{
	public string _accountId; //アカウントID.
	/// <summary>
	/// -1 means no leader has been chosen; CharSelectSceneUiCtrl reopens confirmation only when
	/// this is not -1.
	/// </summary>
	public int _leaderId = -1;												// キャラ決定したリーダーID.
	public List<RewardInfo> _inviteeRewardList;							// 招待経由遊びはじめ報酬リスト.
	public bool _returnUi;													// コンフィグから戻ってきた場合に使用するフラグ
	

	
	/// <summary>
	/// キャラ選択シーンのデータ.
	/// </summary>
	public CharSelectSceneUiData(string accountId, List<RewardInfo> rewardInfoList = null, bool returnUi = false, int leaderId = -1)
	{
		_accountId = accountId;
		// Always a new list, so a null argument gives an empty list and later changes to the
		// caller's list do not reach this one.
		_inviteeRewardList = new List<RewardInfo>();
		_returnUi = returnUi;
		_leaderId = leaderId;
		if(rewardInfoList != null)
		{
			_inviteeRewardList.AddRange(rewardInfoList);
		}
	}
}
