/*
 * Shows a battle popup with a title and a swipeable deck picker, and answers requests for the
 * current deck index. Activation sets the title, then asks for the deck list; the reply builds the
 * picker and records the current deck. While open, deck-changed broadcasts from the picker update
 * _currentDeckCvData. Confirm and cancel both close and uninitialise the popup, and only confirm
 * then runs the caller's success callback.
 */
using System.Collections.Generic;
using UnityEngine;

public class BattleModeSelectPopUpUiCtrl : PopUpUiCtrl
{
	public UILabel _TitleLb;
	public PrefabSlot _DeckSelectUiPs;

	private ModeSelectDeckUiCtrl _modeSelectDeckUiCtrl;
	/// <summary>
	/// Set first from the deck-list reply, then replaced each time the picker broadcasts a new
	/// selection.
	/// </summary>
	private DeckCvData _currentDeckCvData;

	#region BattleModeSelectPopUpUiData variable

	private BattleModeSelectPopUpUiData _uiData;

	#endregion


	#region Unity Event

	private void Awake()
	{
		base.AwakeUi(UiId.PopUpUi_BattleModeSelectPopUpUi);
	}

	#endregion


	#region Init & Uninit

	public override void Init()
	{
		base.Init();
		InitEventHandler();	
	}

	public override void Uninit()
	{
		base.Uninit();

		_modeSelectDeckUiCtrl.Uninit();
		UninitEventHandler();
	}

	/// <summary>
	/// Closing also runs Uninit, which tears down the deck picker and the subscriptions, so Init is
	/// needed again before the next activation.
	/// </summary>
	public override void Deactivate()
	{
		base.Deactivate();
		Uninit();
	}

	#endregion


	#region ActivateAndUpdateUi & UpdateUi

	public override void ActivateAndUpdateUi(PopUpUiData uiData, CallbackType deactivateCb)
	{
		base.ActivateAndUpdateUi(uiData, deactivateCb);

		_uiData = uiData as BattleModeSelectPopUpUiData;
        
        UpdateUi();
	}

    private void UpdateUi()
    {
		// Ui
    	_TitleLb.text = _uiData._battleTitle;
    	
    	UpdateSelectDeckUi();
    }
    
    #endregion
    
    
    #region EventHandler Add

    protected override void InitEventHandler()
    {
        base.InitEventHandler();
        
        CvEventMgr.HandleEnterBattleSelectDeckEvent += HandleEnterBattleSelectDeckEvent;
        // Plain assignment rather than +=, so this popup replaces any earlier responder to
        // current-deck-index requests.
        CvEventMgr.HandleReqCurrentDeckIndexEvent = HandleReqCurrentDeckIndexEvent; 
    }
    
    protected override void UninitEventHandler()
    {
        base.UninitEventHandler();
        
        CvEventMgr.HandleEnterBattleSelectDeckEvent -= HandleEnterBattleSelectDeckEvent;
    }
    
    #endregion EventHandler Add


	#region Update by Bridge

	private void UpdateSelectDeckUi()
    {
   		// The deck list arrives in a callback, so the picker and _currentDeckCvData are set only
   		// once the reply comes back.
   		ClCvEventMgr.SendReqDeckListEvent(null, delegate(System.EventArgs eventArgs)
		{
			var resEventArgs = eventArgs as ClCvEventMgr.ResDeckListEventArgs;

			// DeckCv
			List<DeckCvData> deckCvDataList = new List<DeckCvData>();
            deckCvDataList.AddRange(resEventArgs._deckCvDataList);

            // Takes the first deck flagged as current; the reply needs one such entry, because its
            // position both picks _currentDeckCvData and becomes the picker's starting page.
            var selectedDeckIdx = deckCvDataList.FindIndex(data => (data._isCurDeck == true)); 
            _currentDeckCvData = deckCvDataList[selectedDeckIdx];

           	// Ui
			_modeSelectDeckUiCtrl = _DeckSelectUiPs._go.GetComponent<ModeSelectDeckUiCtrl>();
			ModeSelectDeckUiInitData initData = new ModeSelectDeckUiInitData(deckCvDataList, selectedDeckIdx);
			_modeSelectDeckUiCtrl.Init(initData);
			_modeSelectDeckUiCtrl.ActivateAndUpdateUi();
		});
	}

    #endregion
    
    
    #region Event Handler Callback

    private void HandleEnterBattleSelectDeckEvent(System.EventArgs eventArgs)
    {
    	var resEnterBattleSelectDeck = eventArgs as CvEventMgr.ResEnterBattleSelectDeck;
    	
    	_currentDeckCvData = resEnterBattleSelectDeck._deckCvData;
    }
    
    private void HandleReqCurrentDeckIndexEvent(System.EventArgs eventArgs)
    {
    	CvEventMgr.ResCurrentDeckIndex data = new CvEventMgr.ResCurrentDeckIndex(_currentDeckCvData._deckIndex);
    	CvEventMgr.SendResCurrentDeckIndexEvent(data);
    }
    
    #endregion EventHandler Callback
    
    
    #region ClickBt Callback

    public void HandleClickConfirmBtEvent()
	{
		Deactivate();
		
		// Runs after Deactivate, so the popup is already closed and uninitialised when the success
		// logic starts.
		_uiData._successCb.Invoke();
	}

	public void HandleClickCancelBtEvent()
	{
		Deactivate();
	}

	#endregion ClickBt Callback
}
