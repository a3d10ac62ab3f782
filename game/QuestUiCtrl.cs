/*
 * Pages a list of quest statuses into a fixed number of pooled slots. Activation resets to page 0
 * and draws. UpdateUi fills the slots for the current page, hides the rest, recomputes the last
 * page and writes the label in the form "current/total". Subclasses call UpdateUi with new
 * statuses after a claim.
 */
using UnityEngine;
using System.Collections.Generic;
using static Entity;

public class QuestUiCtrl : UiCtrl
{		
	public PrefabLoader _dailyQuestContentsUiPl;
	public UILabel _pageLb;
	public int _maxSlotCount = 6;
	
	QuestUiData _uiData;
	List<DailyQuestStatus> _dailyQuestStats;
	List<GameObject> _questContentsUiList = new List<GameObject>();	
	int _curPage = -1;
	int _maxPage = -1;
	
	public override void ActivateAndUpdateAfterMove(IUiData uiData)
	{
		base.ActivateAndUpdateAfterMove(uiData);		
			
		_uiData = uiData as QuestUiData;
		_curPage = 0;			
		UpdateUi(_uiData._questStats);
	}
	
	protected void UpdateUi(List<DailyQuestStatus> dailyQuestStats)
	{
		_dailyQuestStats = dailyQuestStats;		
		 
		// 일일 퀘스트 보상
		_dailyQuestContentsUiPl.GetComponent<PrefabLoader>().GetGoList(
			_maxSlotCount,
			_questContentsUiList); 

		int allDataCount = _dailyQuestStats.Count;
		// With 6 slots, 14 entries and page 2: start is 12 and end is 18, clamped to 14. Slots 0–1
		// are filled and slots 2–5 are hidden.
		int startIndex = _maxSlotCount * _curPage;
		int endIndex = startIndex + _maxSlotCount;
		if(endIndex >= allDataCount) endIndex = allDataCount;
			
		int slotIndex = 0; 
		for(; startIndex < endIndex; startIndex++)
		{
			GameObject itemListItem = _questContentsUiList[slotIndex];
			DailyQuestContentsUiCtrl dailyQuestContentsUiCtrl = itemListItem.GetComponent<DailyQuestContentsUiCtrl>();
			dailyQuestContentsUiCtrl.Init();
			
			if(startIndex < allDataCount)
			{
				DailyQuestStatus dailyQuestStat = dailyQuestStats[startIndex];
				// Shown number = list index + _startIndex, so by default the first entry shows 1.
				dailyQuestContentsUiCtrl.ActivateAndUpdateUi(this, startIndex +_uiData._startIndex, dailyQuestStat);				
			}
			else
			{
				dailyQuestContentsUiCtrl.Deactivate();
			}
			
			slotIndex++;
		}

		for(; slotIndex < _maxSlotCount; slotIndex++)
		{
			GameObject itemListItem = _questContentsUiList[slotIndex];
			DailyQuestContentsUiCtrl dailyQuestContentsUiCtrl = itemListItem.GetComponent<DailyQuestContentsUiCtrl>();
			dailyQuestContentsUiCtrl.Deactivate();
		}

		// 페이지 계산
		_maxPage = (allDataCount - 1) / _maxSlotCount;
		// 페이지 진행 표시 현재/전체
		_pageLb.text = CapDbMgr.GetCap("string_slash_string", _curPage + 1, _maxPage + 1);
	}
	
	public override void Reset()
	{
		_dailyQuestContentsUiPl.GetComponent<UIDraggablePanel>().ResetPosition();
	}

	protected override void HandleEscapeKeyEvent()
	{
		base.HandleEscapeKeyEvent();
		
		// Escape returns to the home UI only when the root controller allows it.
		if(GetRootUiCtrl().CanMoveUiByEscapeKey())
		{
			CvEventMgr.SendMoveUiEvent(
				this,
				new CvEventMgr.MoveUiEventArgs(UiId.HomeUi));		
		}
	}
				
	void CalcCurPageByDeleteItem()
	{
		int allDataCount = _uiData._questStats.Count;
		int calcCurPage = (allDataCount - 1) / _maxSlotCount;
		// Pulls the page back to the last page that still exists for the current count.
		if(_curPage > calcCurPage) _curPage = calcCurPage;
	}
	
	public virtual void HandleClickPrevPageBt()
	{
		int calcPage = _curPage - 1;
		if(calcPage < 0) calcPage = 0;
		_curPage = calcPage;
		UpdateUi(_dailyQuestStats);
	}
	
	public virtual void HandleClickNextPageBt()
	{
		int calcPage = _curPage + 1;
		// _maxPage comes from the last UpdateUi call.
		if(calcPage > _maxPage) calcPage = _maxPage;
		_curPage = calcPage;
		UpdateUi(_dailyQuestStats);
	}
}
