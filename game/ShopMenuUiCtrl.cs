/*
 * Maps the shop menu checkboxes, by index, to tab switches on ShopSceneUiCtrl. The first checked
 * activation only sets _isNotFirst, so the initial selection plays no sound and moves nowhere.
 * Later checked activations play the radio sound and switch tabs. SetChecked lets code select a
 * tab, clearing every box first.
 */
using UnityEngine;

public class ShopMenuUiCtrl : UiCtrl {

    public ShopSceneUiCtrl _shopSceneUiCtrl;
    public UICheckbox[] _menuCheckBoxList;
    public bool _isNotFirst;

    //----- 메서드 -----//
    private void OnActivate(bool check)
    {
        if (check)
        {
            for (int i = 0; i < _menuCheckBoxList.Length; i++)
            {
                UICheckbox checkBox = _menuCheckBoxList[i];

                if (checkBox.isChecked)
                {
                    if (_isNotFirst)
                    {
                        ClientViewConst._soundMgrCtrl.PlayEffectSound(ClientViewConst.SYSTEM_RADIOBUTTON);

                        _shopSceneUiCtrl.HandleClickMenuBtEvent(i);
                    }
                    else
                    {
                        _isNotFirst = true;
                    }

                    break;
                }
            }
        }
    }

    public void SetChecked(int index) {

        foreach (UICheckbox checkBox in _menuCheckBoxList) {
            checkBox.isChecked = false;
        }

        _menuCheckBoxList[index].isChecked = true;

        // Moves directly only after the first activation has been seen.
        if (_isNotFirst) {
            _shopSceneUiCtrl.HandleClickMenuBtEvent(index);
        }
    }
}
