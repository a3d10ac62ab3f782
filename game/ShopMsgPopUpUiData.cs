/*
 * Data for the shop message pop-up. The constructor copies the optional button list into an owned
 * list, where null means no buttons. A forcedColliderZ of 0 leaves the collider unchanged.
 */
using System.Collections.Generic;

public class ShopMsgPopUpUiData : PopUpUiData
{
    public string _msg;
    public string _warningMsg;
    public string _backKeyMsg;
    public CallbackType _cb;
    public float _forcedColliderZ;

    public List<BtData> _btInitDataList = new List<BtData>();

    public ShopMsgPopUpUiData(UiId uiId, string msg, string warningMsg, string backKeyMsg, List<BtData> btInitDataList = null, CallbackType cb = null, float forcedColliderZ = 0)
        : base(uiId)
    {
        _msg = msg;
        _warningMsg = warningMsg;
        _backKeyMsg = backKeyMsg;
        _btInitDataList.Clear();
        if (btInitDataList != null)
            _btInitDataList.AddRange(btInitDataList);
        _cb = cb;
        _forcedColliderZ = forcedColliderZ;
    }
}
