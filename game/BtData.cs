public class BtData
{
    public string _btNameCapId;

    // _btInitDataList 을 이용하여 인자로 넘어오는 CallbackType 외에 따로 Bt 마다 등록하는 CallbackType
    //   ex) Bt_A 는 _cb 로 A_Method 호출하고 인자로 넘어오는 CallbackType을 Excute 한다.
    //       Bt_B 는 _cb 로 B_Method 호출하고 인자로 넘어오는 CallbackType을 Excute 한다.
    public CallbackType _cb;

    public bool _activateButton;
    
    public bool _isCoreCapDb;

    /// <summary>
    /// _activateButton is stored but not read by the code here.
    /// </summary>
    public BtData(string btNameCapId, CallbackType cb = null, bool activateButton = true, bool isCoreCapDb = false)
    {
        _btNameCapId = btNameCapId;
        // A null callback leaves _cb null.
        if (cb != null)
        {
            _cb = cb;
        }
        _activateButton = activateButton;
        _isCoreCapDb = isCoreCapDb;
    }
}
