/*
 * Forwards a click on this buy button to its shop item contents controller.
 */
using UnityEngine;
using static Entity;

public class ShopItemContentsUi_BuyBtCtrl : UiCtrl {

    public ShopItemContentsUiCtrl _shopItemContentsUiCtrl;

    private void OnClick() {
         _shopItemContentsUiCtrl.HandleClickBuyBt();
    }

}
