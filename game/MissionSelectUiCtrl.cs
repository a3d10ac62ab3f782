/*
 * Drives the mission list screen for one stage. ActivateAndUpdateAfterMove stores the stage id
 * from MissionSelectUiData, derives the world number and sets the title. It then runs UpdateUi to
 * rebuild the list and UpdateMsgUi, which may queue a popup. UpdateUi gets the visible missions
 * from OrganizeMissionDbList, fills pooled items from one of two prefab loaders, and ends with
 * UpdateUpperSeveralPointsUi, which reads the daily mission id that the filter recorded. While
 * active, HandleTimeInterval runs every second to refresh the daily countdown, or rebuilds the
 * list once the active period ends. Init must run before activation because it caches the ticket
 * counter controller that the header update uses.
 */
using System;
using System.Collections.Generic;
using static Entity;
using UnityEngine;

public class MissionSelectUiCtrl : UiCtrl
{
	// Inspector에서 설정.
	public GameObject	_uiDragablePanel;

	// 상황별 가변 데이터.
	private MissionSelectUiData	_missionSelectUiData	= null;
	/// <summary>
	/// World number derived from the stage id. World 9 selects the alternative list, header,
	/// message and back navigation paths.
	/// </summary>
	private int	_worldNo	= 0;
	/// <summary>
	/// Reset to -1 at the start of each UpdateUi and set by OrganizeMissionDbList when an active
	/// group matches a mission. UpdateUpperSeveralPointsUi shows the daily panel only when this is
	/// not -1.
	/// </summary>
	private int	_dailyMissionDataDbId	= -1;
	/// <summary>
	/// Number of missions left after filtering. HandleTimeInterval and UpdateMsgUi treat zero as an
	/// empty list.
	/// </summary>
	private int	_missionDataCvCount	= 0;

	/// <summary>
	/// Pooled item objects reused on every rebuild. They may outnumber the missions, and the
	/// surplus objects are deactivated.
	/// </summary>
	private List<GameObject> _missionListItemUiList = new List<GameObject>();
	private List<GameObject> _battleMissionContentsUiList = new List<GameObject>();

	// Inspector에서 설정.
	public UILabel _titleNameLb;
	public PrefabLoader _missionListItemUiPrefabLoader;
	public PrefabLoader _battleMissionContentsUiPl;
	public PrefabSlot _secretTicketCountUi;
	public GameObject _dailyMissionInfoUi;
	public UILabel _dailyMissionEffectLb;
	public UILabel _remainedTimeLb;
	public UIDragPanelContents _UIDragPanelContents;
	public MissionSelectUiHelpWebPageBtCtrl		_MissionSelectUiHelpWebPageBtCtrl;

	public SecretTicketCountUiCtrl		_secretTicketCountUiCtrl
	{
		get;
		private set;
	}


	public int _helpWebPageInfo
	{
		get;
		set;
	}


	// UiCtrl.
	public string _titleName
	{
		get;
		set;
	}


	// UiCtrl.
	public void Awake()
	{
		AwakeUi( UiId.MissionSelectUi );
	}


	// UiCtrl.
	public override void Init( IUiInitData initData = null )
	{
		base.Init( initData );

		// Cached here because UpdateUpperSeveralPointsUi toggles and updates this controller on
		// every rebuild.
		this._secretTicketCountUiCtrl = this._secretTicketCountUi._go.GetComponent<SecretTicketCountUiCtrl>();
		this._secretTicketCountUiCtrl.Init();

		MissionSelectUiHelpWebPageBtInitData _initData = new MissionSelectUiHelpWebPageBtInitData( this );
		this._MissionSelectUiHelpWebPageBtCtrl.Init( _initData );
	}


	// UiCtrl.
	protected override void InitEventHandler()
	{
		base.InitEventHandler();

		// Handlers are set with plain assignment, not added with +=.
		ClCvEventMgr.HandleUpdateMissionDataEvent				= this.HandleUpdateMissionDataEvent;
		CvEventMgr.HandleMoveDraggablePanel						= this.HandleMoveDraggablePanel;
		CvEventMgr.HandleUpdateHiramekiTicketEvent				= this.HandleUpdateHiramekiTicketEvent;

	}


	// UiCtrl.
	public override void Uninit()
	{
		base.Uninit();
	}


	// UiCtrl.
	protected override void UninitEventHandler()
	{
		base.UninitEventHandler();

		CvEventMgr.HandleUpdateHiramekiTicketEvent				= null;
	}


	// UiCtrl.
	public override void ActivateAndUpdateAfterMove( IUiData uiData )
	{
		// デイリーミッションの更新処理
		this.InvokeRepeating( "HandleTimeInterval", 0.0f, 1.0f );

		// 初期化データを取得.
		MissionSelectUiData _uiData	= uiData as MissionSelectUiData;
		// uiData must be a MissionSelectUiData. Otherwise the as cast yields null and the next
		// line dereferences it.
		this._missionSelectUiData = _uiData;
		this._worldNo = ClientCommonFunc.GetWorldNo( this._missionSelectUiData._stageDbId );

		// activeと、外部から更新可能なUIの更新処理.
		base.ActivateAndUpdateAfterMove( uiData );

		// タイトル更新.
		string _titleName = string.Empty;
		// World 1 uses a fixed caption. Every other world titles the screen with the stage's own
		// name caption.
		if( this._worldNo == 1 )
		{
			_titleName = CapDbMgr.GetCap( "title_mission_select" );
		}

		else
		{
			StageDbData _stageDbData = StageDbMgr.Instance.GetStageDbData( this._missionSelectUiData._stageDbId );
			_titleName = CapDbMgr.GetCap( _stageDbData.nameCapId );
		}
		this._titleName = _titleName;
		this._titleNameLb.text = this._titleName;

		// 本UIのデータを更新。.
		this.Activate();
		// UpdateUi runs before UpdateMsgUi because the message depends on the mission count that
		// UpdateUi stores.
		this.UpdateUi( this._missionSelectUiData._stageDbId );
		this.UpdateMsgUi();
	}


	// UiCtrl.
	public override void Deactivate()
	{
		base.Deactivate();

		// デイリーミッションの更新処理
		this.CancelInvoke( "HandleTimeInterval" );
	}


	// UiCtrl.
	public override void Reset()
	{
		this._uiDragablePanel.GetComponent<UIDraggablePanel>().ResetPosition();
	}


	public void UpdateUi( int stageDbId )
	{
		// Cleared so that a daily id from an earlier build cannot keep the daily panel visible.
		// The filter sets it again if a group is active.
		this._dailyMissionDataDbId = -1;

		List<MissionDbData>	_missionDbList		= OrganizeMissionDbList( this._worldNo, stageDbId );
		this._missionDataCvCount = _missionDbList.Count;

		// コンテンツ攻略戦の場合。
		if( this._worldNo == 9 && ( stageDbId == 9103000 || stageDbId == 9104000 ) )
		{
			// These two world 9 stage ids use the battle content prefab instead of list items.
			// With no missions, a popup names which of the two is empty, and the loop still runs
			// with a count of zero so that leftover items get deactivated.
			if( this._missionDataCvCount == 0 )
			{
				string _msg = string.Empty;
				if( stageDbId == 9103000 )
				{
					_msg = CapDbMgr.GetCap( "not_exist_agit_mission" );
				}
				else if( stageDbId == 9104000 )
				{
					_msg = CapDbMgr.GetCap( "not_exist_assault_mission" );
				}

				// ミッションがない時はポップアップ.
				ClientViewFunc.ActivateQueuedSimpleMsgPopUpUi( _msg );
			}
			// Fills the list with pooled objects for this count. The loop initializes each object
			// and deactivates any beyond the mission count.
			this._battleMissionContentsUiPl.GetGoList( this._missionDataCvCount, this._battleMissionContentsUiList );
			for( int _i = 0; _i < this._battleMissionContentsUiList.Count; _i++ )
			{
				GameObject _go = this._battleMissionContentsUiList[ _i ];

				// 本UIの初期化.
				BattleMissionContentsUiInitData		_initData	= new BattleMissionContentsUiInitData( this );
				BattleMissionContentsUiCtrl _battleMissionContentsUiCtrl	= _go.GetComponent<BattleMissionContentsUiCtrl>();
				_battleMissionContentsUiCtrl.Init( _initData );

				// リストには活用の親アイテムからデータで取得できるの余計なコードと思い、
				// 別途IDを渡すようにしないで、Init、Updateする.
				if( _i < this._missionDataCvCount )
				{
					MissionDbData _missionDbData		= _missionDbList[ _i ];

					MissionListItemUiData	_data		= new MissionListItemUiData( _missionDbData.id );

					bool _isDaily = false;
					// -1 means the mission has no daily mission data, so it is not marked daily.
					if( _missionDbData.dailyMissionDataDbId != -1 )
					{
						_isDaily = true;
					}

					// Only Battle and Assault are activated in this branch. Missions of other
					// types stay initialized but inactive.
					switch( _missionDbData.missionType )
					{
						case MissionType.Battle:
							_battleMissionContentsUiCtrl.ActivateAndUpdateUi( _data, _isDaily );
							break;

						case MissionType.Assault:
							_battleMissionContentsUiCtrl.ActivateAndUpdateUi( _data, _isDaily );
							break;
					}
				}
				else
				{
					_battleMissionContentsUiCtrl.Deactivate();
				}
			}

			// Points the drag contents at the panel of whichever loader was used, so dragging
			// scrolls the visible list.
			this._UIDragPanelContents.draggablePanel = this._battleMissionContentsUiPl.GetComponent<UIDraggablePanel>();
		}
		else
		{
			this._missionListItemUiPrefabLoader.GetGoList( this._missionDataCvCount, this._missionListItemUiList );
			for( int _i = 0; _i < this._missionListItemUiList.Count; _i++ )
			{
				GameObject _go = this._missionListItemUiList[ _i ];

				// 本UIの初期化.
				MissionListItemUiCtrl _missionListItemUiCtrl	= _go.GetComponent<MissionListItemUiCtrl>();
				_missionListItemUiCtrl.Init();

				// リストには活用の親アイテムからデータで取得できるの余計なコードと思い、
				// 別途IDを渡すようにしないで、Init、Updateする.
				if( _i < this._missionDataCvCount )
				{
					MissionDbData	_missionDbData		= _missionDbList[ _i ];
					MissionListItemUiData	_data		= new MissionListItemUiData( _missionDbData.id );
					// Normal and Hirameki share one path, and Boss and SubBoss share another. Any
					// other type is initialized but left inactive.
					switch( _missionDbData.missionType )
					{
						case MissionType.Normal:
						case MissionType.Hirameki:	// ミッション一覧Uiなら表示可能.
							this.UpdateNormalMissionUi( _missionListItemUiCtrl, _data );
							break;

						case MissionType.Boss:
						case MissionType.SubBoss:
							this.UpdateBossMissionUi( _missionListItemUiCtrl, _data );
							break;
					}
				}
				else
				{
					_missionListItemUiCtrl.Deactivate();
				}
			}

			this._UIDragPanelContents.draggablePanel = this._missionListItemUiPrefabLoader.GetComponent<UIDraggablePanel>();
		}

		// ミッション以外の上部の数字.
		this.UpdateUpperSeveralPointsUi();
	}


	// UiCtrl.
	protected override void HandleEscapeKeyEvent()
	{
		base.HandleEscapeKeyEvent();

		// Escape leads to back navigation only when the root controller allows moving by the
		// escape key.
		if( this.GetRootUiCtrl().CanMoveUiByEscapeKey() )
		{
			this.HandleClickBackBtEvent();
		}
	}


	// デイリーミッションの更新処理.
	public void HandleTimeInterval()
	{
		// ほかのやつは非表示になっていたら関係ない必要がないのでリターンにする.
		if( !this._dailyMissionInfoUi.activeSelf )
		{
			// Started with a one-second period by InvokeRepeating on activation and stopped by
			// CancelInvoke in Deactivate. The countdown only matters while the daily panel is
			// visible.
			return;
		}

		if( this._missionDataCvCount <= 0 )
		{
			return;
		}

		//確認は無くてもいいけど、まあ.
		Entity.MissionTimeRange _dmInfo = ClCvCommonInterface.Instance._clCtrl.GetDailyMissionActiveInfo();

		// 終了してるなら更新する.
		if( _dmInfo == null )
		{
			// No active info means no daily period is running now. The list and the message are
			// rebuilt, which can drop expired missions and hide the panel.
			this.UpdateUi( this._missionSelectUiData._stageDbId );
			this.UpdateMsgUi();
		}
		else
		{
			//現在時刻取得.
			DateTime time		= TimeMgr.GetCurServerDateTime();
			// Server time is converted by GetNationDateTime, and only its time of day is used.
			DateTime nnow		= TimeMgr.GetNationDateTime( time );
			//終了までの時間計算.
			TimeSpan now		= new TimeSpan( nnow.Hour, nnow.Minute, nnow.Second );
			//終了時間をTimeSpanに.
			TimeSpan end		= new TimeSpan( _dmInfo.end * 10000L );


			now					= end - now;

			this._remainedTimeLb.text	= CapDbMgr.GetCap( "time", now.Hours, now.Minutes, now.Seconds );
		}
	}


	public void UpdateMissionSelectList()
	{
		// Rebuilds the list and the message for the stored stage, so an earlier activation must
		// have set the stage data.
		this.UpdateUi( this._missionSelectUiData._stageDbId );
		this.UpdateMsgUi();
	}


	private void UpdateNormalMissionUi( MissionListItemUiCtrl missionListItemUiCtrl, MissionListItemUiData missionListItemUiData )
	{
		// とりあえず本UIを初期化する.
		missionListItemUiCtrl.ActivateAndUpdateUi( missionListItemUiData );
	}


	private void UpdateBossMissionUi( MissionListItemUiCtrl missionListItemUiCtrl, MissionListItemUiData missionListItemUiData )
	{
		// Boss and SubBoss items are activated only when the parent controller is a
		// MissionSelectSceneUiCtrl. Otherwise the item stays initialized but inactive.
		MissionSelectSceneUiCtrl missionSelectSceneUiCtrl = this._parentUiCtrl as MissionSelectSceneUiCtrl;
		if( missionSelectSceneUiCtrl != null )
		{
			missionListItemUiCtrl.ActivateAndUpdateUi( missionListItemUiData );
		}
	}


	private void UpdateUpperSeveralPointsUi()
	{
		// Both header parts start hidden, and only world 9 turns one back on. Stages 1, 3 and 4
		// show the ticket counter with the current hirameki point. Stage 2 shows the daily panel
		// and its effect text when a daily id was found.
		NGUITools.SetActive(	this._secretTicketCountUiCtrl.gameObject, false );
		this._dailyMissionInfoUi.SetActive( false );

		if( this._worldNo != 9 )
		{
			NGUITools.SetActive(	this._secretTicketCountUiCtrl.gameObject, false );
		}

		else
		{
			StageDbData	_stageDbData			= StageDbMgr.Instance.GetStageDbData( this._missionSelectUiData._stageDbId );
			if( _stageDbData.stage == 1 || _stageDbData.stage == 3 || _stageDbData.stage == 4 )
			{
				NGUITools.SetActive(	this._secretTicketCountUiCtrl.gameObject, true );

				// ヒラメキチケットの更新.
				this._secretTicketCountUiCtrl.UpdateUi( ClCvCommonInterface.Instance._clCtrl.GetHiramekiPoint() );
			}
			else if( _stageDbData.stage == 2 )
			{
				if( this._dailyMissionDataDbId != -1 )
				{
					this._dailyMissionInfoUi.SetActive( true );
					
					// デイリーミッション効果.
					DailyMissionDataDb _dailyMissionDataDb	= DailyMissionDataDbMgr.Instance.GetDailyMissionDataDb( this._dailyMissionDataDbId );
					this._dailyMissionEffectLb.text = CapDbMgr.GetCap( _dailyMissionDataDb.descCapId );
				}
			}
		}
	}


	private void UpdateMsgUi()
	{
		// A popup is queued only in world 9 when filtering left no missions. Stage 1 gets a fixed
		// text, stage 2 gets a countdown to the next opening, and other stages get nothing.
		if( this._worldNo == 9  && this._missionDataCvCount <= 0 )
		{
			StageDbData			_stageDbData			= StageDbMgr.Instance.GetStageDbData( this._missionSelectUiData._stageDbId );
			string _msg = string.Empty;
			switch( _stageDbData.stage )
			{
				case 1:
					_msg = CapDbMgr.GetCap( "not_exist_secret_mission" );
					break;

				case 2:
					Entity.MissionTimeRange _dmInfo = ClCvCommonInterface.Instance._clCtrl.GetNextDailyMissionActiveInfo();
					if( _dmInfo != null )
					{
						//現在時刻取得.
						DateTime time		= TimeMgr.GetCurServerDateTime();
						DateTime nnow		= TimeMgr.GetNationDateTime( time );
						//終了までの時間計算.
						TimeSpan now_time	= new TimeSpan( nnow.Hour, nnow.Minute, nnow.Second );
						//終了時間をTimeSpanに.
						TimeSpan next_begin = new TimeSpan( _dmInfo.begin * 10000L );

						// 終了の時間が現在の時間が過ぎているなら、24時間分足す
						TimeSpan res		= TimeSpan.Zero;
						// If the next begin time of day has already passed, it is taken as
						// tomorrow. For example, begin 10:00:00 at 22:00:00 gives 10:00 + 24:00 −
						// 22:00 = 12:00:00, and at 08:30:00 it gives 1:30:00.
						if( now_time > next_begin )
						{
							TimeSpan C_1day = new TimeSpan( 24, 0, 0 );
							TimeSpan subDay = next_begin + C_1day;

							// それで残り日数を求める
							res	= subDay - now_time;
						}
						else
						{
							res		= next_begin - now_time;
							
						}

						_msg = CapDbMgr.GetCap( "next_open_time", res.Hours, res.Minutes, res.Seconds );
					}

					break;
			}

			// An empty message, such as stage 2 with no next period, queues no popup.
			if( _msg != string.Empty )
			{
				ClientViewFunc.ActivateQueuedSimpleMsgPopUpUi( _msg );
			}
		}
	}


	/// <summary>
	/// Returns the missions to show, in the reverse of the order GetMissionDbDataList supplies. A
	/// mission is kept if it is cleared, if its required mission is cleared or absent, if it is no
	/// 1 of a type other than Hirameki, Battle or Assault, or if the stage is world 9 stage 2.
	/// Cleared Boss and SubBoss missions are then dropped. In world 9 stages 2 and 4, daily-linked
	/// missions survive only when their group matches the active period, and a match also sets
	/// _dailyMissionDataDbId.
	/// </summary>
	private List<MissionDbData>	OrganizeMissionDbList( int worldNo, int stageDbId )
	{
		List<MissionDbData>		_missionDbList		= new List<MissionDbData>();
		MissionDbMgr.Instance.GetMissionDbDataList( stageDbId, _missionDbList );

		Entity.MissionTimeRange	_dmInfo				= null;
		StageDbData			_stageDbData			= StageDbMgr.Instance.GetStageDbData( stageDbId );
		if( worldNo == 9 )
		{
			// デイリーミッション
			if( _stageDbData.stage == 2 )
			{
				_dmInfo = ClCvCommonInterface.Instance._clCtrl.GetDailyMissionActiveInfo();

			}
			// イベント攻略戦
			else if( _stageDbData.stage == 4 )
			{
				_dmInfo = ClCvCommonInterface.Instance._clCtrl.GetEventBattleMissionActiveInfo();
			}
		}


		// 今のデザインは昇順に並んでいるので降順にし直す.
		_missionDbList.Reverse();
		int _missionDbListSize = _missionDbList.Count;
		// Walks backward so that RemoveAt only shifts elements already visited. The predecrement
		// in the indexer makes the first index Count − 1.
		for( int _i = _missionDbListSize; 0 < _i; )
		{
			MissionDbData _missionDbData	= _missionDbList[ --_i ];
			if( _missionDbData == null )
			{
				continue;
			}


			// クリア済みかどうか
			bool _missionClear				= this.IsMissionClear( _missionDbData.id );


			// 事前ミッションをクリアしているかどうか.
			bool _isExistRequiredMissionDb	= true;
			// -1 means no prerequisite. The flag then stays true, so the mission is never hidden
			// for this reason.
			if( _missionDbData.requiredMissionDbId != -1 )
			{
				// クリア済みかどうか
				_isExistRequiredMissionDb = this.IsMissionClear( _missionDbData.requiredMissionDbId );
			}

			// 「ヒラメキ」を持った状態でデビューしたキャラの場合、ミッションは No1 と No2 が隠される。
			bool _hirameki_1_2				= _missionDbData.no == 1;
			if( _missionDbData.missionType == MissionType.Hirameki ||
				_missionDbData.missionType == MissionType.Battle ||
				_missionDbData.missionType == MissionType.Assault )
			{
				_hirameki_1_2 = false;
			}

			// デイリーミッション。
			if( worldNo == 9 && _stageDbData.stage == 2 )
			{
				// In world 9 stage 2 the prerequisite rule is bypassed, and visibility depends
				// only on the group check below.
				_hirameki_1_2 = true;
			}

			if( _missionClear == false && _isExistRequiredMissionDb == false && _hirameki_1_2 == false )
			{
				_missionDbList.RemoveAt( _i );
				continue;
			}

			// 報酬回収済みならリストから削除する.
			if( _missionClear )
			{
				if( _missionDbData.missionType == MissionType.Boss ||
					_missionDbData.missionType == MissionType.SubBoss )
				{
					_missionDbList.RemoveAt( _i );
					continue;
				}
			}

			if( worldNo == 9 )
			{
				// Stage 2 keeps a mission only if active info exists and its group equals the
				// mission's daily id. Every other mission is removed.
				if( _stageDbData.stage == 2 )
				{
					// ミッション群の毎配列IDのDMグループの、期間のチェックをする.
					if( _dmInfo != null && _dmInfo.grp == _missionDbData.dailyMissionDataDbId )
					{
						// 日毎のミッション・ページ右下の効果を取得.
						DailyMissionDataDb _dailyMissionDataDb = DailyMissionDataDbMgr.Instance.GetDailyMissionDataDb( _missionDbData.dailyMissionDataDbId );
						// If several missions match, the last one visited sets the id, which only
						// picks the effect text shown in the header.
						this._dailyMissionDataDbId = _dailyMissionDataDb.id;
					}

					// すでに終了したミッションはリストから削除する.
					else
					{
						_missionDbList.RemoveAt( _i );
						continue;
					}
				}
				else if( _stageDbData.stage == 4 )
				{
					// DailyMissionDataDbを持つやつは、イベント攻略戦.
					if( _missionDbData.dailyMissionDataDbId != -1 )
					{
						// ミッション群の毎配列IDのDMグループの、期間のチェックをする.
						if( _dmInfo != null && _dmInfo.grp != -1 && _dmInfo.grp == _missionDbData.dailyMissionDataDbId )
						{
							// 日毎のミッション・ページ右下の効果を取得.
							DailyMissionDataDb _dailyMissionDataDb = DailyMissionDataDbMgr.Instance.GetDailyMissionDataDb( _missionDbData.dailyMissionDataDbId );
							this._dailyMissionDataDbId = _dailyMissionDataDb.id;
						}

						// すでに終了したミッションはリストから削除する.
						else
						{
							// In stage 4 only missions with a daily id are filtered. They need an
							// active period whose group is not -1 and equals that id. Missions
							// without a daily id always stay.
							_missionDbList.RemoveAt( _i );
						}
					}
				}
			}
		}

		return _missionDbList;
	}


	private void HandleUpdateMissionDataEvent( EventArgs eventArgs )
	{
		//NOTE:ミッション一覧で再取得される必要も確認できてない.
	}


	/// <summary>
	/// Outside world 9, stage select data is requested first and the move happens in its callback,
	/// returning to the stage list of the area that holds this stage. World 9 moves straight to
	/// area select with the event stage page.
	/// </summary>
	public void HandleClickBackBtEvent()
	{
		// 攻略戦以外.
		if( this._worldNo != 9 )
		{
			// Data
			ClCvEventMgr.SendReqStageSelectDataEvent( null,
				delegate( EventArgs eventArgs )
				{
					int areaDbId = MissionDbMgr.GetAreaDbId( this._missionSelectUiData._stageDbId );
					StageSelectUiData stageSelectUiData = new StageSelectUiData( areaDbId );
					CvEventMgr.SendMoveMissionSelectChildUiEvent( // move event.
						new CvEventMgr.MoveMissionSelectChildUiEventArgs( UiId.StageSelectUi, stageSelectUiData ) );
				} );
		}

		// 攻略戦.
		else
		{
			AreaSelectUiData columbiaAreaSelectUiData = new AreaSelectUiData( UiId.EventStageSelectPageUi );
			CvEventMgr.SendMoveMissionSelectChildUiEvent(
				new CvEventMgr.MoveMissionSelectChildUiEventArgs( UiId.AreaSelectUi, columbiaAreaSelectUiData ) );
		}
	}


	// ミッション一覧が移動するようのドラッグパネルの移動.
	private void HandleMoveDraggablePanel( EventArgs eventArgs )
	{
		CvEventMgr.MoveDraggablePanelEventArgs args = eventArgs as CvEventMgr.MoveDraggablePanelEventArgs;

		// ドラッグパネルの本体を移動する.
		Transform transform = this._uiDragablePanel.GetComponent<PrefabLoader>().GetNewAnchorTransform();
		// Only the x and y of the delta move the anchor, and z is zero.
		transform.Translate( new Vector3( args._moveDelta.x, args._moveDelta.y ) );
	}


	private void HandleUpdateHiramekiTicketEvent( EventArgs eventArgs )
	{
		// ヒラメキティケット枚数.
		this.UpdateUpperSeveralPointsUi();
	}


	private bool IsMissionClear( int missionDbId )
	{
		bool isClear = ClCvCommonInterface.Instance._clCtrl.IsMissionCleared( missionDbId );

		return isClear;
	}


	// このステージ選択UIが何か.
	public int GetStageType()
	{
		// Only world 9 reports its stage number. Every other world reports 0.
		if( this._worldNo == 9 )
		{
			StageDbData			_stageDbData			= StageDbMgr.Instance.GetStageDbData( this._missionSelectUiData._stageDbId );
			return _stageDbData.stage;
		}

		return 0;
	}


	// UiCtrl.
	protected override void InitForTest()
	{
		base.InitForTest();

		// Init runs first because activation uses the ticket counter controller that Init caches.
		this.Init();
		this.ActivateAndUpdateAfterMove( new MissionSelectUiData(1101000) );		//UI確認用.
	}


	public int GetStageId()
	{
		int	id	= this._missionSelectUiData._stageDbId;
		return id;
	}
}
