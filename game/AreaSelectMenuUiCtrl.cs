/*
 * Tab menu of checkboxes for the area select screen; the index of the first checked box is
 * forwarded to AreaSelectUiCtrl, which switches child pages.
 */
using UnityEngine;

public class AreaSelectMenuUiCtrl : UiCtrl
{
	public AreaSelectUiCtrl _areaSelectUiCtrl;
	public UICheckbox[] _menuCheckBoxList;
	
	public bool _isNotFirst = false;
	
	
	/// <summary>
	/// Checkbox callback that acts only when a box becomes checked; the radio sound is skipped the
	/// first time, so the initial selection plays nothing.
	/// </summary>
	void OnActivate(bool check)
	{
	    if (check) {
			for (int i = 0; i < _menuCheckBoxList.Length; i++) {
				UICheckbox menuCheckBox = _menuCheckBoxList[i];
				
				if (menuCheckBox.isChecked) {
					if (_isNotFirst) {
						ClientViewConst._soundMgrCtrl.PlayEffectSound("system_radiobutton");
					} else {
						_isNotFirst = true;
					}
					_areaSelectUiCtrl.HandleClickMenuBtEvent(i);
					break;
				}
			}
		}

	}
	
	
	public void SetChecked(int index)
	{
		foreach (UICheckbox checkbox in _menuCheckBoxList) {
			checkbox.isChecked = false;
		}
		// index must be within the bounds of _menuCheckBoxList.
		_menuCheckBoxList[index].isChecked = true;
	}
	
	
	public void SetEnabled(int index, bool enabled)
	{
		_menuCheckBoxList[index].enabled = enabled;
	}
}
