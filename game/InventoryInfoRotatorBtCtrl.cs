/*
 * Button that forwards clicks to its inventory controller, set by InventoryBaseUiCtrl.Init; while
 * unset, clicks are ignored.
 */
using UnityEngine;

public class InventoryInfoRotatorBtCtrl : MonoBehaviour 
{
	public InventoryBaseUiCtrl	_inventoryUiCtrl;
	public UILabel				_infoCategoryLb;

	void OnClick()
	{
		if (_inventoryUiCtrl) {
			_inventoryUiCtrl.HandleClickInfoRotatorBt();
		}
	}
}
