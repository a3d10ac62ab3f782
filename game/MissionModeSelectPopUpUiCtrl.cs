/*
 * Popup for picking a mission's difficulty from three mode buttons, and a deck, before entering
 * the mission. Activation waits for an inventory extension info reply. It then sets the title from
 * the mission table, locks modes beyond the next unplayed level, checks the highest unlocked mode
 * and requests the deck list to build the picker. OnActivate refreshes the energy, coin and money
 * labels for the checked mode, records it as the chosen level and restyles the star rows. Confirm
 * enters the mission at that level through the list item in the data if it is unlocked, otherwise
 * it only closes. Like the battle popup, it tracks the picker's current deck and answers
 * current-deck-index requests.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using MissionLevelTypeData = GimmickSystem.MissionLevelType;

public class MissionModeSelectPopUpUiCtrl : PopUpUiCtrl
{
	public UILabel _TitleLb;

    public UICheckbox[] _modeButtonList;
    public GameObject[] _StarsGoList;
    public Color _StarDisableColor;
	public int _StarsEnableDepth;
	public int _StarsDisableDepth;
    public UILabel _ModeLb;
    public UILabel _RequireEnergyLb;
    public UILabel _CoinLb;
    public UILabel _MoneyLb;
    public PrefabSlot _DeckSelectUiPs;

	/// <summary>
	/// Highest unlocked mode index, set to _clearedMissionLv + 1 by UpdateModeSelectBtState;
	/// unchecked modes at or below it get the dimmed star style.
	/// </summary>
	private int _lockIdx = -1;

    private ModeSelectDeckUiCtrl _modeSelectDeckUiCtrl;
	private DeckCvData _currentDeckCvData;
	/// <summary>
	/// Level used by confirm; stays 0 (Normal's value is not assumed) until a mode is checked, and
	/// only changes to one of the three level type values.
	/// </summary>
	private int _currnetMissionLevelTypeData;
	private MissionModeSelectPopUpUiData _uiData;
	
	#region Unity Event

	private void Awake()
	{
		base.AwakeUi(UiId.PopUpUi_MissionModeSelectPopUpUi);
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

		_uiData = uiData as MissionModeSelectPopUpUiData;

        // The reply's contents are ignored; it only decides when UpdateUi runs, so labels and
        // buttons are filled after it arrives.
        ClCvEventMgr.SendReqInvenExtensionInfo(delegate(System.EventArgs eventArgs)
         {
         	// Ui
			UpdateUi();
		 });

	}

    private void UpdateUi()
    {
    	// Data
    	MissionDbData missionDbData = MissionDbMgr.Instance.GetMissionDbData(_uiData._missionId);
    	
    	// Ui
    	_TitleLb.text = CapDbMgr.GetCap(missionDbData.nameCapId);
    	
    	UpdateModeSelectBtState();
    	UpdateSelectDeckUi();
    }

    #endregion


    #region EventHandler Add & Remove

    protected override void InitEventHandler()
    {
    	base.InitEventHandler();
        
        CvEventMgr.HandleEnterBattleSelectDeckEvent += HandleEnterBattleSelectDeckEvent;
        // Plain assignment, so this popup replaces any earlier responder to current-deck-index
        // requests.
        CvEventMgr.HandleReqCurrentDeckIndexEvent = HandleReqCurrentDeckIndexEvent; 
    }
    
    protected override void UninitEventHandler()
    {
        base.UninitEventHandler();
        
        CvEventMgr.HandleEnterBattleSelectDeckEvent -= HandleEnterBattleSelectDeckEvent;
    }
    
    #endregion EventHandler Add & Remove


	#region ModeSelectBt OnActivate Callback

	/// <summary>
	/// Only check == true is handled. It then scans every button for the checked one instead of
	/// relying on which button fired.
	/// </summary>
	public void OnActivate(bool check)
	{
		if (check == true)
		{
            for (int modeBtIdx = 0; modeBtIdx < _modeButtonList.Length; ++modeBtIdx)
            {
                var modeBt = _modeButtonList[modeBtIdx];
                if (modeBt.isChecked == true)
                {
                    // Sound - radiobutton
                    ClientViewConst._soundMgrCtrl.PlayEffectSound("system_radiobutton");

					UpdateMissionModeInfo(modeBtIdx);
					UpdateCurrentMissionLevelTypeData(modeBtIdx);
					
					var widgets = _StarsGoList[modeBtIdx].GetComponentsInChildren<UIWidget>(true);
					foreach(var widget in widgets)
					{
						widget.depth = _StarsEnableDepth;
						widget.color = Color.white;
					}
                }
                else if (modeBt.isChecked == false && modeBtIdx <= _lockIdx)
                {
                    var widgets = _StarsGoList[modeBtIdx].GetComponentsInChildren<UIWidget>(true);
                    foreach(var widget in widgets)
                    {
                        widget.depth = _StarsDisableDepth;
                        widget.color = ClientViewConst._colorSetting._notEnoughEvolveMaterialColor;
                    }
				}
			}
		}
	}
	
	private void UpdateModeSelectBtState()
	{
		// Example: _clearedMissionLv 0 gives _lockIdx 1, so button 2 is locked and button 1 is
		// checked; -1 gives 0 and locks buttons 1 and 2; 2 or more locks none.
		_lockIdx = _uiData._clearedMissionLv + 1;
        
		// Lock
		for (int modeBtIdx = 0; modeBtIdx < 3; ++modeBtIdx)
		{
			if (modeBtIdx <= _uiData._clearedMissionLv + 1)
			{
				continue;
			}
			
			LockModeSelectBt(modeBtIdx);
		}
        
        // Unlock
        int unlockedModeBtIdx = _uiData._clearedMissionLv + 1;
        // Clamped to the last button once every mode is cleared; cleared level 2 gives 3, which
        // becomes 2.
        if (unlockedModeBtIdx > 2)
        {
            unlockedModeBtIdx = 2;
        }

		// Makes the highest unlocked mode the default selection.
		_modeButtonList[unlockedModeBtIdx].isChecked = true;
	}
	
	private void LockModeSelectBt(int buttonIndex)
	{	
		Color lockColor = ClientViewConst._colorSetting._notEnoughEvolveMaterialColor;

        // With the collider off the button takes no touches, and the tint over its widgets marks
        // it as locked.
        _modeButtonList[buttonIndex].gameObject.GetComponent<BoxCollider>().enabled = false;
		
		var widgets = _modeButtonList[buttonIndex].gameObject.GetComponentsInChildren<UIWidget>(true);
		foreach (var widget in widgets)
		{
    		widget.color = lockColor;
		}
		
		var starWidgets = _StarsGoList[buttonIndex].GetComponentsInChildren<UIWidget>(true);
		foreach (var starWidget in starWidgets)
		{       
			// Locked stars keep the enabled depth but take _StarDisableColor, a style separate
			// from the dimmed one OnActivate gives unlocked, unchecked modes.
			starWidget.depth = _StarsEnableDepth;
			starWidget.color = _StarDisableColor;
		}
	}

	#endregion ModeSelectBt OnActivate Callback


	#region Update by Bridge

	private void UpdateMissionModeInfo(int modeBtIdx)
	{
		MissionDbData missionDbData = MissionDbMgr.Instance.GetMissionDbData(_uiData._missionId);
		
		string modeLb = string.Empty;
       	switch (modeBtIdx)
        {
        	case (int)MissionLevelTypeData.Normal:
              	modeLb = "normal_mission_mode";
           		break;

        	case (int)MissionLevelTypeData.Fever:
	            modeLb = "fever_mission_mode";
    	       	break;

        	case (int)MissionLevelTypeData.Final:
	           	modeLb = "final_mission_mode";
    	        break;
        }
       
        // The button index doubles as the level type for the energy cost, the exchange-rate
        // calculation and the clearMoneyList lookup, so button order has to follow the level type
        // numbering.
        var requireEnergyLb = ClCvCommonInterface.Instance._clCtrl.GetReqEnergy(_uiData._missionId, modeBtIdx);
        var coinLb = CapDbMgr.GetCap("owned_count_x", missionDbData.GetCalcExchangeRate(modeBtIdx));
        var moneyLb = missionDbData.clearMoneyList[modeBtIdx];
    
		// Ui
    	_ModeLb.text = CapDbMgr.GetCap(modeLb);
        _RequireEnergyLb.text = requireEnergyLb.ToString();
       	_CoinLb.text = coinLb;
       	_MoneyLb.text = moneyLb.ToString();
	}
	
	#endregion Update by Bridge
	

	#region Update Sub

	/// <summary>
	/// Copies the index only when it equals one of the three level type values; any other index
	/// keeps the previous choice.
	/// </summary>
	private void UpdateCurrentMissionLevelTypeData(int modeBtIdx)
	{
		switch (modeBtIdx)
        {
        	case (int)MissionLevelTypeData.Normal:
              	_currnetMissionLevelTypeData = (int)MissionLevelTypeData.Normal;
           		break;

        	case (int)MissionLevelTypeData.Fever:
	            _currnetMissionLevelTypeData = (int)MissionLevelTypeData.Fever;
    	       	break;

        	case (int)MissionLevelTypeData.Final:
	           	_currnetMissionLevelTypeData = (int)MissionLevelTypeData.Final;
    	        break;
        }
	}
	
	#endregion Update Sub
	
	
	#region Lobby & Button Control

	private void EnterMissionCurrentLevelType()
	{
		// Same bound as UpdateModeSelectBtState: a cleared level of 1 allows levels 0, 1 and 2.
		int enableMaxLevelTypeData = _uiData._clearedMissionLv + 1;
    	if (_currnetMissionLevelTypeData <= enableMaxLevelTypeData)
    	{
    		// Closes and uninitialises first, then enters the mission and plays a sound chosen by
    		// the level type.
    		Deactivate();
			
			_uiData._missionListItemUiCtrl.EnterMission(_currnetMissionLevelTypeData);

            if ((MissionLevelTypeData)_currnetMissionLevelTypeData == MissionLevelTypeData.Normal)
            {
                ClientViewConst._soundMgrCtrl.OneShotPlay("system_comfirm");
            }
            else if ((MissionLevelTypeData)_currnetMissionLevelTypeData == MissionLevelTypeData.Fever)
            {
                ClientViewConst._soundMgrCtrl.OneShotPlay("system_modfever");
            }
            else if ((MissionLevelTypeData)_currnetMissionLevelTypeData == MissionLevelTypeData.Final)
            {
                ClientViewConst._soundMgrCtrl.OneShotPlay("system_modfinal");
            }
		}
		else
		{
			// A level above the unlock bound only closes the popup and does not enter the mission.
			Deactivate();
		}
	}
	
	#endregion	
	
    #region Update by Bridge

    private void UpdateSelectDeckUi()
    {
        // Bridge
        ClCvEventMgr.SendReqDeckListEvent(null, delegate(System.EventArgs eventArgs)
       {
        	var resEventArgs = eventArgs as ClCvEventMgr.ResDeckListEventArgs;
       		
       		// Data
	        List<DeckCvData> deckCvDataList = new List<DeckCvData>();
            deckCvDataList.AddRange(resEventArgs._deckCvDataList);
	
	        // Set Current Deck
            var selectedDeckIdx = deckCvDataList.FindIndex(data => (data._isCurDeck == true)); 
            // First deck flagged as current; its position is also the picker's starting page.
            _currentDeckCvData = deckCvDataList[selectedDeckIdx];
           
            // Ui
            _modeSelectDeckUiCtrl = _DeckSelectUiPs._go.GetComponent<ModeSelectDeckUiCtrl>();
   			ModeSelectDeckUiInitData initData = new ModeSelectDeckUiInitData(deckCvDataList, selectedDeckIdx);
   			_modeSelectDeckUiCtrl.Init(initData);
       		_modeSelectDeckUiCtrl.ActivateAndUpdateUi();
		});
    }

    #endregion
    
    
    #region EventHandler Callback

    private void HandleEnterBattleSelectDeckEvent(System.EventArgs eventArgs)
    {
    	var resEnterBattleSelectDeck = eventArgs as CvEventMgr.ResEnterBattleSelectDeck;
        _currentDeckCvData = resEnterBattleSelectDeck._deckCvData;
    }
     
    private void HandleReqCurrentDeckIndexEvent(System.EventArgs eventArgs)
    {
        // Reports whichever deck was set last, by the list reply or by a picker broadcast.
        CvEventMgr.ResCurrentDeckIndex data = new CvEventMgr.ResCurrentDeckIndex(_currentDeckCvData._deckIndex);
		CvEventMgr.SendResCurrentDeckIndexEvent(data);
    }
    
    #endregion EventHandler Callback
	
	#region ClickBt Callback

	public void HandleClickConfirmBtEvent()
	{
		EnterMissionCurrentLevelType();
	}

	public void HandleClickCancelBtEvent()
	{
		Deactivate();
	}

	#endregion ClickBt Callback
}
