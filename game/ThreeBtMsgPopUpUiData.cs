/*
 * Data for the three-button message pop-up: a message, a close callback and a copied button list.
 * A null button list leaves the list empty.
 */
using System.Collections.Generic;

public class ThreeBtMsgPopUpUiData : PopUpUiData
{
    public string _msg;
    public CallbackType _cb;
    public List<BtData> _btInitDataList = new List<BtData>();

    public ThreeBtMsgPopUpUiData(string msg, List<BtData> btInitDataList = null, CallbackType cb = null)
        : base(UiId.PopUpUi_ThreeBtMsg)
    {
        _msg = msg;
        _btInitDataList.Clear();
        if (btInitDataList != null)
            _btInitDataList.AddRange(btInitDataList);
        _cb = cb;
    }
}
