/// <summary>
/// Holds the PvP menu radio checkboxes and forwards the checked one's index to
/// PvpSceneUiCtrl.HandleClickMenuBtEvent. When OnActivate gets true, it finds the first checked
/// box. The first such call only sets _isNotFirst, and later calls also play the button sound.
/// GetChecked returns the first checked index or -1, and SetChecked clears every box before
/// checking the one at the index.
/// </summary>
public class PvpMenuUiCtrl : UiCtrl
{
	public PvpSceneUiCtrl _pvpSceneUiCtrl;
	public UICheckbox[] _menuCheckBoxList;

	//　Note: シーンが遷移したか通常のクリックかの判定に使うため
	public bool _isNotFirst;

	private void OnActivate (bool check)
	{
		if(check)
		{
			for(int i = 0; i < _menuCheckBoxList.Length; i++)
			{
				UICheckbox checkBox = _menuCheckBoxList[i];
				if( checkBox.isChecked )
				{
					if(_isNotFirst)
					{
						//メニューボタンオンのSE
						ClientViewConst._soundMgrCtrl.PlayEffectSound("system_radiobutton");
					}
					else
					{
						_isNotFirst = true;
					}

					_pvpSceneUiCtrl.HandleClickMenuBtEvent(i);
					break;
				}
			}
		}
	}
	
	public int GetChecked()
	{
		int checkedMenuIdx = -1;
		for(int i = 0; i < _menuCheckBoxList.Length; i++)
		{
			UICheckbox checkBox = _menuCheckBoxList[i];
			if( checkBox.isChecked )
			{
				checkedMenuIdx = i;
				break;
			}
		}
		return checkedMenuIdx;
	}

	public void SetChecked(int index)
	{
		foreach(var checkBox in _menuCheckBoxList)
		{
			checkBox.isChecked = false;
		}
		_menuCheckBoxList[index].isChecked = true;
	}

	public void SetEnabled(int index, bool enabled)
	{
		_menuCheckBoxList[index].enabled = enabled;
	}
}
