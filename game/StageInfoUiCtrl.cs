/*
 * Renders one stage card in a horizontally swiped list: name, icon, clear mark, mission clear
 * count, goal score, target cards, three hirameki markers and a lock overlay. StageInfoUiListCtrl
 * calls Init, then ActivateAndUpdateUi, which stores the stage data that UpdateUi and its helpers
 * read for progress lookups. A click either explains the lock in a popup or moves to mission
 * select for this stage. Drag and press input is ignored while a scene event waits on UI
 * indication.
 */
using UnityEngine;

public class StageInfoUiCtrl : HorizontalSwipingUiCtrl
{
	// Inspector.
	public UILabel				_stageNameLb;
	public UITexture			_stageIconTx;
	public UISprite				_clearSp;
	public UILabel				_missionClearCountLb;
	public UILabel				_goalCoinTitleLb;
	public UILabel				_goalCoinLb;
	public UILabel				_goalCardTitleLb;
	public LockUiCtrl			_LockUiCtrl;
	public PrefabSlot[]			_kaizinCardThumbUiPs;
	/// <summary>
	/// Sized in Awake to one entry per prefab slot and filled in Init, so Awake must run before
	/// Init.
	/// </summary>
	private MissionListCardThumbUiCtrl[]	_kaizinCardThumbUiCtrls;
	public GetHiramekiUiCtrl[]	_hiramekiGetUiList;

	// 上で、管理IDを持っているので、安全のため.
	// 他UiDataにすると、UIが派生してない(中身だけのクラスが欲しい).
	// データをわける必要もない.
	private StageDbData			_stageDbData;


	// Unity.
	private void Awake()
	{
		this._kaizinCardThumbUiCtrls = new MissionListCardThumbUiCtrl[ this._kaizinCardThumbUiPs.Length ];
	}


	// UiCtrl.
	public override void Init( IUiInitData initData = null )
	{
		base.Init( initData );

		for( int _i = 0; _i < this._kaizinCardThumbUiPs.Length; _i++ )
		{
			this._kaizinCardThumbUiCtrls[ _i ] = this._kaizinCardThumbUiPs[ _i ]._go.GetComponent<MissionListCardThumbUiCtrl>();
			this._kaizinCardThumbUiCtrls[ _i ].Init();
		}
	}


	// UiCtrl.
	public override void Reset()
	{
		base.Reset();
	}


	// 初期化.
	public void ActivateAndUpdateUi( StageInfoUiListCtrl stageInfoUiListCtrl, int index, StageDbData stageDbData )
	{
		this._horizontalSwipingUiListCtrl = stageInfoUiListCtrl;
		this._uiIndex = index;
		// Must be set before UpdateUi. The name and icon come from the parameter, but progress,
		// score, lock and cards come from this field.
		this._stageDbData = stageDbData;

		// 本UIを描画する.
		this.Activate();

		// 本UIの更新.
		this.UpdateUi( this._stageDbData );
	}


	public void UpdateUi( StageDbData stageDbData )
	{
		bool _isEventStage = false;
		int _worldNo = ClientCommonFunc.GetWorldNo( stageDbData.id );
		// World 9 stages count as event stages, whose hirameki markers are hidden instead of
		// updated.
		if( _worldNo == 9 )
		{
			_isEventStage = true;
		}

		// ステージ名.
		this._stageNameLb.text = CapDbMgr.GetCap( stageDbData.nameCapId );

		// ステージアイコン
		SpriteLoader.LoadSprite( this._stageIconTx, stageDbData.iconPath );

		// 進捗データ.
		StageData	_stageData	= ClCvCommonInterface.Instance._clCtrl.GetStageData( this._stageDbData.id );

		// 店クリア数.
		int _storeClearCount = 0;
		int _storeClearMeetClearConditionCount = 0;
		int _missionCount= 0;
	
		foreach( MissionDbData missionDbData in this._stageDbData.missionDbDataList )
		{
			// ヒラメキのクリアは通常のクリア数のカウント方法と違うので除外.
			if( missionDbData.missionType == MissionType.Hirameki )
			{
				// Hirameki missions are left out of both the total and the cleared counts.
				continue;
			}

			if( _stageData != null )
			{
				int _index = _stageData._svData.missions.FindIndex(
					delegate( Entity.Mission _targetMission )
					{
						// 店IDを見て、クリアした店IDを取得に使う.
						return missionDbData.id == _targetMission.id;
					} );

				if( _index != -1 )
				{
					Entity.Mission	_mission	= _stageData._svData.missions[ _index ];

					// 同じDbIdのものがキーの指標ができるなら、リピートカウントから確認.
					if( _mission.repeat >= missionDbData.repeatCount )
					{
						// A mission counts as cleared once its repeat reaches repeatCount. It
						// meets the condition if it is not Normal or its lv is at least 2. For
						// example, a Normal at lv 1, a cleared Boss and an unplayed Normal give a
						// total of 3, cleared 2 and met 1, so the label gets 3 and 1.
						_storeClearCount++;

						// 指名手配除く通常ミッションと
						// 指名手配はクリアレベル条件があるやつに応じてカウントする.
						if( missionDbData.missionType != MissionType.Normal ||
							_mission.lv >= 2 ) {
							_storeClearMeetClearConditionCount++;
						}
					}
				}
			}

			// Every counted mission adds to the total, whether or not progress data exists.
			_missionCount++;
		}

		// クリアマーク.
		if( _stageData != null && _stageData.IsCleared( false ) )
		{
			NGUITools.SetActive( this._clearSp.gameObject, true );
			
			// カラー.
			this._stageIconTx.color		= ClientViewConst._colorSetting._stageClearedIconColor;
		}
		else
		{
			NGUITools.SetActive( this._clearSp.gameObject, false );
		}

		// ミッションクリア数.
		this._missionClearCountLb.text = CapDbMgr.GetCap( "stage_select_mission_clear_count", _missionCount, _storeClearMeetClearConditionCount );

		// True when all counted missions meet the condition. A stage with no counted missions also
		// gives true, since 0 >= 0.
		bool _storeClearAll = ( _storeClearMeetClearConditionCount >= _missionCount ) ? true : false;
		UpdateHiramekiGetUi(this._hiramekiGetUiList[0] , _storeClearAll , _isEventStage );


		// ゴールコインスコア.
		int _currentScore = 0;
		StageData	_stageData2	= ClCvCommonInterface.Instance._clCtrl.GetStageData( this._stageDbData.id );
		if( _stageData2 != null )
		{
			_currentScore = _stageData2._svData.score;
		}
		int _hiscore = this._stageDbData.goalScore;
		this._goalCoinTitleLb.text = CapDbMgr.GetCap( "stage_select_goal_coin_title" );
		this._goalCoinLb.text = CapDbMgr.GetCap( "stage_select_goal_coin", _hiscore, _currentScore );

		// Missing progress counts as score 0, so that marker is acquired only when goalScore is 0
		// or below.
		bool _isGoalScore = ( _currentScore >= _hiscore ) ? true : false;
		UpdateHiramekiGetUi(this._hiramekiGetUiList[1] , _isGoalScore , _isEventStage );

		// ゴールカード.
		this._goalCardTitleLb.text = CapDbMgr.GetCap( "stage_select_goal_card" );

		// プレイヤーカード.
		bool _isGoal = false;
		StageData	_stageData3	= ClCvCommonInterface.Instance._clCtrl.GetStageData( this._stageDbData.id );
		if( _stageData3 != null )
		{
			_isGoal	= true;
			int index = 0;
			foreach( int cardNo in _stageData3._svData.cards )
			{
				// The goal holds only when progress exists and no server card slot is 0 where the
				// stage defines a card, that is, a card other than -1. The index walks both arrays
				// together, so the server list must not be longer than the stage's list.
				if( cardNo == 0 && stageDbData.cards[ index ] != -1 )
				{
					_isGoal = false;
					break;
				}
				index++;
			}
		}
		UpdateHiramekiGetUi(this._hiramekiGetUiList[2] , _isGoal , _isEventStage );

		// ロック.
		this.UpdateLockIcon();

		// ゴールカード.
		this.UpdateTargetCard();
	}

	private void UpdateHiramekiGetUi( GetHiramekiUiCtrl hiramekiUi, bool isActive, bool isEventStage )
	{
		// 入手済みが表示されているときにロックアイコンが来たら,入手済み表示をdeactivateにする.
		if( !isEventStage )
		{
			// On other stages UpdateUi dims the marker and toggles its label without activating
			// it.
			hiramekiUi.UpdateUi( isActive );
		}
		else
		{
			hiramekiUi.Deactivate();
		}
	}

	private void UpdateLockIcon()
	{
		// 一覧で移動できなない条件がないなら、ロックは行わない.
		if( this._stageDbData.requiredStageDbId == -1 && this._stageDbData.requiredHirameki == 0 )
		{
			// With no required stage (-1) and no required hirameki, the overlay is hidden without
			// any check.
			this._LockUiCtrl.Deactivate();
		}
		else
		{
			// チェックしてわかる.
			UpdateLockUi();
		}
	}


	private void UpdateLockUi()
	{
		bool isUnlock = this.IsRequiredStageCleared();

		if( isUnlock )
		{
			this._LockUiCtrl.Deactivate();
		}
		else
		{
			// 文言初期化
			string lockMsg = string.Empty;

			// ステージをクリアしているかどうか.
			if( !isUnlock )
			{
				StageDbData	stageDbData	= StageDbMgr.Instance.GetStageDbData( this._stageDbData.requiredStageDbId );
				string stageName = CapDbMgr.GetCap( stageDbData.nameCapId );
				lockMsg += CapDbMgr.GetCap( "unlock_condition_stage", stageName );
				lockMsg += "\n";
			}

			// StageClearMsgType makes LockUiCtrl hide its secret sprite. The message ends with a
			// newline after the stage condition.
			this._LockUiCtrl.ActivateAndUpdateUi( lockMsg, LockUiCtrl.LockMsgType.StageClearMsgType);
		}
	}

	// ロック演出が表示されるか.
	private bool IsRequiredStageCleared()
	{
		bool isUnlock = true;

		// 事前クリアステージがある場合
		if( this._stageDbData.requiredStageDbId != -1 )
		{
			int	areaDbId			= MissionDbMgr.GetAreaDbId( _stageDbData.requiredStageDbId );
			AreaData areaData		= ClCvCommonInterface.Instance._clCtrl.GetAreaData( areaDbId );
			// The required stage's clear state is read from the area data of the area that
			// contains that stage.
			isUnlock = areaData.IsStageCleared( this._stageDbData.requiredStageDbId );
		}

		return isUnlock;
	}


	private void UpdateTargetCard()
	{
		StageData _stageData = ClCvCommonInterface.Instance._clCtrl.GetStageData( this._stageDbData.id );

		for( int _i = 0; _i < this._kaizinCardThumbUiCtrls.Length; _i++ )
		{
			MissionListCardThumbUiCtrl _missionListCardThumbUiCtrl = this._kaizinCardThumbUiCtrls[ _i ];

			// プレイヤー選択カード.
			// 一時稼働と、合わせるか(カード以外がnullなら、UI描画できないから、何かしらは更新したい).
			if( _stageData != null )
			{
				int selectCardId = 0;
				if( _stageData != null )
				{
					// Slot _i indexes both the chosen cards and the stage's target cards, so both
					// need at least as many entries as there are thumbnail slots.
					selectCardId = _stageData._svData.cards[ _i ];
				}
				int targetCardId = this._stageDbData.cards[ _i ];

				// カードの左右反転は選択したカードにする.
				_missionListCardThumbUiCtrl.UpdateUi( targetCardId, false );

				// 高速化のためにクローンして色情報を更新しない.
				// つまり、Materialクローンしない.
				if( selectCardId == 0 )
				{
					_missionListCardThumbUiCtrl.UpdateColor( ClientViewConst._colorSetting._misionLockedCardIconColor );
				}
			}
			// カードterminalかつまだ一時稼働扱いの時は、本UI描画してはいけないので、派生UIの描画もしてはいけない.
			else
			{
				// Without progress data, no thumbnail is shown.
				_missionListCardThumbUiCtrl.Deactivate();
			}
		}
	}


	// 仮ステージ選択処理.
	// IconUiと速度差がある理由は、テクスチャ割り当ての早さの違い.
	private void HandleClickLockUi()
	{
		// 事前ミッション
		bool isUnlock = this.IsRequiredStageCleared();
		if( !isUnlock ) {
			StageDbData	stageDbData	= StageDbMgr.Instance.GetStageDbData( this._stageDbData.requiredStageDbId );
			string stageName = CapDbMgr.GetCap( stageDbData.nameCapId );
			string targetMsg = CapDbMgr.GetCap( "require_stage_clear", stageName );
			ClientViewFunc.ActivateMsgPopUpUi( targetMsg, MsgPopUpUiType.CloseByTouch );
			return;
		}
	}


	// 一覧の1コマがクリックしたら.
	public override void HandleClick()
	{
		// ロック中.
		if( this._LockUiCtrl.IsActive() )
		{
			// ポップアップで説明.
			this.HandleClickLockUi();
		}
		else
		{
			// スワイプの動作をさせると、ボダークリックじゃなくなるので、なし.

			// ロックしていないなら、ミッション一覧に.
			MissionSelectUiData	data	= new MissionSelectUiData( this._stageDbData.id );
			// An unlocked card moves mission select to this stage. The click sound plays in both
			// cases.
			CvEventMgr.SendMoveMissionSelectChildUiEvent( new CvEventMgr.MoveMissionSelectChildUiEventArgs( UiId.MissionSelectUi, data ) );
		}

		// クリック音.
		ClientViewConst._soundMgrCtrl.PlayEffectSound( "window_change" );
	}


	protected override void OnDrag( Vector2 delta )
	{
		// 発動中イベントで、動いて良い.
		SceneEventUiNewCtrl	_seuCtrl	= this.GetSceneEventUiCtrl();
		bool				_flag		= _seuCtrl.IsDoingSceneEvent( false );
		bool				_flagB		= _seuCtrl._cmdExecuteUiCtrl._isWaitCmdEndCondition_UiIndicate;
		// Input is swallowed only while a scene event runs and its command executor waits on UI
		// indication. Otherwise the base swipe handling proceeds.
		if( _flag && _flagB )
		{
			return;
		}

		base.OnDrag( delta );
	}


	protected override void OnPress( bool isDown )
	{
		// 発動中イベントで、動いて良いかをチェック.
		SceneEventUiNewCtrl	_seuCtrl	= this.GetSceneEventUiCtrl();
		bool				_flag		= _seuCtrl.IsDoingSceneEvent( false );
		bool				_flagB		= _seuCtrl._cmdExecuteUiCtrl._isWaitCmdEndCondition_UiIndicate;
		// The same gate as OnDrag, applied to press events.
		if( _flag && _flagB )
		{
			return;
		}

		base.OnPress( isDown );
	}
}
