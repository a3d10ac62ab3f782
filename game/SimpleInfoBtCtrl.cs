/// <summary>
/// Info pop-up button that shows its caption from the button data. On click it runs the data's
/// callback and then the pop-up's callback, skipping either one when it is null. UpdateUi must run
/// before any click.
/// </summary>
public class SimpleInfoBtCtrl : UiCtrl
{
    public UILabel _nameLb;

    BtData _btData;
    CallbackType _clickCb;

    public void UpdateUi(BtData btData, CallbackType clickCb)
    {
        _btData = btData;
        _clickCb = clickCb;
        _nameLb.text = CapDbMgr.GetCap(_btData._btNameCapId);
    }

    private void OnClick()
    {
        if (_btData._cb != null)
        {
            _btData._cb.Invoke();
        }

        if (_clickCb != null)
        {
            _clickCb.Invoke();
        }
    }
}
