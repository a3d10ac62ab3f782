/*
 * Shows achievement statuses in pages of _maxSlotCount rows. Entering the screen resets to page 0
 * and draws the given list. The page buttons move _curPage within 0.._maxPage and redraw the kept
 * list, and an accepted reward redraws with the list the server returns. Each row gets this
 * controller as its owner, which is how its accept tap comes back to HandleClickAcceptCb.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class AchieveQuestUiCtrl : UiCtrl {
	
	public PrefabLoader	_AchieveQuestContentsUiPl;
	
	public UILabel		_DescLb;
	public UILabel		_pageLb;
	
	AchieveQuestUiData	_uiData;
	
	List<Entity.AchievementStatus>	_AchieveQuestStats;
	
	List<GameObject>	_AchieveContentsUiList = new List<GameObject>();
	
	public int _maxSlotCount = 6;
	
	int     _curPage = -1;
	
	int     _maxPage = -1;
	
	public void Awake() {
		AwakeUi(UiId.AchieveQuestUi);
	}
	
	public override void ActivateAndUpdateAfterMove(IUiData uiData) {
		base.ActivateAndUpdateAfterMove(uiData);
		
		_uiData = uiData as AchieveQuestUiData;
		
		_curPage = 0;
		
		UpdateUi(_uiData._achieveQuestStatus);
		
	}
	
	public void UpdateUi(List<Entity.AchievementStatus> achieveQuestStats) {
		// A null list hides the whole screen instead of drawing it.
		if (achieveQuestStats == null) {
			Deactivate();
			return;
		}
		
		_DescLb.text = CapDbMgr.GetCap("achieve_ui_main_comment");

		_AchieveQuestStats = achieveQuestStats;
		
		// Both loops below index _AchieveContentsUiList from 0 up to _maxSlotCount - 1, so it must
		// hold that many slot objects after this call.
		_AchieveQuestContentsUiPl.GetComponent<PrefabLoader>().GetGoList(_maxSlotCount, _AchieveContentsUiList);
		
		int		listCount = _AchieveQuestStats.Count;
		
		// Example with 14 statuses on page 2: startIndex is 12 and endIndex 18 is capped to 14, so
		// slots 0 and 1 are filled and the second loop hides slots 2 to 5.
		int		startIndex = _maxSlotCount * _curPage;
		int		endIndex = startIndex + _maxSlotCount;
		if (endIndex >= listCount) {
			endIndex = listCount;
		}
		
		int		i = 0;
		for (; startIndex < endIndex; startIndex++) {
			
			GameObject					contentsUi = _AchieveContentsUiList[i];
			AchieveQuestContentsUiCtrl	achieveQuestContentsUiCtrl = contentsUi.GetComponent<AchieveQuestContentsUiCtrl>();
			achieveQuestContentsUiCtrl.Init();
			
			if (startIndex < listCount) {
				Entity.AchievementStatus		achieveQuestStat = achieveQuestStats[startIndex];
				
				AchieveQuestContentsUiInitData	achieveQuestContentsUiInitData = new AchieveQuestContentsUiInitData(this, achieveQuestStat);
				achieveQuestContentsUiCtrl.Init(achieveQuestContentsUiInitData);
				
				achieveQuestContentsUiCtrl.ActivateAndUpdateUi();
			}
			else {
				achieveQuestContentsUiCtrl.Deactivate();
			}
			
			++i;
		}
		
		for (; i < _maxSlotCount; ++i) {
			GameObject					contentsUi = _AchieveContentsUiList[i];
			AchieveQuestContentsUiCtrl	achieveQuestContentsUiCtrl = contentsUi.GetComponent<AchieveQuestContentsUiCtrl>();
			achieveQuestContentsUiCtrl.Deactivate();
		}
		
		// calculate page label
		_maxPage = (listCount - 1) / _maxSlotCount;
		// Integer division truncates toward zero, so 14 statuses give _maxPage 2 and the label
		// 3/3. An empty list gives -1 / 6 = 0 and the label 1/1.
		_pageLb.text = CapDbMgr.GetCap("string_slash_string", _curPage + 1, _maxPage + 1);
	}

	/// <summary>
	/// Reached by name through SendMessage from a row's accept button; the callback redraws the
	/// current page with the list from the response.
	/// </summary>
	public void HandleClickAcceptCb(int achieveId) {
		ClCvEventMgr.SendReqAcceptAchieveQuestRewardEvent(
			new ClCvEventMgr.ReqAcceptAchieveQuestRewardEventArgs(achieveId), 
			delegate(System.EventArgs eventArgs) {
				ClCvEventMgr.ResAcceptAchieveQuestRewardEventArgs		resAcceptAchieveQuestRewardEventArgs = eventArgs as ClCvEventMgr.ResAcceptAchieveQuestRewardEventArgs;
				
				UpdateUi(resAcceptAchieveQuestRewardEventArgs._achieveQuestStats);	
			}
		);
	}

	public override void Reset() {
		_AchieveQuestContentsUiPl.GetComponent<UIDraggablePanel>().ResetPosition();
	}
	
	protected override void HandleEscapeKeyEvent() {
		base.HandleEscapeKeyEvent();
		
		if (GetRootUiCtrl().CanMoveUiByEscapeKey() == false)
			return;
		
		CvEventMgr.SendMoveUiEvent(this, new CvEventMgr.MoveUiEventArgs(UiId.HomeUi));
	}
	
	public void HandleClickPrevPageBt() {
		
		int	page = _curPage - 1;
		if (page < 0) {
			page = 0;
		}
		
		_curPage = page;
		
		UpdateUi(_AchieveQuestStats);
	}
	
	public void HandleClickNextPageBt() {
		
		int	page = _curPage + 1;
		if (page > _maxPage) {
			page = _maxPage;
		}
		
		_curPage = page;
		
		UpdateUi(_AchieveQuestStats);
	}
}
