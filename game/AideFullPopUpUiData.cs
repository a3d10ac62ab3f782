/// <summary>
/// Carries what AideFullPopUpUiCtrl shows: the KaizinType that selects the aide, the message text,
/// and an optional close callback that defaults to null. Values are fixed after construction.
/// </summary>
public class AideFullPopUpUiData : PopUpUiData
{
    public AideFullPopUpUiData(KaizinType kaizinType, string msg, CallbackType deactivateCb = null)
        : base(UiId.PopUpUi_AideFullPopUpUi, false)
    {
        _kaizinType = kaizinType;
        _msg = msg;
        _deactivateCb = deactivateCb;
    }

    public KaizinType _kaizinType {get; private set;}
    public string _msg {get; private set;}
    public CallbackType _deactivateCb { get; private set; }
    
}
