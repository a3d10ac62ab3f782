/// <summary>
/// Data for the lacking-item shop pop-up. It holds the message, the use type that shop items are
/// filtered by, the callback passed on to result messages, and whether a cash shortage offers a
/// cash-shop button.
/// </summary>
public class NotEnoughAndBuyItemPopUpUiData : PopUpUiData
{
    public ItemUseType _itemUseType;
    public string _msg;
    public CallbackType _cb;
    public bool _isEcShopMove;

    public NotEnoughAndBuyItemPopUpUiData(string msg, ItemUseType itemUseType, CallbackType cb = null, bool isEcShopMove = false)
        : base(UiId.PopUpUi_NotEnoughAndBuyItemPopUpUi)
    {
        _msg = msg;
        _itemUseType = itemUseType;
        _cb = cb;
        _isEcShopMove = isEcShopMove;
    }
}
