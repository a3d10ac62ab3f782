/// <summary>현자의 돌 연성씬 메뉴 Ui</summary>
public class KaizinCardEnhanceMenuUiCtrl: UiCtrl {
    public UICheckbox[] _menuCheckBoxList;

    /// <summary>
    /// Finds the first checked box. If one is found, it plays the radio-button sound and broadcasts
    /// that box's index; if none is checked, it does nothing.
    /// </summary>
    public void HandleClickBtEvent() {
        int checkedIndex = -1;
        for (int i = 0; i < _menuCheckBoxList.Length; ++i) {
            UICheckbox checkBox = _menuCheckBoxList[i];
            if (checkBox.isChecked) {
                checkedIndex = i;
                break;
            }
        }

        if (checkedIndex != -1) {
            ClientViewConst._soundMgrCtrl.PlayEffectSound("system_radiobutton");
            CvEventMgr.SendClickKaizinCardEnhanceMenuBtEvent(new CvEventMgr.ClickKaizinCardEnhanceMenuBtEventArgs(checkedIndex));
        }
    }
    
    /// <summary>
    /// Same scan as HandleClickBtEvent: returns the first checked index, or -1 when no box is
    /// checked.
    /// </summary>
    public int GetChecked() {
        int checkedIndex = -1;
        for (int i = 0; i < _menuCheckBoxList.Length; ++i) {
            UICheckbox checkBox = _menuCheckBoxList[i];
            if (checkBox.isChecked) {
                checkedIndex = i;
                break;
            }
        }
        return checkedIndex;
    }

    /// <summary>
    /// Unchecks every box and then checks the one at index, so only that box stays checked; an
    /// index outside the array throws.
    /// </summary>
    public void SetChecked(int index) {
        foreach (UICheckbox checkbox in _menuCheckBoxList) {
            checkbox.isChecked = false;
        }
        _menuCheckBoxList[index].isChecked = true;
    }
}
