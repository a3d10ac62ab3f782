/*
 * Shows the daily quest list through QuestUiCtrl paging, plus a separate top reward slot and a
 * countdown label refreshed every second. Claiming a reward sends the quest id (0 for the top
 * reward). The reply then redraws both the list and the top slot.
 */
using UnityEngine;
using System;
using static Entity;

public class DailyQuestUiCtrl : QuestUiCtrl
{	
	DailyQuestUiData _uiData;
	public DailyQuestContentsUiCtrl _totalRewardUiCtrl;	
	DailyQuestStatus _topDailyQuestStat;	
	public UILabel _RemainingTime;
	
	public void Awake()
	{
		AwakeUi(UiId.DailyQuestUi);
	}
	
	public override void ActivateAndUpdateAfterMove(IUiData uiData)
	{
		base.ActivateAndUpdateAfterMove(uiData);		
			
		_uiData = uiData as DailyQuestUiData;
		_totalRewardUiCtrl.Init();
		
		UpdateTopRewardUi(_uiData._topDailyQuestStat);
		
		// Runs HandleTimeInterval at once and then every second. The string must match the method
		// name.
		InvokeRepeating("HandleTimeInterval", 0f, 1f);		
	}

	void HandleTimeInterval()
	{
		DateTime nowServerDateTime = TimeMgr.GetCurServerDateTime();
		DateTime nowNationDateTime = TimeMgr.GetNationDateTime(nowServerDateTime);
		// The reset target is 23:59:00 on the nation-local date, compared against the nation-local time.
		DateTime mResetDt = new DateTime(nowNationDateTime.Year, nowNationDateTime.Month, nowNationDateTime.Day, 23, 59, 00);	
		// For example, 22:30:15 gives 01:28:45. Only Hours, Minutes and Seconds are shown. From
		// 23:59:00 to midnight the span is zero or negative.
		TimeSpan time = mResetDt - nowNationDateTime; // 남은 시간 계산

		string remainingTimeString = CapDbMgr.GetCap("time", time.Hours, time.Minutes, time.Seconds);
		string capString = CapDbMgr.GetCap("daily_quest_remaining_time", remainingTimeString);
		_RemainingTime.text = capString.ToString();
	}
	
	void UpdateTopRewardUi(DailyQuestStatus topDailyQuestStat)
	{
		_topDailyQuestStat = topDailyQuestStat;
		// The top slot is always drawn with index 0.
		_totalRewardUiCtrl.ActivateAndUpdateUi(this, 0, topDailyQuestStat);
	}
	
	public void HandleClickAcceptCb(int questId)
	{
		ClCvEventMgr.SendReqAcceptDailyQuestRewardEvent
			(new ClCvEventMgr.ReqAcceptDailyQuestRewardEventArgs(questId),
			new EventHandlerWithArgs((EventArgs eventArgs) =>
		{
			ClCvEventMgr.ResAcceptDailyQuestRewardEventArgs args = 
				eventArgs as ClCvEventMgr.ResAcceptDailyQuestRewardEventArgs;

			UpdateUi(args._dailyQuestStats);
			UpdateTopRewardUi(args._topDailyQuestStat);
		}));
	}

	void HandleClickTopRewardAccepBt()
	{
		ClCvEventMgr.SendReqAcceptDailyQuestRewardEvent
			(new ClCvEventMgr.ReqAcceptDailyQuestRewardEventArgs(0),
			new EventHandlerWithArgs((EventArgs eventArgs) =>
		{
			ClCvEventMgr.ResAcceptDailyQuestRewardEventArgs args = 
				eventArgs as ClCvEventMgr.ResAcceptDailyQuestRewardEventArgs;

			UpdateUi(args._dailyQuestStats);
			UpdateTopRewardUi(args._topDailyQuestStat);
		}));
	}
	
	public override void HandleClickPrevPageBt()
	{
		base.HandleClickPrevPageBt();
		// The stored top status is drawn again after the base redraws the page.
		UpdateTopRewardUi(_topDailyQuestStat);		
	}
	
	public override void HandleClickNextPageBt()
	{
		base.HandleClickNextPageBt();
		UpdateTopRewardUi(_topDailyQuestStat);
	}
}
