/*
 * Forwards a click on this button to the linked menu controller's HandleClickBtEvent.
 */
using UnityEngine;

/// <summary>현자의 돌 연성씬 메뉴 Ui</summary>
public class KaizinCardEnhanceMenuUiBtCtrl: UiCtrl {
    public KaizinCardEnhanceMenuUiCtrl _kaizinCardEnhanceMenuUiCtrl;

    private void OnClick() {
        _kaizinCardEnhanceMenuUiCtrl.HandleClickBtEvent();
    }
}
