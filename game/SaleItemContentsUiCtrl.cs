/*
 * Sale rows inherit ShopItemContentsUiCtrl unchanged; this subclass declares no members.
 */
using UnityEngine;

public class SaleItemContentsUiCtrl : ShopItemContentsUiCtrl {

}
