/*
 * Binds one button to a BtData, taking its caption from one of two caption databases, and on click
 * runs the button's own callback, then the shared one.
 */
using UnityEngine;

public class BtCtrl : MonoBehaviour
{
    public UILabel _btNameLb;

    private BtData _btData;
    private CallbackType _clickCb;
    
    public void UpdateUi(BtData btData, CallbackType clickCb)
    {
        _btData = btData;
        _clickCb = clickCb;
        
        if (!_btData._isCoreCapDb)
        {
            _btNameLb.text = CapDbMgr.GetCap(btData._btNameCapId);
        }
        else
        {
            _btNameLb.text = CoreCapDbMgr.GetCap(btData._btNameCapId);
        }
    }

    /// <summary>
    /// The button's own action runs first, and then the shared callback, which closes the message
    /// popups.
    /// </summary>
    void OnClick()
    {
        if (_btData._cb != null)
        {
            _btData._cb();
        }
        
        if (_clickCb != null)
        {
            _clickCb();
        }
    }
}
