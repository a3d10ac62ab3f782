/*
 * Runs the quest scene's tab menu. On activation it shows one of two menu variants, depending on
 * whether achievement quests are active, and marks the matching event marker. It then checks the
 * daily tab. When a tab is chosen, HandleClickMenuBtEvent asks the server for that tab's quest
 * status and, once the reply arrives, moves to the matching quest UI with data built from it.
 * _currentMenuIndex remembers the open tab so that choosing it again does nothing.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class DailyQuestSceneUiCtrl : SceneUiCtrl
{
	/// <summary>
	/// Values 0, 1 and 2 match the case labels in HandleClickMenuBtEvent, which receives the
	/// checkbox position from QuestMenuUiCtrl. Invalid (-1) is the start value, so the first choice
	/// always passes the equality guard.
	/// </summary>
	enum CurrentMenuIndex
	{
		Invalid = -1,
		DailyQuest,
		EventQuest,
		AchieveQuest
	}

	/// <summary>
	/// Only one of these two menu variants is shown at a time, and the shown one is kept in
	/// _questMenuUiCtrl.
	/// </summary>
	public QuestMenuUiCtrl _QuestMenuuAchieveQuestOn;
	public QuestMenuUiCtrl _QuestMenuuAchieveQuestOff;
	QuestMenuUiCtrl _questMenuUiCtrl;
	/// <summary>
	/// Entry 0 is shown when event and achievement contents are both active, and entry 1 when only
	/// event contents are active, so at least two entries are needed.
	/// </summary>
	public List<GameObject> _EventSpLIst;

	bool _isEventQuestEnable;
					
	int _currentMenuIndex = Convert.ToInt32(CurrentMenuIndex.Invalid);	
		
	void Awake()
	{
		AwakeUi(UiId.DailyQuestSceneUi);
	}

	public override void ActivateAndUpdateAfterMove(IUiData uiData = null)
	{
		base.ActivateAndUpdateAfterMove(uiData);
		_isEventQuestEnable = CheckEventQuest();
		SetEventQuestSp(_isEventQuestEnable);

		// The variant is chosen before SetChecked below, which acts on whichever controller was
		// stored here.
		if (ClientConstDataMgr.Instance._isAchieveQuestContentsActive)
		{
			_questMenuUiCtrl = _QuestMenuuAchieveQuestOn;
			NGUITools.SetActive(_QuestMenuuAchieveQuestOn.gameObject, true);
			NGUITools.SetActive(_QuestMenuuAchieveQuestOff.gameObject, false);
		}
		else
		{
			_questMenuUiCtrl = _QuestMenuuAchieveQuestOff;
			NGUITools.SetActive(_QuestMenuuAchieveQuestOn.gameObject, false);
			NGUITools.SetActive(_QuestMenuuAchieveQuestOff.gameObject, true);
		}
						
		_questMenuUiCtrl.SetChecked(Convert.ToInt32(CurrentMenuIndex.DailyQuest));
	}
		
	public void HandleClickMenuBtEvent(int menuIndex)
	{
		if(_currentMenuIndex == menuIndex) return;
				
		// uiId is captured by the response lambda, so it must be set before the request is sent.
		UiId uiId = UiId.InvalidId;
		switch(menuIndex)
		{
		case 0:
			{
				uiId = UiId.DailyQuestUi;
				// The open tab is recorded when the request is sent, not when the reply arrives.
				_currentMenuIndex = Convert.ToInt32(CurrentMenuIndex.DailyQuest);
												
				ClCvEventMgr.SendReqGetDailyQuestStatusEvent
					(new EventHandlerWithArgs((EventArgs eventArgs) =>
				{
					ClCvEventMgr.ResGetDailyQuestStatusEventArgs args = 
						eventArgs as ClCvEventMgr.ResGetDailyQuestStatusEventArgs;
						
					DailyQuestUiData dailyQuestUiData =
						new DailyQuestUiData(
						args._topDailyQuestStat,
						args._dailyQuestStats);
												
					// The screen only changes when the server reply arrives.
					MoveUi(uiId, dailyQuestUiData);
				}));
			}
			break;
		case 1:
			{
				if(ClientConstDataMgr.Instance._isEventQuestContentsActive)
				{
					uiId = UiId.EventQuestUi;
					_currentMenuIndex = Convert.ToInt32(CurrentMenuIndex.EventQuest);
						
					ClCvEventMgr.SendReqGetEventQuestStatusEvent
						(new EventHandlerWithArgs((EventArgs eventArgs) =>
					{
						// The event period is read from the client controller when the reply
						// arrives, not from the reply itself.
						long beginTime = ClCvCommonInterface.Instance._clCtrl.GetEventQuestBeginTime();
						long endTime = ClCvCommonInterface.Instance._clCtrl.GetEventQuestEndTime();
												
						ClCvEventMgr.ResGetEventQuestStatusEventArgs args = 
							eventArgs as ClCvEventMgr.ResGetEventQuestStatusEventArgs;
							
						EventQuestUiData eventQuestUiData =
							new EventQuestUiData(
							args._eventQuestStats,
							beginTime,
							endTime,
							args._startIndex);
						
						MoveUi(uiId, eventQuestUiData);
					}));					
				}
				else
				{
					// _currentMenuIndex was not changed, so this moves the check back to the tab
					// that is still open.
					_questMenuUiCtrl.SetChecked(_currentMenuIndex);	
					ClientViewFunc.ActivateQueuedSimpleMsgPopUpUi(CapDbMgr.GetCap("not_event_quest_season"));
				}
			}
			break;
		case 2:
			{		
				if(ClientConstDataMgr.Instance._isAchieveQuestContentsActive)
				{
					uiId = UiId.AchieveQuestUi;
					_currentMenuIndex = Convert.ToInt32(CurrentMenuIndex.AchieveQuest);
	
					ClCvEventMgr.SendReqGetAchieveQuestStatusEvent
						(new EventHandlerWithArgs((EventArgs eventArgs) =>
					{
						ClCvEventMgr.ResGetAchieveQuestStatusEventArgs args = 
							eventArgs as ClCvEventMgr.ResGetAchieveQuestStatusEventArgs;
	
						AchieveQuestUiData achieveQuestUiData =
							new AchieveQuestUiData(
							args._achieveQuestStats);
	
						MoveUi(uiId, achieveQuestUiData);
					}));					
				}
				else
				{
					_questMenuUiCtrl.SetChecked(_currentMenuIndex);	
					ClientViewFunc.ActivateQueuedSimpleMsgPopUpUi(CapDbMgr.GetCap("under_construction"));
				}
			}
			break;
		}
	}

	bool CheckEventQuest()
	{
		bool ret = ClCvCommonInterface.Instance._clCtrl.IsHaveEventQuest();
		return ret;
	}
		
	void SetEventQuestSp(bool enable)
	{
		// Every marker is hidden first, so at most one stays visible after the checks below.
		foreach(GameObject go in _EventSpLIst)
		{
			go.SetActive(false);
		}
		
		if(ClientConstDataMgr.Instance._isEventQuestContentsActive)
		{
			if(ClientConstDataMgr.Instance._isAchieveQuestContentsActive)
			{
				_EventSpLIst[0].SetActive(true);
			}
			else
			{
				_EventSpLIst[1].SetActive(true);
			}
		}
	}
}
