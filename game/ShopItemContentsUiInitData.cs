/*
 * Carries the two callbacks a shop item row calls after a purchase response: success with the
 * popup messages, and client error. Both are fixed at construction.
 */
using UnityEngine;

public class ShopItemContentsUiInitData : IUiInitData {

    public HandleBuyItemSuccessCb _handleBuyItemSuccessCb { get; private set; }
    public HandleClientErrorCb _handleClientErrorCb { get; private set; }

    public ShopItemContentsUiInitData(HandleBuyItemSuccessCb handleBuyItemSuccessCb, HandleClientErrorCb handleClientErrorCb) 
    {
        _handleBuyItemSuccessCb = handleBuyItemSuccessCb;
        _handleClientErrorCb = handleClientErrorCb;
    }
}
