/*
 * Carries the message, the normal item id and count, and the confirm callback for
 * AideSimplePopUpUiCtrl, always under the PopUpUi_AideSimplePopUpUi id. All values are set once by
 * the constructor.
 */
using UnityEngine;

public class AideSimplePopUpUiData : PopUpUiData
{
    public KaizinType _kaizinType { get; private set; }
    public string _msg { get; private set; }
    public long _normalItemId { get; private set; }
    public int _itemCount { get; private set; }
    public CallbackType _clickConfirmBtCb { get; private set; }

    public AideSimplePopUpUiData(string msg,long normalItemId,int itemCount, CallbackType clickConfirmBtCb)
        : base(UiId.PopUpUi_AideSimplePopUpUi, false)
    {
        _msg = msg;
        _normalItemId = normalItemId;
        _itemCount = itemCount;
        _clickConfirmBtCb = clickConfirmBtCb;
    }
}
