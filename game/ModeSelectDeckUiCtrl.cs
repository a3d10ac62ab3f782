/*
 * Deck picker built from the swiping deck list and a page indicator that targets this control.
 * Init takes the deck list and starting index, and ActivateAndUpdateUi builds both parts. When a
 * move-end event arrives, the handler reads the list's selected page and broadcasts that deck; the
 * mode select popups store it as their current deck.
 */
using System;
using UnityEngine;

public class ModeSelectDeckUiCtrl : UiCtrl, PageIndicatorTargetUiCtrl
{
	public PageIndicatorUiCtrl _PageIndicatorUiCtrl;
	public ModeSelectDeckListCtrl _ModeSelectDeckListCtrl;    
	
	private ModeSelectDeckUiInitData _uiInitData;
	private int _currentDeckIndex;
	

	#region Init & Uninit

	public override void Init(IUiInitData initData = null)
	{
		base.Init(initData);

		_uiInitData = initData as ModeSelectDeckUiInitData;
		// Starting page, replaced by the list's selected index after each move-end event.
		_currentDeckIndex = _uiInitData._firstIdx;
		
		// Ui
		_PageIndicatorUiCtrl.Init(new PageIndicatorItemUiInitData(this));
		_ModeSelectDeckListCtrl.Init();
	}

	
	protected override void InitEventHandler()
    {
        base.InitEventHandler();
        
		CvEventMgr.HandleStageInfoUiMoveEndEvent += HandleSelectDeckContentsUiMoveEndEvent;
    }
    

	public override void Uninit()
	{
		_PageIndicatorUiCtrl.Uninit();
		_ModeSelectDeckListCtrl.Uninit();

		base.Uninit();
	}
    
    protected override void UninitEventHandler()
    {
        base.UninitEventHandler();
        
		CvEventMgr.HandleStageInfoUiMoveEndEvent -= HandleSelectDeckContentsUiMoveEndEvent;
    }

	#endregion
    
    
	#region ActiveUiAndUpdateUi & UpdateUi
	
	public void ActivateAndUpdateUi()
	{
		// Data
		var uiCount = _uiInitData._deckCvDataList.Count;
        
        // Ui                
		_ModeSelectDeckListCtrl.Init();
        // The list is positioned on _currentDeckIndex, and the indicator shows that page out of
        // uiCount.
        _ModeSelectDeckListCtrl.ActivateAndUpdateUi(_currentDeckIndex, _uiInitData._deckCvDataList);

        _PageIndicatorUiCtrl.Init(new PageIndicatorItemUiInitData(this));
		_PageIndicatorUiCtrl.ActivateAndUpdateUi(uiCount, _currentDeckIndex);
	}
	
	#endregion ActiveUiAndUpdateUi & UpdateUi

	
	public int GetSelectedIndex()	// 덱의 번호로 쓰임 
	{
		return _ModeSelectDeckListCtrl._selectedAreaInfoUiIndex;
	}
	
	#region Event Handler Callback

	private void HandleSelectDeckContentsUiMoveEndEvent(System.EventArgs eventArgs)
	{
		int selectedIndex = GetSelectedIndex();
		_currentDeckIndex = selectedIndex;

		// The page position indexes straight into _deckCvDataList, so page order must follow list
		// order.
		var selecteddeckCvData = _uiInitData._deckCvDataList[_currentDeckIndex];
		CvEventMgr.ResEnterBattleSelectDeck resEnter = new CvEventMgr.ResEnterBattleSelectDeck(selecteddeckCvData);

        CvEventMgr.SendEnterBattleSelectDeckEvent(resEnter);
	}

	#endregion Event Handler Callback
}
