/*
 * Shows the outcome of a raid battle with counting number boards for currency, experience and
 * ranking points, plus a row of next-step reward icons. Init collects the RewardIconsUiCtrl from
 * each prefab slot into a list. ActivateAndUpdateUi stores the popup data and fills the boards.
 * OnClick either snaps all running counters to their final values or, once all have stopped,
 * closes the popup. Which currency is shown depends on whether the previous scene was the raid
 * scene entered as Join.
 */
using System.Collections.Generic;
using static Entity;

/// <summary>
/// レイドバトルの戦闘結果UI
/// </summary>
public class RaidBattleResultUiCtrl : PopUpUiCtrl
{
	//===============================
	// メンバ変数
	//===============================
	/// <summary>
	/// 戦闘結果
	/// </summary>
	public UILabel _ResultLb;

	/// <summary>
	/// MoneyTitle
	/// </summary>
	public UILabel _MoneyTitleLb;

	/// <summary>
	/// 得た通貨
	/// </summary>
	public SfxDigitBoard _CalcedMoneySdb;
	
	/// <summary>
	/// 獲得経験値
	/// </summary>
	public SfxDigitBoard _RewardExpSdb;

	/// <summary>
	/// レイドバトル　ランキングポイント
	/// </summary>
	public SfxDigitBoard _RaidRankingPointSdb;

	/// <summary>
	/// レイドバトル　現在保持しているランキングポイント
	/// </summary>
	public SfxDigitBoard _CurRankingPtSdb;
	
	/// <summary>
	/// 次の報酬に必要なランキングポイント
	/// </summary>
	public SfxDigitBoard _NextRewardRankingPtSdb;

	public PrefabSlot[] _RewardIconsUiPsList;

	private RaidBattleResultUiData _raidBattleResultUiData;
	private List<RewardIconsUiCtrl> _rewardIconsUiCtrlList       = new List<RewardIconsUiCtrl>();
	
	//===============================
	// MonoBehaviour関数
	//===============================
	// Use this for initialization
	private void Awake()
	{
		//親クラスのAwake
		base.AwakeUi(UiId.PopUpUi_EventRaidBattleResultUi);
	}
	
	//===============================
	// 関数
	//===============================
	// 初期化
	public override void Init()
	{
		base.Init();

		// Each Init call appends the slot controllers to the list. UpdateUi pairs list index ii
		// with reward index ii, so slot order decides which reward each icon shows.
		for( int ii = 0; ii < _RewardIconsUiPsList.Length; ++ii ){
			RewardIconsUiCtrl rewardIconsUiCtrl = _RewardIconsUiPsList[ii]._go.GetComponent<RewardIconsUiCtrl>();
			rewardIconsUiCtrl.Init();
			_rewardIconsUiCtrlList.Add( rewardIconsUiCtrl );
		}
	}
	
	/// <summary>
	/// アクティベートしてデータを更新する
	/// </summary>
	public override void ActivateAndUpdateUi(PopUpUiData uiData, CallbackType deactivateCb)
	{
		base.ActivateAndUpdateUi(uiData, deactivateCb);
		// The field must be set before UpdateUi, because UpdateUi reads the close-after-delay flag
		// from this field rather than from its parameter.
		_raidBattleResultUiData = uiData as RaidBattleResultUiData;
		UpdateUi( _raidBattleResultUiData );
	}
	
	/// <summary>
	/// 表示の更新
	/// </summary>
	public void UpdateUi( RaidBattleResultUiData raidBattleResultUiData )
	{
		string capId = string.Empty;
		RaidBattleResultData raidBattleResultData = raidBattleResultUiData._raidBattleResultData;
		switch( raidBattleResultData._resultType ){
			case BattleResultType.Win:  capId = "acd_battle_win";  break;
			case BattleResultType.Lose: capId = "acd_battle_lose"; break;
			case BattleResultType.Draw: capId = "acd_battle_draw"; break;
		}
		_ResultLb.text = CapDbMgr.GetCap( capId );
		
		// Returning from the raid scene as a Join entry shows the raid reward money under the
		// acquired_money caption. Any other case shows the coin from the battle reward data under
		// acquired_coin. The same test is repeated below and in OnClick, so all three must stay in
		// step.
		if( raidBattleResultData._prevSceneId == SceneId.RaidScene && raidBattleResultData._raidEnterType == MissionRaidEnterType.Join ){
			_MoneyTitleLb.text = CapDbMgr.GetCap( "acquired_money" );
			_CalcedMoneySdb.SetNumberWinding(raidBattleResultData._rewardMoney, ClientViewConst._setting._moneyWindingTimeOut);
		}else{
			_MoneyTitleLb.text = CapDbMgr.GetCap( "acquired_coin" );
			_CalcedMoneySdb.SetNumberWinding(raidBattleResultData._battleRewardData._coin, ClientViewConst._setting._moneyWindingTimeOut);
		}

		// When the popup closes on its own after a delay, every board is set straight to its final
		// value instead of counting up. The money board, already started winding above, is given
		// its value again with SetNumber.
		if( _raidBattleResultUiData._isCloseAfterDelayTime ){ //遅延終了の場合は数値回転させない
			if( raidBattleResultData._prevSceneId == SceneId.RaidScene && raidBattleResultData._raidEnterType == MissionRaidEnterType.Join ){
				_CalcedMoneySdb.SetNumber( raidBattleResultData._rewardMoney );
			}else{
				_CalcedMoneySdb.SetNumber( raidBattleResultData._battleRewardData._coin );
			}
			_RewardExpSdb.SetNumber( raidBattleResultData._rewardExp );
			_RaidRankingPointSdb.SetNumber( raidBattleResultData._rankingPoint );
			_CurRankingPtSdb.SetNumber( raidBattleResultData._curTotalRankPnt );
			_NextRewardRankingPtSdb.SetNumber( raidBattleResultData._nextStepRankPnt );
		}else{ //通常時は数字を回転させる
			_RewardExpSdb.SetNumberWindingSmart(raidBattleResultData._rewardExp, 0.1f ,3f);
			_RaidRankingPointSdb.SetNumberWindingSmart( raidBattleResultData._rankingPoint, 0.1f, 3f );
			_CurRankingPtSdb.SetNumberWindingSmart( raidBattleResultData._curTotalRankPnt, 0.1f, 3f );
			_NextRewardRankingPtSdb.SetNumberWindingSmart( raidBattleResultData._nextStepRankPnt, 0.1f, 3f );
		}

		// Each icon slot reads the reward at the same index, so _nextStepRewards must have at
		// least as many entries as there are slots. A null entry hides that slot.
		for( int ii = 0; ii < _rewardIconsUiCtrlList.Count; ++ii ){
			RewardIconsUiCtrl rewardIconsUiCtrl = _rewardIconsUiCtrlList[ii];
			RewardQuantity rwQ = raidBattleResultData._nextStepRewards[ii];
			if( rwQ != null ){
				rewardIconsUiCtrl.ActivateAndUpdateUi( raidBattleResultData._nextStepRewards[ii] );
			}else{
				rewardIconsUiCtrl.Deactivate();
			}
		}
	}
	
	// タップした
	void OnClick(){
		// A tap closes the popup only when all five boards have finished counting and
		// IsPossibleToClick allows it. Otherwise the tap turns winding off on each board and sets
		// its final value, so the first tap skips the animation and a second tap closes.
		if( _CalcedMoneySdb.isEndWinding && _RewardExpSdb.isEndWinding && _RaidRankingPointSdb.isEndWinding && _CurRankingPtSdb.isEndWinding
		&& _NextRewardRankingPtSdb.isEndWinding ){
			if( IsPossibleToClick() ){
				Deactivate();
			}
		}else{
			RaidBattleResultData raidBattleResultData = _raidBattleResultUiData._raidBattleResultData;

			//数字回転終了
			_CalcedMoneySdb.windingMode = false;
			// The same raid-Join test as in UpdateUi chooses between the money value and the coin
			// value.
			if( raidBattleResultData._prevSceneId == SceneId.RaidScene && raidBattleResultData._raidEnterType == MissionRaidEnterType.Join ){
				_CalcedMoneySdb.SetNumber( raidBattleResultData._rewardMoney );
			}else{
				_CalcedMoneySdb.SetNumber( raidBattleResultData._battleRewardData._coin );
			}

			_RewardExpSdb.windingMode = false;
			_RewardExpSdb.SetNumber( raidBattleResultData._rewardExp );

			_RaidRankingPointSdb.windingMode = false;
			_RaidRankingPointSdb.SetNumber( raidBattleResultData._rankingPoint );

			_CurRankingPtSdb.windingMode = false;
			_CurRankingPtSdb.SetNumber( raidBattleResultData._curTotalRankPnt );

			_NextRewardRankingPtSdb.windingMode = false;
			_NextRewardRankingPtSdb.SetNumber( raidBattleResultData._nextStepRankPnt );
		}
	}
}
