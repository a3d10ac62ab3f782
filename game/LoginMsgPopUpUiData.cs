/*
 * Describes a login message popup: message text, button list, close callback and an optional
 * collider z override.
 */
using System.Collections.Generic;

public class LoginMsgPopUpUiData : PopUpUiData
{
    public string _msg;
    public string _warningMsg;
    /// <summary>
    /// Not set by the constructor; while null or empty, escape shows no follow-up message.
    /// </summary>
    public string _backKeyMsg;
    public List<BtData> _btInitDataList = new List<BtData>();
    public CallbackType _cb;
    public float _forcedColliderZ;

    /////////////////////////////////////////////////
    // Init

    public LoginMsgPopUpUiData(UiId uiId, string msg, List<BtData> btInitDataList = null, CallbackType cb = null, float forcedColliderZ = 0) : base(uiId)
    {
        _msg = msg;

        // The caller's list is copied, not kept, so later edits to it don't reach the popup; a
        // null argument leaves the list empty, which gives a popup with no buttons.
        _btInitDataList.Clear();
        if (btInitDataList != null)
        {
            _btInitDataList.AddRange(btInitDataList);
        }

        _cb = cb;
        _forcedColliderZ = forcedColliderZ;
    }
}
