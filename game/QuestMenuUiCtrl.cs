/*
 * Passes checkbox choices to DailyQuestSceneUiCtrl: on activation, the position of the first
 * checked box becomes the menu index. The radio sound is skipped on the first activation only.
 */
using UnityEngine;

public class QuestMenuUiCtrl : UiCtrl
{
	public DailyQuestSceneUiCtrl _dailyQuestSceneUiCtrl;
	public UICheckbox[] _menuCheckBoxList;
	public bool _isNotFirst;
	
	void OnActivate(bool check)
	{
		if (check == true)
		{
			for (int i = 0; i < _menuCheckBoxList.Length; ++i)
			{
				UICheckbox cb = _menuCheckBoxList[i];
				
				if (cb.isChecked == true)
				{
					if(_isNotFirst == true)
					{
						ClientViewConst._soundMgrCtrl.PlayEffectSound("system_radiobutton");
					}
					else
					{
						_isNotFirst = true;
					}
					
					_dailyQuestSceneUiCtrl.HandleClickMenuBtEvent(i);

					break;
				}
			}
		}
	}
	
	public void SetChecked(int index)
	{
		// Every box is cleared first, so exactly one stays checked.
		foreach (var t in _menuCheckBoxList) t.isChecked = false;
		_menuCheckBoxList[index].isChecked = true;
	}
	
	public void SetEnabled(int index, bool enabled)
	{
		_menuCheckBoxList[index].enabled = enabled;
	}
}
