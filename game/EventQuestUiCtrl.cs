/*
 * Shows the event quest list through QuestUiCtrl paging, plus a label with the event period. The
 * begin and end server timestamps from EventQuestUiData are converted to nation-local dates and
 * formatted as captions. Claiming a reward sends the quest id and redraws the list from the
 * statuses in the reply.
 */
using UnityEngine;
using System;
using static Entity;

public class EventQuestUiCtrl : QuestUiCtrl
{
	public UILabel _EventQuestDescLb;
	
	EventQuestUiData _uiData;
	
	public void Awake()
	{
		AwakeUi(UiId.EventQuestUi);
	}
	
	public override void ActivateAndUpdateAfterMove(IUiData uiData)
	{
		base.ActivateAndUpdateAfterMove(uiData);		
			
		// The base has already drawn the list by this point; this cast keeps the event-specific
		// fields.
		_uiData = uiData as EventQuestUiData;
		
		UpdateDescUi();
	}
	
	void UpdateDescUi()
	{
		long beginTime = _uiData._eventQuestBeginTime;
		long endTime = _uiData._eventQuestEndTime;

        // Each timestamp is converted to a DateTime and then to nation-local time, and only year,
        // month and day are shown.
        System.DateTime beginDt = CommonFunc.ConvertServerTimeStampToDateTime(beginTime);
        System.DateTime sBeginDate = TimeMgr.GetNationDateTime(beginDt);
						
		System.DateTime endDt = CommonFunc.ConvertServerTimeStampToDateTime(endTime);
		System.DateTime sEndDate = TimeMgr.GetNationDateTime(endDt);
		
		
		string beginCap = CapDbMgr.GetCap("event_quest_calendar", 
			sBeginDate.Year,
			sBeginDate.Month,
			sBeginDate.Day);

		string endCap = CapDbMgr.GetCap("event_quest_calendar", 
			sEndDate.Year,
			sEndDate.Month,
			sEndDate.Day);
		
		_EventQuestDescLb.text = CapDbMgr.GetCap("event_quest_desc", beginCap, endCap);		
	}

	void NothingEventQuestMsg()
	{
		string msg = String.Empty;
		ClientViewFunc.ActivateQueuedSimpleMsgPopUpUi(msg);
	}

	public void HandleClickAcceptCb(int questId)
	{
		ClCvEventMgr.SendReqAcceptEventQuestRewardEvent
			(new ClCvEventMgr.ReqAcceptEventQuestRewardEventArgs(questId),
			new EventHandlerWithArgs((EventArgs eventArgs) =>
		{
			ClCvEventMgr.ResAcceptEventQuestRewardEventArgs args = 
				eventArgs as ClCvEventMgr.ResAcceptEventQuestRewardEventArgs;

			UpdateUi(args._eventQuestStats);
		}));
	}

	void HandleClickTopRewardAccepBt()
	{
		ClCvEventMgr.SendReqAcceptDailyQuestRewardEvent
			(new ClCvEventMgr.ReqAcceptEventQuestRewardEventArgs(0),
			new EventHandlerWithArgs((EventArgs eventArgs) =>
		{
			ClCvEventMgr.ResAcceptEventQuestRewardEventArgs args = 
				eventArgs as ClCvEventMgr.ResAcceptEventQuestRewardEventArgs;

			UpdateUi(args._eventQuestStats);
		}));
	}
}
