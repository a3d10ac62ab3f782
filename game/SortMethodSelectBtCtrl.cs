/*
 * Forwards a click on this button to the linked sort method label.
 */
using UnityEngine;

public class SortMethodSelectBtCtrl : UiCtrl
{
    public SelectedSortMethodUiCtrl _selectedSortMethodUiCtrl;

	void OnClick()
	{
        _selectedSortMethodUiCtrl.HandleClickSortMethodSelectBt();
	}
}
