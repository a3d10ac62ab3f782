/*
 * Drives a sort selector: it keeps a copy of the sort options, shows the chosen one in a label
 * child built from a prefab slot, and on a click opens a queued popup of the options. Picking one
 * updates the label and sends a named message to the receiver object. Init must run before the
 * other calls, since the lookups and the label use the state it sets up.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class SortUiCtrl : UiCtrl
{
    public GameObject clickSortMethodEventReceiver;
    
    public PrefabSlot _SelectedSortMethodUiPs;
    public float _SelectedSortMethodBgSpScaleX = 1.0f;
    
    /// <summary>
    /// -1 means no selection; UpdateUi then leaves the label unchanged and
    /// GetSelectedContentsUiData returns null.
    /// </summary>
    private int _selectedContentsUiIndex = -1;

    private SortUiInitData _sortUiInitData;
    private SelectedSortMethodUiCtrl _selectedSortMethodUiCtrl;

	
    public override void Init(IUiInitData initData = null)
    {
        base.Init(initData);

        _sortUiInitData = initData as SortUiInitData;

        _selectedSortMethodUiCtrl = _SelectedSortMethodUiPs._go.GetComponent<SelectedSortMethodUiCtrl>();
        _selectedSortMethodUiCtrl.Init(new SelectedSortMethodUiInitData(this));
        _selectedSortMethodUiCtrl.SetAdjustSizeX(_SelectedSortMethodBgSpScaleX);
    }

    public void ActivateAndUpdateUi(int selectedContentsUiIndex = 0)
    {
        this.Activate();
        UpdateUi(selectedContentsUiIndex);
    }


    /// <summary>
    /// 表示
    /// </summary>
    public override void Activate()
    {
        base.Activate();
    }

    public override void Deactivate()
    {
        base.Deactivate();
    }

    public void UpdateUi(int index)  
    {
    	_selectedContentsUiIndex = index;

		if (_selectedContentsUiIndex != -1) {					
                // Any other index must lie inside the option list, as it is used unchecked.
                ButtonContentsUiData setData = _sortUiInitData._btUiDataList[_selectedContentsUiIndex];
                // A caption id is resolved through CapDbMgr; otherwise the stored string is shown
                // as is.
                if (setData._isCapId) {
                    _selectedSortMethodUiCtrl._selectedSortMethodLb.text = CapDbMgr.GetCap(setData._capIdOrCap);
                }
                else {
                    _selectedSortMethodUiCtrl._selectedSortMethodLb.text = setData._capIdOrCap;
                }
    	}
    }

    /// <summary>
    /// リセット
    /// </summary>
    public override void Reset()
    {
        base.Reset();
        // Only clears the index; the label keeps its last text.
        _selectedContentsUiIndex = -1;
    }

    public ButtonContentsUiData GetSelectedContentsUiData()
    {
		ButtonContentsUiData contentsUiData = null;
		if (_selectedContentsUiIndex != -1) {
            contentsUiData = _sortUiInitData._btUiDataList[_selectedContentsUiIndex];
		}
		return contentsUiData;
    }

	public int GetButtonCount()
	{
		return _sortUiInitData._btUiDataList.Count;
	}
	
    public ButtonContentsUiData GetButtonContentsUiData(int index)
    {
		ButtonContentsUiData contentsUiData = null;
		// Out-of-range indexes return null instead of throwing.
		if (index >= 0 && index < _sortUiInitData._btUiDataList.Count) {
            contentsUiData = _sortUiInitData._btUiDataList[index];
		}
		return contentsUiData;
    }

    public void HandleClickSortMethodSelectBt()
    {
        var buttonsPopUpUiData = new ButtonsPopUpUiData(CapDbMgr.GetCap("select_disp_sequence"), _sortUiInitData._btUiDataList, HandleClickContentsUiEvent);
        CvEventMgr.SendActivateQueuedPopUpUiEvent(new CvEventMgr.ActivateQueuedPopUpUiEventArgs(buttonsPopUpUiData, null));
    }
	
    public void HandleClickContentsUiEvent(int index)
    {
		UpdateUi(index);
        // Unity's SendMessage calls the method with this name on every component of the receiver
        // object.
        clickSortMethodEventReceiver.SendMessage(_sortUiInitData._clickContentsUiCbName);
    }
}

public class SortUiInitData : IUiInitData
{
    public List<ButtonContentsUiData> _btUiDataList { get; private set; }
    public string _clickContentsUiCbName { get; private set; }

    public SortUiInitData(List<ButtonContentsUiData> uiDataList, string clickContentsUiCbName = "HandleClickContentsUiEvent")
    {       
        _btUiDataList = new List<ButtonContentsUiData>();
        // Copies the list, so later changes to the caller's list do not change the options.
        _btUiDataList.AddRange(uiDataList);

        _clickContentsUiCbName = clickContentsUiCbName;
    }
}
