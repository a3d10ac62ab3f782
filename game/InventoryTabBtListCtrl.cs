/*
 * Checks the tab button at a given index, which must lie within the array.
 */
using UnityEngine;

public class InventoryTabBtListCtrl : TabBtListCtrl 
{
	public TabBtCtrl[] _TabBtCtrlList;

	public void SetChecked(int index)
	{
		_TabBtCtrlList[index].SetChecked(true);
	}	
}
