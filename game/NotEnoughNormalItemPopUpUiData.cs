/// <summary>
/// Data for the lacking-normal-item pop-up. It holds the message, item id and owned count, the
/// content type sent with a use request, and optional callbacks for using the item and for leaving.
/// The constructor stores them all unchanged.
/// </summary>
public class NotEnoughNormalItemPopUpUiData : PopUpUiData
{
    public string _msg;
    public int _normalItemId;
    public int _portionCount;
    public Entity.ContentType _contentType;
    public CallbackType _useItemCb;
    public CallbackType _exitCb;

    public NotEnoughNormalItemPopUpUiData(string msg, int normalItemId, int portionCount, Entity.ContentType contentType, CallbackType useItemCb = null, CallbackType exitCb = null)
        : base(UiId.PopUpUi_NotEnoughNormalItem)
    {
        _msg = msg;
        _normalItemId = normalItemId;
        _portionCount = portionCount;
        _contentType = contentType;
        _useItemCb = useItemCb;
        _exitCb = exitCb;
    }
}
