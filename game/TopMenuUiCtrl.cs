/*
 * Drives the top menu bar: experience, level, currencies, card count, energy and battle-energy
 * gauges, the leader type icon and the recovery timers. Data arrives as a TopMenuUiDataCv snapshot
 * through UpdateUi. It is requested at the end of the frame after each Activate, and whenever the
 * update-top-menu event fires while the bar is active. UpdateUi compares the previous snapshot
 * with the new one to animate gauges and detect level-ups. Scene moves switch the bar on or off,
 * and moving to the login scene drops the stored snapshot.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class TopMenuUiCtrl : UiCtrl
{
	////////////////////////////////////////////////////////////////////////////////
	// 外部参照変数
	public GameObject _empirePointLb;
	public GameObject _moneyLb;
	public GameObject _energyLb;
	public GameObject _energySlAni;
	public UILabel _remainingTimeToRecoverEnergyLb;
	public UISprite _leaderTypeSp;
	public GameObject _battleCostSlAni;
	public UILabel _extraBattleEnergyLb;
	public UILabel _remainingTimeToBeLb;
	public UILabel _completeChargeBeLb;
	public GameObject _kaizinCountLb;
	public GameObject _expSlAni;
	public UILabel _remainedExpLb;
	public GameObject _lvLb;
	/// <summary>
	/// Levels at which a store review popup may be offered; CheckReviewRequest matches each one
	/// exactly against the new level.
	/// </summary>
	public List<int> targetReqReviewLvList;

	SfxContainer _attackIconSfx;
	TopMenuUiDataCv _topMenuUiDataCv;
	/// <summary>
	/// Holds pending notification flags such as level-up. Its Init, InitEventHandler and Uninit are
	/// called from this controller's matching methods.
	/// </summary>
	NotifyMsgProcessor _notifyMsgProcessor = new NotifyMsgProcessor();

	////////////////////////////////////////////////////////////////////////////////
	// 非公開メソッド
	protected void Awake()
	{
		AwakeUi(UiId.TopMenuUi);
	}

	protected void Update()
	{
	}

	public override void Init(IUiInitData initData = null)
	{
		base.Init(initData);

		_notifyMsgProcessor.Init();

		RootUiCtrl rootUiCtrl = GetRootUiCtrl();
		// Without a root controller the registration below is skipped, so the root holds no
		// reference to this bar.
		if(rootUiCtrl == null) return;

		rootUiCtrl._topMenuUiCtrl = this;
	}

	protected override void InitEventHandler()
	{
		base.InitEventHandler();

		_notifyMsgProcessor.InitEventHandler();

		// These handlers are assigned, replacing whatever the event held. Only the move-UI handler
		// is added with += and removed again in UninitEventHandler.
		ClCvEventMgr.HandleUpdateTopMenuDataCvEvent               = HandleUpdateTopMenuDataCvEvent;
		ClCvEventMgr.HandleUpdateRemainingTimeForRecoverEnergyEvent = HandleUpdateRemainingTimeForRecoverEnergyEvent;

		CvEventMgr.HandleMoveUiEvent += HandleMoveUiEvent;
		CvEventMgr.HandleUpdateTopMenuUiEvent = HandleUpdateTopMenuUiEvent;
	}

	public override void Uninit()
	{
		_notifyMsgProcessor.Uninit();

		base.Uninit();
	}

	protected override void UninitEventHandler()
	{
		base.UninitEventHandler();

		CvEventMgr.HandleMoveUiEvent -= HandleMoveUiEvent;
	}

	public override void Activate()
	{
		base.Activate();
		// Fresh top menu data is requested only after the frame ends. The response reaches
		// UpdateUi through HandleResTopMenuDataCvEvent.
		StartCoroutine(DelayActivateUpdate());
	}

	public override void Deactivate()
	{
		base.Deactivate();
	}

	public void UpdateUi(TopMenuUiDataCv topMenuUiDataCv)
	{
		TopMenuUiDataCv oldTopMenuUiDataCv = null;
		if (_topMenuUiDataCv != null)
		{
			// The copy is taken before the field is overwritten, so the old experience stays
			// available for comparison. On the first call there is no old snapshot.
			oldTopMenuUiDataCv = new TopMenuUiDataCv(_topMenuUiDataCv);
		}

		_topMenuUiDataCv = topMenuUiDataCv;


		// 経験値の更新
		int curAccExp   = _topMenuUiDataCv._userDataCv._curAccExp;
		int lv          = LevelDbMgr.Instance.GetLv(curAccExp);
		int remainedExp = LevelDbMgr.Instance.GetRemainExpToNextLv(curAccExp);
		_remainedExpLb.text  = CapDbMgr.GetCap("exp_gauge_next_level", (int)remainedExp);
		float sliderValue    = LevelDbMgr.Instance.GetExpRatio(curAccExp);

		// Level-ups are detected and the gauge animated only when a previous snapshot exists;
		// otherwise the slider jumps straight to the current ratio.
		if(oldTopMenuUiDataCv != null)
		{
			int oldAccExp   = oldTopMenuUiDataCv._userDataCv._curAccExp;
			int oldLv       = LevelDbMgr.Instance.GetLv(oldAccExp);
			if (lv > oldLv)
			{
				// The flag is set even while the bar is hidden, so a level-up gained then stays
				// pending in the processor.
				_notifyMsgProcessor.SetNotifyMsg(NotifyMsgType.LvUp);

				// TapJoy使用データの更新
				TapjoyUnity.Tapjoy.SetUserLevel(lv);
			}


			// スライダアニメーションの再生
			float increaseSliderValue = GetIncreaseSliderValue(oldAccExp, curAccExp);
			// The increase is measured in whole bars, so it exceeds 1 when one or more levels were
			// crossed; sliderValue is the ratio within the new level.
			_expSlAni.GetComponent<SliderAniCtrl>().PlayAniByTotalSliderValue(increaseSliderValue, sliderValue);


			// 表示中の場合はLvUpのポップアップを表示
			if (IsActive() && _notifyMsgProcessor.NeedNotifymsg(NotifyMsgType.LvUp))
			{
				// The sound effect popup is queued before the level-up popup, and the review check
				// may queue a third. The flag is then cleared so the same level-up is not shown
				// twice.
				SfxPopUpUiData lvUpSeSfxPopUpData = new SfxPopUpUiData("lvUp", null, null);
				CvEventMgr.SendActivateQueuedPopUpUiEvent(new CvEventMgr.ActivateQueuedPopUpUiEventArgs(lvUpSeSfxPopUpData));

				PopUpUiData popUpData = new LvUpPopUpUiData(UiId.PopUpUi_LvUp, lv, topMenuUiDataCv._userDataCv._leaderId, topMenuUiDataCv._userDataCv._agitId, topMenuUiDataCv._userDataCv._costumeId, topMenuUiDataCv._userDataCv._maxEnergy);
				CvEventMgr.SendActivateQueuedPopUpUiEvent(new CvEventMgr.ActivateQueuedPopUpUiEventArgs(popUpData));

				CheckReviewRequest(lv);

				_notifyMsgProcessor.ClearNotifyMsg(NotifyMsgType.LvUp);
			}
		}
		else
		{
			_expSlAni.GetComponent<SliderAniCtrl>().SetTargetSliderValue(sliderValue);
		}
		_lvLb.GetComponent<UILabel>().text = lv.ToString();



		_empirePointLb.GetComponent<UILabel>().text = _topMenuUiDataCv._userDataCv._empirePoint.ToString();

		int curKaizinCardCount = _topMenuUiDataCv._curKaizinCardCount;
		int maxKaizinCardCount = ClCvCommonInterface.Instance._clCtrl.GetMaxKaizinCardCount();
		_kaizinCountLb.GetComponent<UILabel>().text = CapDbMgr.GetCap("string_slash_string_no_space", curKaizinCardCount, maxKaizinCardCount);

		_moneyLb.GetComponent<UILabel>().text       = _topMenuUiDataCv._userDataCv._money.ToString();


		// スタミナの更新
		int curEnergy = _topMenuUiDataCv._userDataCv._curEnergy;
		int maxEnergy = _topMenuUiDataCv._userDataCv._maxEnergy;

		int curBattleEnergy  = ClCvCommonInterface.Instance._clCtrl.GetCurBattleEnergy();

		UpdateEnergyUi(curEnergy, maxEnergy, oldTopMenuUiDataCv);
		// Battle energy is passed a fixed maximum of 5 here, the same value used by the
		// full-charge test in UpdateRemainingTimeForRecoverEnergy.
		UpdateBattleEnergyUi(curBattleEnergy, 5, oldTopMenuUiDataCv);

		// リーダーアイコンの更新
		LeaderDataCv     leaderDataCv = ClCvCommonInterface.Instance._clCtrl.GetLeaderDataCv();
		LeaderDbData     leaderDbData = LeaderDbMgr.Instance.GetLeaderDbData(leaderDataCv._leaderId);
		KaizinTypeDataDb kaizinTypeData = KaizinTypeDbMgr.Instance.GetKaizinTypeDataDb(leaderDbData.kaizinType);

		_leaderTypeSp.spriteName = kaizinTypeData.imageSpName;
	}

	void UpdateEnergyUi(int curEnergy, int maxEnergy, TopMenuUiDataCv oldTopMenuUiDataCv)
	{
		_energyLb.GetComponent<UILabel>().text = CapDbMgr.GetCap("string_slash_string_no_space", curEnergy, maxEnergy);

		// A maximum of zero or less leaves the gauge empty instead of dividing by zero. For
		// example, 30 of 60 gives 0.5.
		float sliderValue = 0.0f;
		if (maxEnergy > 0)
		{
			sliderValue = (float)curEnergy / (float)maxEnergy;
		}

		float originSliderValue = sliderValue;
		if (oldTopMenuUiDataCv != null)
		{
			// The gauge animates only when a previous snapshot exists; the first update sets it
			// directly.
			_energySlAni.GetComponent<SliderAniCtrl>().PlayAniToTargetSliderValue(originSliderValue);
		}
		else
		{
			_energySlAni.GetComponent<SliderAniCtrl>().SetTargetSliderValue(originSliderValue);
		}
	}

	void UpdateBattleEnergyUi(int curBattleEnergy, int maxBattleEnergy, TopMenuUiDataCv oldTopMenuUiDataCv)
	{
		// EXTRAゲージの更新
		int extraBattleEnergy = ClCvCommonInterface.Instance._clCtrl.GetExtraBattleEnergy();
		// The extra label is shown only for a positive extra amount and hidden otherwise.
		if (extraBattleEnergy > 0)
		{
			NGUITools.SetActive(_extraBattleEnergyLb.gameObject, true);
			_extraBattleEnergyLb.text = CapDbMgr.GetCap("additional_point", extraBattleEnergy);
		}
		else
		{
			NGUITools.SetActive(_extraBattleEnergyLb.gameObject, false);
		}


		// バトルスタミナのゲージ更新
		float sliderValue = 0.0f;
		if(maxBattleEnergy > 0) sliderValue = (float)curBattleEnergy / (float)maxBattleEnergy;
		float originSliderValue = sliderValue;
		// At or above the maximum, the full-charge caption replaces the countdown label. Below it,
		// the countdown label is switched back on.
		if (curBattleEnergy >= maxBattleEnergy)
		{
			NGUITools.SetActive(_completeChargeBeLb.gameObject, true);
			NGUITools.SetActive(_remainingTimeToBeLb.gameObject, false);
			_completeChargeBeLb.text = CapDbMgr.GetCap("charge_complete");
		}
		else
		{
            NGUITools.SetActive(_completeChargeBeLb.gameObject, false);
            NGUITools.SetActive(_remainingTimeToBeLb.gameObject, true);
        }


		// バトルスタミナのゲージのアニメーション再生
		if (oldTopMenuUiDataCv != null)
		{
			_battleCostSlAni.GetComponent<SliderAniCtrl>().PlayAniToTargetSliderValue(originSliderValue);
		}
		else
		{
			_battleCostSlAni.GetComponent<SliderAniCtrl>().SetTargetSliderValue(originSliderValue);
		}
	}

	public void UpdateRemainingTimeForRecoverEnergy(TimeSpan remainingTimeToRecoverEnergy, TimeSpan remainingTimeToRecoverBattleEnergy)
	{
		// Reads the stored snapshot, so nothing is updated until the first UpdateUi has filled it.
		if (_topMenuUiDataCv == null) return;
		int curEnergy = _topMenuUiDataCv._userDataCv._curEnergy;
		int maxEnergy = _topMenuUiDataCv._userDataCv._maxEnergy;

		// The recovery countdown is hidden when energy is full; otherwise hours, minutes and
		// seconds are formatted through the time caption.
		if (curEnergy >= maxEnergy)
		{
			_remainingTimeToRecoverEnergyLb.enabled = false;
		}
		else
		{
			_remainingTimeToRecoverEnergyLb.enabled = true;
			_remainingTimeToRecoverEnergyLb.text = CapDbMgr.GetCap("time", remainingTimeToRecoverEnergy.Hours, remainingTimeToRecoverEnergy.Minutes, remainingTimeToRecoverEnergy.Seconds);
		}


		int curBattleEnergy = ClCvCommonInterface.Instance._clCtrl.GetCurBattleEnergy();
		// The battle countdown hides only when the remaining time reads 0:0:0 and battle energy
		// has reached 5. A zero timer with energy below 5 still shows.
		if (remainingTimeToRecoverBattleEnergy.Hours == 0 && remainingTimeToRecoverBattleEnergy.Minutes == 0 && remainingTimeToRecoverBattleEnergy.Seconds == 0 && curBattleEnergy >= 5)
        {
			_remainingTimeToBeLb.enabled = false;
		}
		else
		{
			_remainingTimeToBeLb.enabled = true;
			_remainingTimeToBeLb.text = CapDbMgr.GetCap("time", remainingTimeToRecoverBattleEnergy.Hours, remainingTimeToRecoverBattleEnergy.Minutes, remainingTimeToRecoverBattleEnergy.Seconds);
		}
	}

	/// <summary>
	/// Sums the experience gained as fractions of each level's bar. Example: 80 of 100 into the old
	/// level, 50 gained, reaching a level that needs 200. The first pass fills 20/100 = 0.2 and
	/// leaves 30, and the second adds 30/200 = 0.15, giving 0.35.
	/// </summary>
	float GetIncreaseSliderValue(int oldAccExp, int curAccExp)
	{
		float totalSliderValue = 0.0f;

		int diffAccExp   = curAccExp - oldAccExp;
		int oldLv        = LevelDbMgr.Instance.GetLv(oldAccExp);
		int curLv        = LevelDbMgr.Instance.GetLv(curAccExp);
		int oldLvStartExp = LevelDbMgr.Instance.GetLvStartAccExp(oldLv);
		int curExp       = oldAccExp - oldLvStartExp;

		for (int lv = oldLv; lv <= curLv; ++lv)
		{
			int expToLvUp = LevelDbMgr.Instance.GetExpToLvUp(lv);

			if (curExp + diffAccExp >= expToLvUp)
			{
				int sliderValue = expToLvUp - curExp;
				float sliderRatio = (float)sliderValue / (float)expToLvUp;

				totalSliderValue += sliderRatio;
				diffAccExp -= sliderValue;
				// After a level is completed, the next level starts from zero experience and the
				// rest of the gain carries into it.
				curExp = 0;
			}
			else
			{
				float sliderRatio = (float)diffAccExp / (float)expToLvUp;
				totalSliderValue += sliderRatio;
			}

		}

		return totalSliderValue;
	}

	/// <summary>
	/// Changes the stored snapshot in place, so UpdateUi must have run first. Zero or negative
	/// rewards are ignored.
	/// </summary>
	void AddRewardMoney(long rewardMoney)
	{
		if (rewardMoney > 0)
		{
			_topMenuUiDataCv._userDataCv._money += rewardMoney;
		}
	}

	/// <summary>
	/// Compares the level before and after adding to the snapshot and queues the level-up popup
	/// directly, without the notification processor or the gauge animation.
	/// </summary>
	void AddRewardExp(int rewardExp)
	{
		if (rewardExp > 0)
		{
			int oldLv = LevelDbMgr.Instance.GetLv(_topMenuUiDataCv._userDataCv._curAccExp);
			_topMenuUiDataCv._userDataCv._curAccExp += rewardExp;
			int curLv = LevelDbMgr.Instance.GetLv(_topMenuUiDataCv._userDataCv._curAccExp);

			if (curLv > oldLv)
			{
				PopUpUiData popUpData = new LvUpPopUpUiData(UiId.PopUpUi_LvUp, curLv, _topMenuUiDataCv._userDataCv._leaderId, _topMenuUiDataCv._userDataCv._agitId, _topMenuUiDataCv._userDataCv._costumeId, _topMenuUiDataCv._userDataCv._maxEnergy);
				CvEventMgr.SendActivateQueuedPopUpUiEvent(new CvEventMgr.ActivateQueuedPopUpUiEventArgs(popUpData));
			}
		}
	}


	public void UpdateInformMsg(bool skipInform = false)
	{
		if (!IsActive()) return;

		// A pending notification is skipped when asked, or while a scene event is in progress,
		// before the processor runs its update.
		if(skipInform || GetSceneEventUiCtrl().IsDoingSceneEvent(false))
		{
			_notifyMsgProcessor.SkipNotifyMsg();
		}

		_notifyMsgProcessor.UpdateNotifyMsg();
	}

	void CheckReviewRequest(int curLv)
	{
		// The popup is offered only when the new level is in the list and the confirm key has not
		// been saved. Cancelling saves nothing, so it can return at the next listed level.
		int reqReviewLvIndex = targetReqReviewLvList.FindIndex(targetLv => targetLv == curLv);

		if(reqReviewLvIndex == -1) return;

		if(SaveMgr.IsSavedReviewPopupConfirmKey()) return;

		string msg = CapDbMgr.GetCap("review_request_popup");
		List<BtData> btList = new List<BtData>();
		btList.Add(new BtData("confirm", HandleReviewRequestConfirm, true, false));
		btList.Add(new BtData("cancel", null, true, false));		
		PopUpUiData popUpData = new MsgPopUpUiData(UiId.PopUpUi_Msg, msg, btList);		
		CvEventMgr.SendActivateQueuedPopUpUiEvent(new CvEventMgr.ActivateQueuedPopUpUiEventArgs(popUpData));
	}

	void HandleReviewRequestConfirm()
	{
		// The key is saved before opening the store, so once the player confirms the popup is
		// never queued again.
		SaveMgr.SaveReviewPopupConfirmKey();
		GetRootUiCtrl()._inviteScenePlugin.GoToStore();
	}

	void HandleResTopMenuDataCvEvent(EventArgs eventArgs)
	{
		ClCvEventMgr.ResTopMenuDataCvEventArgs args = eventArgs as ClCvEventMgr.ResTopMenuDataCvEventArgs;
		UpdateUi(args._topMenuUiDataCv);
	}

	void HandleResEnergyEvent()
	{

	}

	void HandleUpdateTopMenuDataCvEvent(EventArgs eventArgs)
	{
		ClCvEventMgr.ResTopMenuDataCvEventArgs args = eventArgs as ClCvEventMgr.ResTopMenuDataCvEventArgs;
		UpdateUi(args._topMenuUiDataCv);
	}

	void HandleUpdateRemainingTimeForRecoverEnergyEvent(EventArgs eventArgs)
	{
		ClCvEventMgr.UpdateRemainingTimeForRecoverEnergyEventArgs args = eventArgs as ClCvEventMgr.UpdateRemainingTimeForRecoverEnergyEventArgs;
		// Timer ticks are ignored while the bar is inactive.
		if (IsActive())
		{
			UpdateRemainingTimeForRecoverEnergy(args._remainingTimeToRecoverEnergy, args._remainingTimeToRecoverBattleEnergy);
		}
	}

	public void HandleMoveUiEvent(object eventSender, EventArgs eventArgs)
	{
		CvEventMgr.MoveUiEventArgs args = eventArgs as CvEventMgr.MoveUiEventArgs;

		if (args._uiId == UiId.LogInSceneUi)
		{
			// Dropping the snapshot on login makes the next UpdateUi skip level-up detection and
			// set the gauges without animation.
			_topMenuUiDataCv = null;
		}

		// The bar is hidden for the listed scenes and shown for every other id; Activate also
		// triggers a data request.
		switch (args._uiId)
		{
		case UiId.RaiderSceneUi:
		case UiId.RaidRankingSceneUi:
		case UiId.CharSelectUi:
		case UiId.LogInSceneUi:
		case UiId.TitleSceneUi:
		case UiId.MissionUi:
		case UiId.BattleSceneUi:
		case UiId.Pvp_RankingListPageUi:
		case UiId.ShopSceneUi:
		case UiId.LeaderManageSceneUi:
		case UiId.DeckManageSceneUi:
		case UiId.CommunitySceneUi:
		case UiId.CollectionSceneUi:
		case UiId.PresentSceneUi:
		case UiId.InviteSceneUi:
		case UiId.DailyQuestSceneUi:
		case UiId.ServerTransportSceneUi:
		case UiId.GachaSceneUi:
		case UiId.BattleMissionSceneUi:
		case UiId.SupporterSceneUi:
			Deactivate();
			break;
		default:
			Activate();
			break;
		}
	}

	void HandleUpdateTopMenuUiEvent(EventArgs eventArgs)
	{
		if (IsActive())
		{
			// Data is refreshed only while the bar is active; a hidden bar gets data again through
			// the request made on Activate.
			ClCvEventMgr.SendReqTopMenuDataCvEvent(new EventHandlerWithArgs(HandleResTopMenuDataCvEvent));
		}
	}

	public void HandleClickChangeAttackIconBt()
	{
	}

	public TopMenuUiDataCv GetTopMenuUiDataCv()
	{
		return _topMenuUiDataCv;
	}

	void HandleClickRaidBtCb()
	{
	}

	public void HandleClickMoveEcShopBt()
	{
		// Opens the shop scene on its empire bank page; ShopSceneUi is among the ids that hide
		// this bar in HandleMoveUiEvent.
		ShopSceneUiData shopSceneUiData = new ShopSceneUiData(UiId.Shop_EmpireBankUi);
		CvEventMgr.SendMoveUiEvent(this, new CvEventMgr.MoveUiEventArgs(UiId.ShopSceneUi, shopSceneUiData));
	}

	protected override void InitForTest()
	{
		base.InitForTest();

		Init();
		Activate();
	}

	IEnumerator DelayActivateUpdate()
	{
		// The request is sent once the current frame has finished, not during Activate itself.
		yield return new WaitForEndOfFrame();
		ClCvEventMgr.SendReqTopMenuDataCvEvent(new EventHandlerWithArgs(HandleResTopMenuDataCvEvent));
	}
}
