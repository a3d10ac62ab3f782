/*
 * Shows the player's ranking battle page with the leader thumbnail, level and name. While the
 * event is open, it also shows the event banner, score, world rank, win rate and a countdown to
 * the end. The page data is the RankingMyPageUiData passed on each move. Activate starts a
 * one-second repeating timer that refreshes the countdown, and Deactivate cancels it. Entering
 * battle goes through a mode popup and a request, whose response arrives through the handler set
 * in InitEventHandler, then the intro effect, whose end moves to the battle scene.
 */
using System;

public class RankingMyPageUiCtrl : UiCtrl
{
	public PrefabSlot _LeaderThumbUiPs;
	private LeaderThumbUiCtrl _leaderThumbUiCtrl;
	public UILabel _rankingPvpPlayLb;
	public UILabel _remainDateTimeLb;
	public UnityEngine.GameObject _remainDateTimeTitleLb;
	public UITexture _liveEventBannerTx;
	public UILabel _lvLb;
	public UILabel _playerNameLb;
	public UILabel _pvpRankingPtLb;
	public UILabel _totalRankingLb;
	public UILabel _winningRateLb;
	public UnityEngine.GameObject _enterBattleBt;
	public UnityEngine.GameObject _rankingListPageBt;
	public UnityEngine.GameObject _rewardPageBt;
	public UILabel _subEventCaptionLb;
	public PrefabSlot _PvpIntroSfxUiPs;
	private PvpIntroSfxUiCtrl _pvpIntroSfxUiCtrl;

	/// <summary>
	/// Last computed time left; it only changes while the end time is still ahead of server time.
	/// </summary>
	private TimeSpan _remainingTime = TimeSpan.Zero;
	
	private RankingMyPageUiData _uiData;
	private PvpBattleUiData _pvpBattleUiData;

	/// <summary>
	/// End of the event, converted from the server timestamp in UpdateUi and read each second by
	/// UpdateRemainingTimeUi.
	/// </summary>
	private DateTime _endTime;
	
	private void Awake ()
	{
		AwakeUi (UiId.Pvp_RankingMyPageUi);
	}
	
	public override void Init (IUiInitData initData = null)
	{
		base.Init (initData);
		
		// The thumbnail control is looked up once, while the intro control is fetched and
		// initialized on every Init.
		if (_leaderThumbUiCtrl == null) {
			_leaderThumbUiCtrl = _LeaderThumbUiPs._go.GetComponent<LeaderThumbUiCtrl> ();
		}

		_pvpIntroSfxUiCtrl = _PvpIntroSfxUiPs._go.GetComponent<PvpIntroSfxUiCtrl>();
		_pvpIntroSfxUiCtrl.Init();
	}
	
	protected override void InitEventHandler ()
	{
		base.InitEventHandler ();
		// The response handler is assigned, not added, so it replaces any handler set earlier.
		ClCvEventMgr.HandleResEnterRankingPvpBattleEvent = HandleResEnterRankingPvpBattleEvent;
	}
	
	public override void Uninit ()
	{
		base.Uninit ();
	}

	public override void ActivateAndUpdateAfterMove (IUiData uiData)
	{
		base.ActivateAndUpdateAfterMove (uiData);
		UpdateUi (uiData);
	}
	
	public override void Activate ()
	{
		base.Activate ();

		// Starts at once with no delay and repeats every second until Deactivate cancels it.
		InvokeRepeating ("HandleTimeInterval", 0f, 1f);

		// The intro effect stays hidden until a battle entry succeeds.
		_pvpIntroSfxUiCtrl.Deactivate();
	}

	public void UpdateUi (IUiData uiData)
	{
		// Kept for the timer and the button handlers, which read the end time and rewards address
		// from it.
		_uiData = uiData as RankingMyPageUiData;

		var leaderData = ClCvCommonInterface.Instance._clCtrl.GetLeaderDataCv ();
		_leaderThumbUiCtrl.UpdateUi(leaderData._leaderId, leaderData._costumeId, (int)leaderData._agitId, leaderData._countryCode);

		_lvLb.text = CapDbMgr.GetCap ("lv", ClCvCommonInterface.Instance._clCtrl.GetPlayerLevel ());
		_playerNameLb.text = ClCvCommonInterface.Instance._clCtrl.GetPlayerName ();

		if(_uiData._opened)
		{
			// The win rate arrives as a fraction, so 0.625 becomes 62.5 for the percent caption.
			float winRate = _uiData._winRate * 100.0f;

			_rankingPvpPlayLb.text = CapDbMgr.GetCap("play_ranking_pvp");
            //イベントバナー
            var liveEventDbData = LiveEventDbMgr.Instance.GetLiveEventDbData(_uiData._liveEventid);
            // The banner path gets a postfix chosen from the client's country setting.
            string url = liveEventDbData.bannerIconPath + ResPostFixDbMgr.GetPostFix(ClientViewConst._setupData._country);
            SpriteLoader.LoadSprite(_liveEventBannerTx, url);

			// A negative world or group rank is treated as not having played yet, which hides
			// score and rank.
			if(_uiData._worldRanking < 0 || _uiData._groupRanking < 0)
			{
				DisplayDoNotChallengeState();
			}
			else
			{
				NGUITools.SetActive(_pvpRankingPtLb.gameObject, true);
				NGUITools.SetActive(_totalRankingLb.gameObject, true);
				_pvpRankingPtLb.text = CapDbMgr.GetCap ("point", _uiData._score);
				// The world rank is zero-based, so a value of 0 shows as rank 1.
				_totalRankingLb.text = CapDbMgr.GetCap ("rank", _uiData._worldRanking + 1);
				_winningRateLb.text = CapDbMgr.GetCap ("percent", winRate);
			}

			if(String.IsNullOrEmpty(_uiData._subEventCaption))
			{
				NGUITools.SetActive(_subEventCaptionLb.gameObject, false);
			}
			else
			{
				_subEventCaptionLb.text = _uiData._subEventCaption;
			}

			//endTime.UTCからDateTimeの作成
			_endTime = CommonFunc.ConvertServerTimeStampToDateTime(_uiData._endTime);

			UpdateRemainingTimeUi();
		}
		else
		{
			_rankingPvpPlayLb.text = CapDbMgr.GetCap("end_ranking_pvp");
			_remainDateTimeLb.text = CapDbMgr.GetCap ("ranking_pvp_open_time");

			DisplayDoNotChallengeState();

			// While the event is closed, the countdown title, the banner and all three action
			// buttons are hidden, and the time label shows the open-time caption.
			NGUITools.SetActive(_remainDateTimeTitleLb, false);
            NGUITools.SetActive(_liveEventBannerTx.gameObject, false);
			NGUITools.SetActive(_enterBattleBt, false);
			NGUITools.SetActive(_rankingListPageBt, false);
			NGUITools.SetActive(_rewardPageBt, false);
		}
	}

	public override void Deactivate ()
	{
		base.Deactivate ();
		CancelInvoke ("HandleTimeInterval");
	}

	public override void Reset ()
	{
		base.Reset ();
	}

	private void DisplayDoNotChallengeState()
	{
		_winningRateLb.text = CapDbMgr.GetCap("do_not_chanllenge");
		NGUITools.SetActive(_pvpRankingPtLb.gameObject, false);
		NGUITools.SetActive(_totalRankingLb.gameObject, false);
	}

	private void UpdateRemainingTimeUi ()
	{
		if(_uiData == null)
		{
			return;
		}

		if (_uiData._opened) 
		{
			DateTime curServerTimeDate  = TimeMgr.GetCurServerDateTime ();

			// Example: with 1 day, 2 hours, 3 minutes and 4 seconds left, the caption gets 1, 2, 3
			// and 4; once the end time has passed, the previous value is shown again.
			if(_endTime > curServerTimeDate)
			{
				_remainingTime = _endTime.Subtract(curServerTimeDate);
			}

			_remainDateTimeLb.text = CapDbMgr.GetCap("ranking_pvp_remain_time", _remainingTime.Days,
			                                         _remainingTime.Hours, _remainingTime.Minutes, _remainingTime.Seconds);
		}
	}
	
	protected override void HandleEscapeKeyEvent ()
	{
		base.HandleEscapeKeyEvent ();
		
		// Escape goes home only when the root control allows moving by escape key.
		if (GetRootUiCtrl ().CanMoveUiByEscapeKey ()) {
			CvEventMgr.SendMoveUiEvent (this, new CvEventMgr.MoveUiEventArgs (UiId.HomeUi));
		}
	}
	
	private void HandleClickRankingListPageBtEvent ()
	{
		RankingUiData rankingUiData = new RankingUiData(_uiData._rewardsDescWebUri, 0);
		CvEventMgr.SendMoveUiEvent (this, new CvEventMgr.MoveUiEventArgs (UiId.Pvp_RankingListPageUi, rankingUiData));
	}

	private void HandleClickRewardPageBtEvent ()
	{
		ClientViewConst._soundMgrCtrl.PlayEffectSound ("system_button");
		GameWebLauncher.Instance.OpenWeb (_uiData._rewardsDescWebUri, false);
	}
	
	private void HandleClickEnterBattleBtEvent ()
	{
        string title = CapDbMgr.GetCap("ranking_pvp");

        var popUpUiData
        = new BattleModeSelectPopUpUiData(
            battleTitle: title,
            successCb: delegate()
            {
                if (ClCvCommonInterface.Instance._clCtrl.IsExceededDeckCost ())
                {
                    ClientViewFunc.ActivateQueuedMsgPopUpUiByExceedDeckCost();
                }
                else
                {
                    ClCvEventMgr.SendReqEnterRankingPvpBattleEvent();
                }
            });

        CvEventMgr.SendActivatePopUpEvent (new CvEventMgr.ActivatePopUpEventArgs(popUpUiData));
	}

	private void HandleResEnterRankingPvpBattleEvent(System.EventArgs eventArgs)
	{
		var resEventArgs
			= eventArgs as ClCvEventMgr.ResEnterRankingPvpBattleEventArgs;

		// Lack of battle energy opens the energy popup for ranking battle, and any other error
		// opens the generic error popup; in both cases no intro plays.
		if (resEventArgs._clientErrorCode != ClientErrorCode.Success )
		{
			if(resEventArgs._clientErrorCode == ClientErrorCode.NotEnoughBattleEnergy)
			{
				ClientViewFunc.ActivateNotEnoughBePopUpUi (Entity.ContentType.RankingBattle, null);
			}
			else
			{
				ClientViewFunc.ActivateErrorPopUpUi (resEventArgs._clientErrorCode);
			}
			return;
		}

		// Stored in a field so the intro's end callback moves to the battle scene with this data.
		_pvpBattleUiData = resEventArgs._pvpBattleUiData;

		_pvpIntroSfxUiCtrl.ActivateAndUpdateUi(_pvpBattleUiData._pvpTargetDetailData,
		                                       resEventArgs._pvpBattleOpponentType,
		                                       delegate()
		{
				CvEventMgr.SendMoveUiEvent (this, new CvEventMgr.MoveUiEventArgs (UiId.BattleSceneUi, _pvpBattleUiData));
		});
	}

	public void HandleTimeInterval ()
	{
		UpdateRemainingTimeUi ();
	}
	
	protected override void InitForTest ()
	{
		base.InitForTest ();
		Init ();
		ActivateAndUpdateAfterMove (null);
	}
}

/// <summary>
/// Wraps a live event status for the ranking page. _opened is fixed at construction, while the
/// other properties read straight through to the stored status and its ranking part.
/// </summary>
public class RankingMyPageUiData : IUiData
{
	private Entity.LiveEventStatus _status;

	public RankingMyPageUiData(Entity.LiveEventStatus status)
	{
		// Every state other than Opened counts as closed.
		if(status.openState == (int)Entity.EventOpenState.Opened)
		{
			_opened = true;
		}
		else
		{
			_opened = false;
		}

		_status = status;
	}

	public bool _opened { get; private set; }
	public long _endTime {get{return _status.endTime;}}
	public string _rewardsDescWebUri  {get {return _status.rewardsDescWebUri;}}

	public float _winRate  {get {return _status.rankingStatus.winRate;}}
	public long _worldRanking  {get {return _status.rankingStatus.worldRanking;}} 
	public long _groupRanking  {get{return _status.rankingStatus.groupRanking;}}
	public int _score  {get{return  _status.rankingStatus.score;}}
	public int _liveEventid {get{return _status.eventResId;}}

	public string _subEventCaption {get{return _status.rankingStatus.subEventCaption;}}
}
